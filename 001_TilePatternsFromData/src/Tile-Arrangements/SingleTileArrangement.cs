/*
 * Places one brick of world brick size at a fixed position given to the constructor, on a canvas
 * that defaults to 200 by 200. The MM size simply mirrors the pixel size.
 */
using TilePatternsFromData.Tile_Arrangements;


namespace TilePatternsFromData.Tile_Arrangements
{
	public class SingleTileArrangement : TileArrangement
	{
	
		int m_nDestinationRegionX = 0, m_nDestinationRegionY = 0;

		public SingleTileArrangement(UserParameterSet tileArrangementParameterSet, int nPositionX, int nPositionY) : base (tileArrangementParameterSet)
		{
			m_nDestinationRegionX = nPositionX;
			m_nDestinationRegionY = nPositionY;
		}

		/// <summary>
		/// Only zero sizes are replaced; any size set earlier in the parameter set is kept.
		/// </summary>
		protected override void DefineDestinationBitmapSize()
		{
			if (mUserParameters.m_nDestinationImagePixelsSizeX == 0)
				mUserParameters.m_nDestinationImagePixelsSizeX = 200;

			if (mUserParameters.m_nDestinationImagePixelsSizeY == 0)
				mUserParameters.m_nDestinationImagePixelsSizeY = 200;
		}

		protected override void DefineDestinationMMSize()
		{
			mUserParameters.m_nDestinationImageMMSizeX =
				 mUserParameters.m_nDestinationImagePixelsSizeX; 

			mUserParameters.m_nDestinationImageMMSizeY =
		 		mUserParameters.m_nDestinationImagePixelsSizeY; 
		}

		


		protected override bool SetupDestinationRegions()
		{
			mUserParameters.ClearCachedBitmaps();

			Blit defaultBlit = DefaultArrangementBlit;

			// The region takes top then left, so the stored Y goes first. A brick placed past the
			// 200-pixel default canvas lies outside the tile.
			DestinationRegion destinationRegion =
				new DestinationRegion ( new ExpressionEvalRegion(m_nDestinationRegionY, 
				                                                 m_nDestinationRegionX, 
				                                                 mUserParameters.m_nWorldBrickSizeX, mUserParameters.m_nWorldBrickSizeY) );
			destinationRegion.AddBlit (defaultBlit);

			DestinationRegions.Add (destinationRegion);
			return true;
		}

	}
}
