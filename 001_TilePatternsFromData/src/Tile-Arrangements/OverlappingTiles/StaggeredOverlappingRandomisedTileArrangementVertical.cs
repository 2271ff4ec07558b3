/*
 * Lays out the same staggered, overlapping brick grid as the horizontal arrangement and differs
 * from it only in the default blit profile. Rows step down by the padded height less the vertical
 * overlap, columns step across by the padded width less the horizontal overlap, and odd rows shift
 * right by the stagger. DefineDestinationBitmapSize can grow the image to fit whole steps before
 * SetupDestinationRegions fills it with regions carrying the default blit. GetPositionAndSize
 * snaps a point to a brick-plus-grout grid.
 */
using System;



namespace TilePatternsFromData.Tile_Arrangements.OverlappingTiles
{
	public class StaggeredOverlappingRandomisedTileArrangementVertical : TileArrangement
	{

		public StaggeredOverlappingRandomisedTileArrangementVertical( UserParameterSet tileArrangementParameterSet )
			: base( tileArrangementParameterSet )
		{
		}

		/// <summary>
		/// Used when the parameters name no blit of their own.
		/// </summary>
		protected override string DefaultBlit {
			get {
				return "Cut Tile Brick Overlapping Vertical";
			}
		}

		/// <summary>
		/// Left grout share, rounded down: 7 gives 3.
		/// </summary>
		private int GetGroutLeftSide( int nGroutThickness )
		{
			return ( nGroutThickness - nGroutThickness % 2 ) / 2;
		}

		/// <summary>
		/// Returns the start of the grid cell holding nAcross after shifting by Offset. A negative
		/// remainder gets one grid size added, so -5 with grid 10 gives -10.
		/// </summary>
		public int SnapToGrid( int nAcross, int nGridSize, int Offset )
		{
			int nPosition = ( nAcross + Offset ) % ( nGridSize );

			if( nPosition < 0 ) {
				nPosition += nGridSize;
			}

			return nAcross - nPosition;
		}

		// The bounds here are only relevant if the tile is contained entirely in the bounds area
		public override BrickBounds GetPositionAndSize( int nDistanceAcrossX, int nDistanceAcrossY, int nTextureTranslateX, int nTextureTranslateY )
		{
			DefineDestinationBitmapSize();

			int nSubRowSnapping = mUserParameters.m_nWorldBrickSizeY + mUserParameters.m_nGroutThickness;
			int nY = SnapToGrid( nDistanceAcrossY, nSubRowSnapping, nTextureTranslateY );
			// Floored row index. Even rows take the stagger offset, and flooring keeps negative
			// distances in negative rows.
			int nYSteps = (int)Math.Floor( (float)( nDistanceAcrossY + nTextureTranslateY ) / (float)( nSubRowSnapping ) );

			int nStaggerX = 0;
			if( nYSteps % 2 == 0 ) {
				nStaggerX = mUserParameters.m_nStaggerOffset;
			}

			int nSubSnapping = mUserParameters.m_nWorldBrickSizeX + mUserParameters.m_nGroutThickness;
			// Lowering the offset by the stagger moves the column boundaries right by that amount.
			int nX = SnapToGrid( nDistanceAcrossX, nSubSnapping, nTextureTranslateX - nStaggerX );

			// Insets the brick by the left grout share and the full top grout.
			return new BrickBounds { nLocationX = nX + GetGroutLeftSide( mUserParameters.m_nGroutThickness ), nLocationY = nY + mUserParameters.m_nGroutThickness, nSizeX = mUserParameters.m_nWorldBrickSizeX, nSizeY = mUserParameters.m_nWorldBrickSizeY };
		}

		protected override void DefineDestinationBitmapSize()
		{
			// A zero size defaults to 1200 pixels, while non-zero values are kept.
			if( mUserParameters.m_nDestinationImagePixelsSizeX == 0 ) {
				mUserParameters.m_nDestinationImagePixelsSizeX = 1200;
			}

			if( mUserParameters.m_nDestinationImagePixelsSizeY == 0 ) {
				mUserParameters.m_nDestinationImagePixelsSizeY = 1200;
			}

			int nDestinationImagePixelsSizeX = mUserParameters.m_nDestinationImagePixelsSizeX;
			int nDestinationImagePixelsSizeY = mUserParameters.m_nDestinationImagePixelsSizeY;

			// Applies only while RoundMainTileDimensions is true, which is its default.
			if( RoundMainTileDimensions ) {
				nDestinationImagePixelsSizeX = mUserParameters.m_nDestinationImagePixelsSizeX;
				nDestinationImagePixelsSizeY = mUserParameters.m_nDestinationImagePixelsSizeY;

				// We need enough whole tiles to fit in the pattern. Quickly find out if a whole tile fits
				int nOverlapX = mUserParameters.m_nOverlapX;
				int nOverlapY = mUserParameters.m_nOverlapY;
				// The Y step spans two rows, so the stagger repeats. A brick size equal to its
				// overlap divides by zero and throws.
				int nRemX = mUserParameters.m_nDestinationImagePixelsSizeX % ( mUserParameters.m_nWorldBrickSizeX - nOverlapX );
				int nRemY = mUserParameters.m_nDestinationImagePixelsSizeY % ( ( mUserParameters.m_nWorldBrickSizeY - nOverlapY ) * 2 );
				// Example: brick 150, overlap 30, grout 2, image 1200. X: 1200 % 120 = 0, so the
				// width stays. Y with brick 150: 1200 % 240 = 0, so the height stays too. A 1300
				// width gives a remainder of 100 and a fill of 244 - 100 = 144, so 1444.
				int nFillX = ( mUserParameters.m_nWorldBrickSizeX - nOverlapX + mUserParameters.m_nGroutThickness ) * 2 - nRemX;
				int nFillY = ( mUserParameters.m_nWorldBrickSizeY - nOverlapY ) * 2 - nRemY;

				// Only sizes that leave a remainder grow.
				if( nRemX > 0 ) {
					nDestinationImagePixelsSizeX += nFillX;
				}

				if( nRemY > 0 ) {
					nDestinationImagePixelsSizeY += nFillY;
				}
			}

			mUserParameters.m_nDestinationImagePixelsSizeX = nDestinationImagePixelsSizeX;
			mUserParameters.m_nDestinationImagePixelsSizeY = nDestinationImagePixelsSizeY;
		}

		protected override void DefineDestinationMMSize()
		{
			// Millimetre size mirrors pixel size.
			mUserParameters.m_nDestinationImageMMSizeX = mUserParameters.m_nDestinationImagePixelsSizeX;
			mUserParameters.m_nDestinationImageMMSizeY = mUserParameters.m_nDestinationImagePixelsSizeY;
		}

		protected override Boolean SetupDestinationRegions()
		{
			// prime the arrangement blit cache
			mUserParameters.ClearCachedBitmaps();

			int nBrickPaddedWidth = mUserParameters.m_nGroutThickness + mUserParameters.m_nWorldBrickSizeX;
			int nBrickPaddedHeight = mUserParameters.m_nGroutThickness + mUserParameters.m_nWorldBrickSizeY;
			int nOverlapX = mUserParameters.m_nOverlapX;
			int nOverlapY = mUserParameters.m_nOverlapY;
			// Rounding up covers the edges. For example, 1200 / (152 - 30) = 9.84 gives 10
			// columns.
			int nAcross = Convert.ToInt32( Math.Ceiling( (double)mUserParameters.m_nDestinationImageMMSizeX / ( (double)( nBrickPaddedWidth - nOverlapX ) ) ) );
			int nUpstairs = Convert.ToInt32( Math.Ceiling( (double)mUserParameters.m_nDestinationImageMMSizeY / ( (double)( nBrickPaddedHeight - nOverlapY ) ) ) );

			Blit defaultBlit = DefaultArrangementBlit;

			for( int nLine = 0; nLine < nUpstairs; nLine++ ) {
				int nY = nLine * ( nBrickPaddedHeight - nOverlapY );
				// Odd rows shift right by the stagger, so their last tile may extend past the
				// image.
				Boolean bSubLineStaggering = Convert.ToBoolean( nLine % 2 ); // alternate rows are staggered

				for( int nSubLine = 0; nSubLine < nAcross; nSubLine++ ) {
					int nX = nSubLine * ( nBrickPaddedWidth - nOverlapX );
					nX += bSubLineStaggering ? mUserParameters.m_nStaggerOffset : 0;
					// Region arguments are Y, X, width and height. Full padded tiles overlap their
					// neighbours by the overlap amounts.
					DestinationRegion destinationRegionExpr = new DestinationRegion( new ExpressionEvalRegion( nY, nX, nBrickPaddedWidth, nBrickPaddedHeight ) );
					destinationRegionExpr.AddBlit( defaultBlit );

					DestinationRegions.Add( destinationRegionExpr );
				}


			}

			// Always reports success.
			return true;
		}
	}
}
