/*
 * Describes a plain arrangement: one brick fills the whole tile, so both the pixel size and the MM
 * size equal the world brick size. SetupDestinationRegions places that single region at the origin
 * with the default blit.
 */
using TilePatternsFromData.Tile_Arrangements;


namespace TilePatternsFromData.Tile_Arrangements
{
	public class NormalArrangement : TileArrangement
	{
		public NormalArrangement(UserParameterSet tileArrangementParameterSet) : base (tileArrangementParameterSet)
		{

		}

		protected override string DefaultBlit
		{
			get
			{
				return "normal";
			}
		}

		protected override void DefineDestinationBitmapSize()
		{
			mUserParameters.m_nDestinationImagePixelsSizeX =
				 mUserParameters.m_nWorldBrickSizeX; 

			mUserParameters.m_nDestinationImagePixelsSizeY =
		 		mUserParameters.m_nWorldBrickSizeY; 
		}

		protected override void DefineDestinationMMSize()
		{
			mUserParameters.m_nDestinationImageMMSizeX =
				 mUserParameters.m_nWorldBrickSizeX; 

			mUserParameters.m_nDestinationImageMMSizeY =
		 		mUserParameters.m_nWorldBrickSizeY; 
		}

		


		protected override bool SetupDestinationRegions()
		{
			Blit defaultBlit = DefaultArrangementBlit;

			// ExpressionEvalRegion takes top and left first, then width and height. The region
			// covers exactly the tile set by the sizing methods.
			DestinationRegion destinationRegion =
				new DestinationRegion ( new ExpressionEvalRegion(0, 
				                                                 0, 
				                                                 mUserParameters.m_nWorldBrickSizeX, mUserParameters.m_nWorldBrickSizeY) );
			destinationRegion.AddBlit (defaultBlit);

			DestinationRegions.Add (destinationRegion);
		return true;
		}

	}
}
