/*
 * Tiles a canvas with staggered bricks, using the visible brick size plus grout as each cell.
 * DefineDestinationBitmapSize fixes the pixel size, which DefineDestinationMMSize copies into the
 * MM size. SetupDestinationRegions then covers that MM area row by row, shifting odd rows right by
 * the stagger offset. GetPositionAndSize maps a point to the brick containing it, using the same
 * cell size with even row indices offset by the stagger. It re-runs the bitmap sizing first.
 */
using System;
using TilePatternsFromData.Tile_Arrangements;


namespace TilePatternsFromData.Tile_Arrangements
{
	public class StaggeredCutTileArrangement : TileArrangement
	{
		public StaggeredCutTileArrangement (UserParameterSet tileArrangementParameterSet) : base (tileArrangementParameterSet)
		{
		}

		protected override string DefaultBlit
		{
			get
			{
				return "tilecutbrick";
			}
		}

		private int GetGroutLeftSide(int nGroutThickness)
		{
			return (nGroutThickness - (nGroutThickness % 2)) / 2; // round down
		}


		/// <summary>
		/// Returns the largest value not above nAcross for which value + Offset is a multiple of
		/// nGridSize. C#'s % keeps the sign of the dividend, so negative remainders are moved into
		/// range. With grid 110 and offset 0, 250 gives 220, and -30 gives -110.
		/// </summary>
		public int SnapToGrid(int nAcross, int nGridSize, int Offset)
		{
			int modNumber = (nAcross + Offset) % nGridSize;

			if (modNumber < 0)
				modNumber = modNumber + nGridSize;

			return nAcross - modNumber;
		}

		public override BrickBounds GetPositionAndSize(int nDistanceAcrossX, int nDistanceAcrossY,
		                                               int nTextureTranslateX, int nTextureTranslateY)
		{
			// staggered means every second row is offset by OffSetStagger

			DefineDestinationBitmapSize();

			int snappedOffsetY =
				SnapToGrid ( nDistanceAcrossY,
				            mUserParameters.m_nVisibleWorldBrickSizeY + mUserParameters.m_nGroutThickness,
				            nTextureTranslateY);

			// Floor division gives the row index. A point at y = -5 with a cell height of 110
			// falls in row -1, and since -1 % 2 is -1 in C#, that row gets no stagger.
			int normalisedOffsetY =
				(int)Math.Floor( (float)(nDistanceAcrossY + nTextureTranslateY) /
				      (float)(mUserParameters.m_nVisibleWorldBrickSizeY + mUserParameters.m_nGroutThickness));

			int nAdditionalOffset = 0;

			if ( normalisedOffsetY % 2 == 0)
			{
				nAdditionalOffset = mUserParameters.m_nStaggerOffset;
			}

			// On even rows, subtracting the stagger from the translate moves that row's grid lines
			// right by the stagger offset.
			int snappedOffsetX =
				SnapToGrid ( nDistanceAcrossX, mUserParameters.m_nVisibleWorldBrickSizeX + mUserParameters.m_nGroutThickness,
				            nTextureTranslateX - nAdditionalOffset);

			// The brick sits half the grout (rounded down) in from the cell's left edge and a full
			// grout below its top. Its size is the bare visible brick.
			BrickBounds returnValue = new BrickBounds
			{
				nLocationX = snappedOffsetX + GetGroutLeftSide(mUserParameters.m_nGroutThickness),
				nLocationY = snappedOffsetY + mUserParameters.m_nGroutThickness,

				nSizeX = mUserParameters.m_nVisibleWorldBrickSizeX,
				nSizeY = mUserParameters.m_nVisibleWorldBrickSizeY
			};

			return returnValue;
		}

		/// <summary>
		/// Zero sizes default to 1200. When RoundMainTileDimensions is set, each side is raised to
		/// the next multiple of two grouted bricks, so the two-row stagger repeats evenly. With a
		/// 300-wide brick and grout 10 the period is 620; 1200 % 620 is 580, the shortfall is 40,
		/// and X becomes 1240. A side that is already a multiple is left unchanged.
		/// </summary>
		protected override void DefineDestinationBitmapSize()
		{
			if (mUserParameters.m_nDestinationImagePixelsSizeX == 0)
				mUserParameters.m_nDestinationImagePixelsSizeX = 1200;

			if (mUserParameters.m_nDestinationImagePixelsSizeY == 0)
				mUserParameters.m_nDestinationImagePixelsSizeY = 1200;

			int X = mUserParameters.m_nDestinationImagePixelsSizeX;
			int Y = mUserParameters.m_nDestinationImagePixelsSizeY;

			if (RoundMainTileDimensions == true)
			{
				X = mUserParameters.m_nDestinationImagePixelsSizeX;
				Y = mUserParameters.m_nDestinationImagePixelsSizeY;

				// extend X to nearest grid

				int nXStatus = mUserParameters.m_nDestinationImagePixelsSizeX %
					((mUserParameters.m_nVisibleWorldBrickSizeX + mUserParameters.m_nGroutThickness) * 2);

				int nYStatus = mUserParameters.m_nDestinationImagePixelsSizeY %
					((mUserParameters.m_nVisibleWorldBrickSizeY + mUserParameters.m_nGroutThickness) * 2);

				int nXShortFall =
					((mUserParameters.m_nVisibleWorldBrickSizeX + mUserParameters.m_nGroutThickness) * 2) -
						(nXStatus); 

				int nYShortFall =
					((mUserParameters.m_nVisibleWorldBrickSizeY + mUserParameters.m_nGroutThickness) * 2)
						- (nYStatus);


				if (nXStatus > 0)
				{
					X += nXShortFall;
				}

				if (nYStatus > 0)
				{
					Y += nYShortFall;
				}
			}

			mUserParameters.m_nDestinationImagePixelsSizeX = X;
			mUserParameters.m_nDestinationImagePixelsSizeY = Y;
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

			// Bricks of 1 pixel or less make the method return false before any region is added.
			if ( mUserParameters.m_nVisibleWorldBrickSizeX <= 1 ||
			    mUserParameters.m_nVisibleWorldBrickSizeY <= 1)
				return false;
			
			// This is a main tile arrangement
			// The grouting is as if the two main tiles which are identical
			// if jammed next to each other with no grouting
			// have the identical tiles shapes in both
			// so groutthickness is added to 1200 (brick width) and 1350 is "new height" (then cut down
			// to fit).
			// brick width = 600

			int nGroutedWidth = mUserParameters.m_nGroutThickness + mUserParameters.m_nVisibleWorldBrickSizeX;
			int nGroutedHeight = mUserParameters.m_nGroutThickness + mUserParameters.m_nVisibleWorldBrickSizeY;

			// Counts the cells needed to cover the MM area, rounded up; 1240 / 310 gives 4
			// columns. Each region spans a whole grouted cell. On shifted rows the last cell ends
			// the stagger offset past the width.
			int nCountX =
				Convert.ToInt32 ( Math.Ceiling
				                 ( (double)mUserParameters.m_nDestinationImageMMSizeX / (double)nGroutedWidth)
				                );
			int nCountY =
				Convert.ToInt32 ( Math.Ceiling
				                 ( (double)mUserParameters.m_nDestinationImageMMSizeY / (double)nGroutedHeight)
				                );

			Blit defaultBlit = DefaultArrangementBlit;

			for (int nYIndex = 0; nYIndex < nCountY; nYIndex++)
			{
				// Odd row indices convert to true and get the stagger.
				bool bReducedSecondRow =
					Convert.ToBoolean(nYIndex % 2);


				for (int nXIndex = 0; nXIndex < nCountX; nXIndex++)
				{
					int nXPosition = nXIndex * nGroutedWidth
						+ ((bReducedSecondRow == true) ? mUserParameters.m_nStaggerOffset : 0);

					DestinationRegion destinationRegionRow3b =
						new DestinationRegion ( new ExpressionEvalRegion(nYIndex * nGroutedHeight,
						                                                 nXPosition,
						                                                 nGroutedWidth, nGroutedHeight)
						                      );
						                       
					destinationRegionRow3b.AddBlit ( defaultBlit);
					DestinationRegions.Add (destinationRegionRow3b);
				}
			}

			
			return true;
			
		}

	}
}
