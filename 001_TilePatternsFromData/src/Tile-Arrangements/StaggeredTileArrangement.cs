using TilePatternsFromData.Tile_Arrangements;


namespace TilePatternsFromData.Tile_Arrangements
{
	/// <summary>
	/// Describes a two-row staggered brick tile that is one grouted brick wide and two grouted
	/// bricks tall, using the default blit. The second row is pushed left by the stagger offset.
	/// </summary>
	public class StaggeredTileArrangement : TileArrangement
	{
		public StaggeredTileArrangement(UserParameterSet tileArrangementParameterSet) : base (tileArrangementParameterSet)
		{

		}

		protected override string DefaultBlit
		{
			get
			{
				return "tilebrick";
			}
		}
		
		protected override void DefineDestinationBitmapSize()
		{
			mUserParameters.m_nDestinationImagePixelsSizeX =
				 mUserParameters.m_nWorldBrickSizeX + mUserParameters.m_nGroutThickness; 

			mUserParameters.m_nDestinationImagePixelsSizeY =
		 		(mUserParameters.m_nWorldBrickSizeY + mUserParameters.m_nGroutThickness) * 2; 
		}

		protected override void DefineDestinationMMSize()
		{
			mUserParameters.m_nDestinationImageMMSizeX =
				 mUserParameters.m_nWorldBrickSizeX + mUserParameters.m_nGroutThickness; 

			mUserParameters.m_nDestinationImageMMSizeY =
		 		(mUserParameters.m_nWorldBrickSizeY + mUserParameters.m_nGroutThickness) * 2; 
		}

		


		/// <summary>
		/// For a 200x100 brick with grout 10 and stagger 105, the tile is 210x220. Row 1 covers 0
		/// to 210 at top 0. Row 2 starts at left -105, top 110, so only its right half falls on the
		/// tile.
		/// </summary>
		protected override bool SetupDestinationRegions()
			{
			int nHorizontalKerf = mUserParameters.m_nWorldBrickSizeX + mUserParameters.m_nGroutThickness;
			int nVerticalKerf = mUserParameters.m_nWorldBrickSizeY + mUserParameters.m_nGroutThickness;
			
			Blit defaultBlit = DefaultArrangementBlit;

			// by row 1
			
			DestinationRegion destinationRow1 =
				new DestinationRegion ( new ExpressionEvalRegion(0, 0,
				                                                 nHorizontalKerf, nVerticalKerf) );
			destinationRow1.AddBlit (defaultBlit);
			
			DestinationRegions.Add (destinationRow1);
			
			// by row 2
			
			DestinationRegion destinationRow2 =
				new DestinationRegion ( new ExpressionEvalRegion(nVerticalKerf,
				                                                 0 - mUserParameters.m_nStaggerOffset,
				                                                 nHorizontalKerf, nVerticalKerf) );
			destinationRow2.AddBlit (defaultBlit);
			
			DestinationRegions.Add (destinationRow2);
			
			
			return true;
		}

	}
}
