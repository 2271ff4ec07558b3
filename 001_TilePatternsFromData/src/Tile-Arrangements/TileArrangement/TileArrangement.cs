using System;
using System.Collections.Generic;
using System.Drawing;



namespace TilePatternsFromData.Tile_Arrangements
{
	/// A set of regions in the destination image, that are filled using Blits
	/// The arrangement object is defined by its name and parameters.
	public abstract class TileArrangement
	{
		protected UserParameterSet mUserParameters;
		protected List<DestinationRegion> mDestinationRegions; //  all of the destination region expressions of the arrangement
		protected abstract Boolean SetupDestinationRegions();

		protected abstract void DefineDestinationBitmapSize();
		protected abstract void DefineDestinationMMSize();

	

		public TileArrangement( UserParameterSet tileArrangementParameterSet )
		{
			mUserParameters = tileArrangementParameterSet;
			mDestinationRegions = new List<DestinationRegion>();
			WrapDestinationRegionsX = true;
			WrapDestinationRegionsY = true;
			// By default both axes wrap and the destination is rounded up to whole tiles.
			RoundMainTileDimensions = true;
		}

		public bool WrapDestinationRegionsX { get; set; }
		public bool WrapDestinationRegionsY { get; set; }
		public bool RoundMainTileDimensions { get; set; }

		public string ErrorMessage { get; set; }

		/// <summary>
		/// Null when no blit profiles are loaded. A non-empty m_szBlit1 overrides the subclass
		/// default name.
		/// </summary>
		protected Blit DefaultArrangementBlit
		{
			get {
				if( mUserParameters.BlitProfiles == null ) {
					return null;
				}

				// It is possible for the blit to be stored and not be in the set of user parameter blits
				// In such a case we retrieve a copy of the blit from the Dll. The blit stored in the brick masonry
				// template blit list and with the same name will be ignored
				string szBlit = DefaultBlit;
				if( mUserParameters.m_szBlit1 != null && mUserParameters.m_szBlit1.Length > 0 ) {
					szBlit = mUserParameters.m_szBlit1;
				}
				return mUserParameters.BlitProfiles.GetBlitProfileByName( szBlit );
			}
		}

		/// <summary>
		/// The base gives no name, so only subclasses or m_szBlit1 supply one.
		/// </summary>
		protected virtual string DefaultBlit {
			get {
				return null;
			}
		}

		public List<DestinationRegion> DestinationRegions
		{
			get { return mDestinationRegions; }
			set { mDestinationRegions = value; }
		}

		/// <summary>
		/// Cleared first so only the current sizes are present. This reads the sizes, so it must
		/// follow DefineDestinationBitmapSize and DefineDestinationMMSize.
		/// </summary>
		public void SetupArrangementVariableExpressions( UserParameterSet userParameterSet )
		{
			userParameterSet.ClearArrangementParameters();
			userParameterSet.AddArrangementParameter( "DestinationImagePixelsSizeX", mUserParameters.m_nDestinationImagePixelsSizeX.ToString() );
			userParameterSet.AddArrangementParameter( "DestinationImagePixelsSizeY", mUserParameters.m_nDestinationImagePixelsSizeY.ToString() );
			userParameterSet.AddArrangementParameter( "DestinationImageMMSizeX", mUserParameters.m_nDestinationImageMMSizeX.ToString() );
			userParameterSet.AddArrangementParameter( "DestinationImageMMSizeY", mUserParameters.m_nDestinationImageMMSizeY.ToString() );
		}

		//   Destination regions are created by SetupDestinationRegions(), 
		//   What are they - they are the rectangular regions that the Blits will be filled with
		protected Boolean EvaluateDestinationRegionExpressions()
		{
			// Variables are rebuilt per region because the expressions depend on that region's
			// parameters.
			foreach( DestinationRegion destRegion in DestinationRegions ) {
				destRegion.ClearVariableExpressions( mUserParameters );
				destRegion.AddVariableExpressions( mUserParameters ); // the variable expressions depend on the destination region parameters

				try {
					// Regions with any Tag but "" have their caches invalidated first. A null Tag
					// also passes this test.
					if( destRegion.Tag != "" ) {
						destRegion.EvaluateExpressionIsDirty( mUserParameters );
					}
					destRegion.EvaluateExpressions( mUserParameters );
				}
				catch( System.Exception e ) {
					System.Windows.MessageBox.Show( "EvaluateDestinationRegionExpressions: " + e.Message );
					ErrorMessage = e.Message;
				}
			}
			return true;
		}

		// For each region. Blit it with the currently selected Blit
		protected Boolean BlitDestinationRegions( Graphics graphics )
		{
			foreach( DestinationRegion destRegion in DestinationRegions ) {
				// Cleared per region so one region's variables do not carry into the next.
				mUserParameters.ClearDestinationRegionParameters();
				destRegion.AddVariableExpressions( mUserParameters );

				destRegion.BlitOntoDestinationRegion( graphics, mUserParameters, WrapDestinationRegionsX, WrapDestinationRegionsY );
			}
			return true;
		}

		public virtual BrickBounds GetPositionAndSize( int nDistanceAcrossX, int nDistanceAcrossY, int nTranslateX, int nTranslateY )
        {
            BrickBounds brickBounds = new BrickBounds();
			return brickBounds;
		}

		public Boolean Generate( string szOutputPath )
		{
			// Pixel size is set first because subclasses derive the mm size from it.
			DefineDestinationBitmapSize();
			DefineDestinationMMSize();

			// Stops before the Bitmap constructor, which throws on non-positive sizes.
			if( mUserParameters.m_nDestinationImagePixelsSizeX <= 0 ||
				mUserParameters.m_nDestinationImagePixelsSizeY <= 0 ) {
				return false;
			}

			using( Bitmap resultingImage = new Bitmap( mUserParameters.m_nDestinationImagePixelsSizeX, mUserParameters.m_nDestinationImagePixelsSizeY ) ) {
				// Setup the pre evaluation variables
				SetupArrangementVariableExpressions( mUserParameters );

				// Define the number of destination regions and their positions, we will evaulate them after we clear the image buffer
				// This function also initialises the regions with the default blit of the arrangement
				if( !SetupDestinationRegions() ) {
					return false;
				}

				// Evaluate the destination region expression
				// Destination regions has an image that it will fill with a blit. It also defines translation for the Blit
				if( !EvaluateDestinationRegionExpressions() ) {
					return false;
				}

				using( Graphics graphics = Graphics.FromImage( resultingImage ) ) {
					// Clear the image
					using( SolidBrush brush = new SolidBrush( Color.FromArgb( mUserParameters.m_nGroutColour.A, mUserParameters.m_nGroutColour.R, mUserParameters.m_nGroutColour.G, mUserParameters.m_nGroutColour.B ) ) ) {
						graphics.FillRectangle( brush, new Rectangle( 0, 0, mUserParameters.m_nDestinationImagePixelsSizeX, mUserParameters.m_nDestinationImagePixelsSizeY ) );
					}

					if( !BlitDestinationRegions( graphics ) ) {
						return false;
					}
				}

				try {
					// A save failure is shown, but Generate still returns true.
					resultingImage.Save( szOutputPath );
				}
				catch( System.Exception Exc ) {
					System.Windows.MessageBox.Show( "2 Could not save " + szOutputPath + ", exception:" + Exc.Message + " Stack:" + Exc.StackTrace );
				}
			}

			mUserParameters.DestroyResources();
			return true;
		}
	}
}
