/*
 * Holds a rectangle as top, left, width and height; the constructor takes top before left, not in
 * property order.
 */
namespace TilePatternsFromData.Tile_Arrangements
{
	internal class CDestinationRegionValue
	{
		public CDestinationRegionValue(int nTop, int nLeft, int nWidth, int nHeight)
		{
			Left = nLeft;
			Top = nTop;
			Width = nWidth;
			Height = nHeight;
		}

		public int Left { get; set; }
		public int Top { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
	}
}
