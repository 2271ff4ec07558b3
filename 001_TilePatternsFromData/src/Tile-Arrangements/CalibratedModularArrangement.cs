/*
 * Lays out one repeat of a calibrated modular bond using the world brick size, grout and stagger
 * offset. DefineDestinationBitmapSize and DefineDestinationMMSize write the same tile size into
 * the shared parameter set. SetupDestinationRegions then fills that tile with six regions in four
 * rows: pairs of half-width pieces in rows one and three, and full-width pieces in rows two and
 * four. All six regions share the default blit. GetPositionAndSize maps a point to a brick on a
 * plain staggered grid of brick plus grout. It re-runs the bitmap sizing each time it is called.
 */
using TilePatternsFromData.Tile_Arrangements;

namespace TilePatternsFromData.Tile_Arrangements
{
	public class CalibratedModularArrangement : TileArrangement
	{
		public CalibratedModularArrangement(UserParameterSet tileArrangementParameterSet) : base (tileArrangementParameterSet)
		{

		}

		/// <summary>
		/// Integer maths multiplies before it divides, so a brick height of 120 gives 120 * 17 / 6
		/// = 340. A grout of 10 then adds 40, for a height of 380.
		/// </summary>
		protected override void DefineDestinationBitmapSize()
		{
			mUserParameters.m_nDestinationImagePixelsSizeX =
				 mUserParameters.m_nWorldBrickSizeX + (mUserParameters.m_nGroutThickness);

			mUserParameters.m_nDestinationImagePixelsSizeY =
		 		(mUserParameters.m_nWorldBrickSizeY * 17 / 6) + (mUserParameters.m_nGroutThickness * 4);

		}

		protected override void DefineDestinationMMSize()
		{
			mUserParameters.m_nDestinationImageMMSizeX =
				 mUserParameters.m_nWorldBrickSizeX + (mUserParameters.m_nGroutThickness);

			mUserParameters.m_nDestinationImageMMSizeY =
		 		(mUserParameters.m_nWorldBrickSizeY * 17 / 6) + (mUserParameters.m_nGroutThickness * 4);
		}

		/// <summary>
		/// The four row heights add up to the bitmap height: Y/2 + Y + 2Y/3 + 2Y/3 = 17Y/6, plus
		/// four grouts. With Y 120 and grout 10 the rows are 70, 130, 90 and 90 high, giving 380.
		/// They start at 0, 70, 200 and 290.
		/// </summary>
		protected override bool SetupDestinationRegions()
		{
			int halfBrickSizeX = (mUserParameters.m_nWorldBrickSizeX / 2)
				+ mUserParameters.m_nGroutThickness;

			int halfBrickSizeY = (mUserParameters.m_nWorldBrickSizeY / 2)
				+ mUserParameters.m_nGroutThickness;

			int sixthBrickSizeY = (mUserParameters.m_nWorldBrickSizeY * 2 / 3)
				+ mUserParameters.m_nGroutThickness;

			int brickSizeX = mUserParameters.m_nWorldBrickSizeX
				+ mUserParameters.m_nGroutThickness;

			int brickSizeY = mUserParameters.m_nWorldBrickSizeY
				+ mUserParameters.m_nGroutThickness;

			Blit defaultBlit = DefaultArrangementBlit;

			int y = 0;

			DestinationRegion destinationRegionRow1a =
				new DestinationRegion ( new ExpressionEvalRegion(y, 
				                                                 mUserParameters.m_nStaggerOffset, 
				                                                 halfBrickSizeX, halfBrickSizeY), "row1a" );
			destinationRegionRow1a.AddBlit ( defaultBlit);
			DestinationRegions.Add (destinationRegionRow1a);

			DestinationRegion destinationRegionRow1b =
				new DestinationRegion ( new ExpressionEvalRegion(y, halfBrickSizeX + mUserParameters.m_nStaggerOffset,
				                                                 halfBrickSizeX, halfBrickSizeY), "row1b" );
			destinationRegionRow1b.AddBlit ( defaultBlit);
			DestinationRegions.Add (destinationRegionRow1b);

			int row2Offset = y + halfBrickSizeY;

			DestinationRegion destinationRegionRow2 =
				new DestinationRegion ( new ExpressionEvalRegion(row2Offset, 0,
				                                                 brickSizeX, brickSizeY), "row2" );
			destinationRegionRow2.AddBlit ( defaultBlit);
			DestinationRegions.Add (destinationRegionRow2);

			int row3Offset = row2Offset + brickSizeY;

			DestinationRegion destinationRegionRow3a =
				new DestinationRegion ( new ExpressionEvalRegion(row3Offset, mUserParameters.m_nStaggerOffset,
				                                                 halfBrickSizeX, sixthBrickSizeY), "row3a" );
			destinationRegionRow3a.AddBlit ( defaultBlit);
			DestinationRegions.Add (destinationRegionRow3a);

			DestinationRegion destinationRegionRow3b =
				new DestinationRegion ( new ExpressionEvalRegion(row3Offset, halfBrickSizeX + mUserParameters.m_nStaggerOffset,
				                                                 halfBrickSizeX, sixthBrickSizeY), "row3b" );
			destinationRegionRow3b.AddBlit ( defaultBlit);
			DestinationRegions.Add (destinationRegionRow3b);

			int row4Offset = row3Offset + sixthBrickSizeY;

			DestinationRegion destinationRegionRow4 =
				new DestinationRegion ( new ExpressionEvalRegion(row4Offset, 0,
				                                                 brickSizeX, sixthBrickSizeY), "row4" );
			destinationRegionRow4.AddBlit ( defaultBlit);
			DestinationRegions.Add (destinationRegionRow4);

			return true;
		}


		/// <summary>
		/// Returns the largest value not above nAcross for which value + Offset is a multiple of
		/// nGridSize. C#'s % keeps the sign of the dividend, hence the correction for negatives.
		/// With grid 110 and offset 0, 250 gives 220, and -30 gives -110 because the remainder -30
		/// becomes 80.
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
			DefineDestinationBitmapSize();

			int snappedOffsetY =
				SnapToGrid ( nDistanceAcrossY,
				            mUserParameters.m_nWorldBrickSizeY + mUserParameters.m_nGroutThickness,
				            nTextureTranslateY);

			// Floor division gives the row index, so points above the origin land in negative
			// rows. C# gives -1 % 2 == -1, so row -1 is not treated as even.
			int normalisedOffsetY =
				(int)System.Math.Floor( (float)( nDistanceAcrossY + nTextureTranslateY) /
				      (float)(mUserParameters.m_nWorldBrickSizeY + mUserParameters.m_nGroutThickness));

			int nAdditionalOffset = 0;

			if ( normalisedOffsetY % 2 == 0)
				nAdditionalOffset = mUserParameters.m_nStaggerOffset;

			// On even rows, subtracting the stagger from the translate moves that row's grid lines
			// right by the stagger offset.
			int snappedOffsetX =
				SnapToGrid ( nDistanceAcrossX, mUserParameters.m_nWorldBrickSizeX + mUserParameters.m_nGroutThickness,
				            nTextureTranslateX - nAdditionalOffset);

			// The brick sits half the grout (rounded down) in from the cell's left edge and a full
			// grout down from its top edge. Its size is the bare brick.
			BrickBounds returnValue = new BrickBounds
			{
				nLocationX = snappedOffsetX + GetGroutLeftSide(mUserParameters.m_nGroutThickness),
				nLocationY = snappedOffsetY + mUserParameters.m_nGroutThickness,

				nSizeX = mUserParameters.m_nWorldBrickSizeX,
				nSizeY = mUserParameters.m_nWorldBrickSizeY
			};

			return returnValue;
		}


		/// <summary>
		/// Halves the grout, dropping the odd pixel: 5 gives 2 and 6 gives 3.
		/// </summary>
		private int GetGroutLeftSide(int nGroutThickness)
		{
			return (nGroutThickness - (nGroutThickness % 2)) / 2; // round down
		}
	}
}
