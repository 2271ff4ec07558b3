/*
 * Builds a square herringbone tile from the visible brick size. DefineDestinationBitmapSize rounds
 * the pixel width up to a multiple of a repeat step and writes that value to both axes.
 * DefineDestinationMMSize copies those pixel sizes into the MM sizes, which
 * SetupDestinationRegions reads, so it must run first. SetupDestinationRegions seeds bricks along
 * a diagonal staircase and queues them as CDestinationRegionValue rectangles. Each drawn brick
 * queues one rotated neighbour for the next generation, so chains of bricks grow until they leave
 * the canvas.
 */
using System;
using System.Collections.Generic;


namespace TilePatternsFromData.Tile_Arrangements
{
	public class HerringBoneArrangement : TileArrangement
	{
		int m_nClampX;
		int m_nClampY;

		public HerringBoneArrangement(UserParameterSet tileArrangementParameterSet , int nClampX, int nClampY)
		: base (tileArrangementParameterSet)
		{
			m_nClampX = nClampX;
			m_nClampY = nClampY;
			
		}

		protected override string DefaultBlit
		{
			get
			{
				return "normal";
			}
		}

		private int GetGroutLeftSide(int nGroutThickness)
		{
			return (nGroutThickness - (nGroutThickness % 2)) / 2; // round down
		}

		/// <summary>
		/// Rounds the width-to-height ratio with Math.Round's default round-half-to-even rule, then
		/// scales by the height. A 250x100 brick gives 2.5 → 2 → 200, and 350x100 gives 3.5 → 4 →
		/// 400.
		/// </summary>
		private int GetWorldBrickX()
		{
			return 	Convert.ToInt32 (Math.Round((float)mUserParameters.m_nVisibleWorldBrickSizeX /
			                            (float)mUserParameters.m_nVisibleWorldBrickSizeY ))
				* mUserParameters.m_nVisibleWorldBrickSizeY;
		}

		private int GetWorldBrickY()
		{
			return mUserParameters.m_nVisibleWorldBrickSizeY;
		}
		
		/// <summary>
		/// Only the stored width shapes the result; the stored height matters only when it is zero
		/// and takes the 1200 default. Both sides end up as the width rounded up to a multiple of
		/// twice the least common multiple of the brick sides. For a 200x100 brick the step is
		/// 40000 / 100 = 400, so a width of 1000 gives ceiling(2.5) = 3 steps, and both sides
		/// become 1200.
		/// </summary>
		protected override void DefineDestinationBitmapSize()
		{
			if (mUserParameters.m_nDestinationImagePixelsSizeX == 0)
				mUserParameters.m_nDestinationImagePixelsSizeX = 1200;

			if (mUserParameters.m_nDestinationImagePixelsSizeY == 0)
				mUserParameters.m_nDestinationImagePixelsSizeY = 1200;

			int sizeX = mUserParameters.m_nVisibleWorldBrickSizeX;
			int sizeY = mUserParameters.m_nVisibleWorldBrickSizeY;

			int nWidthEffect , nHeightEffect;

			nWidthEffect = nHeightEffect = sizeX * sizeY * 2;

			// reduce sizes
			int nNumerator = sizeY;
			int nDemoninator = sizeX; 

			// This is Euclid's algorithm: when the denominator reaches zero, nNumerator holds the
			// greatest common divisor. With sides 100 and 200 it steps (100,200) → (200,100) →
			// (100,0) and yields 100.
			while (nDemoninator > 0)
			{
				int nMod = nNumerator % nDemoninator;
				nNumerator = nDemoninator;
				nDemoninator = nMod;
			}

			nWidthEffect /= nNumerator;
			nHeightEffect /= nNumerator;

			float fSizeQuotient = (float)mUserParameters.m_nDestinationImagePixelsSizeX / 
				(float)nWidthEffect;

			mUserParameters.m_nDestinationImagePixelsSizeX =
				mUserParameters.m_nDestinationImagePixelsSizeY = ((int)Math.Ceiling(fSizeQuotient) * (nWidthEffect));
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

			int sizeX = mUserParameters.m_nVisibleWorldBrickSizeX;
			int sizeY = mUserParameters.m_nVisibleWorldBrickSizeY;

			// Counts how many diagonal seeds are needed, one per short-side step across the MM
			// width; 1200 / 100 gives 12.
			int nCountsNeeded = Convert.ToInt32 (Math.Ceiling 
			                                    ( 
			                                    	(float)this.mUserParameters.m_nDestinationImageMMSizeX /
			                                    	 (float)Math.Min ( sizeX, sizeY )
			                                     )
			                                    );

			List<CDestinationRegionValue> firstLeg =
				new List<CDestinationRegionValue> ();

			List<CDestinationRegionValue> secondLeg =
				new List<CDestinationRegionValue> ();


			int nHorizontalOffset = 0, nVerticalOffset = 0;

			// firstLeg goes left to right

			for (int nRegionIndex = 0 ; nRegionIndex < nCountsNeeded ; nRegionIndex++)
			{
				// Seed i puts a horizontal brick at top and left i times the short side, with a
				// vertical brick directly below it. Each seed sits one short side further down and
				// right than the last, so the seeds are ordered by rising top and left.
				firstLeg.Add( new CDestinationRegionValue ( nVerticalOffset, nHorizontalOffset,
				                                          Math.Max (sizeX, sizeY), Math.Min( sizeX, sizeY)));
				secondLeg.Add( new CDestinationRegionValue ( nVerticalOffset + Math.Min(sizeX, sizeY),
				                                            nHorizontalOffset,
				                                          Math.Min (sizeX, sizeY), Math.Max (sizeX, sizeY)));
				nHorizontalOffset += Math.Min (sizeX , sizeY);
				nVerticalOffset += Math.Min (sizeX , sizeY);
			}


			// bFirstLeg flips once per generation and is not reset between the two passes. It
			// picks the successor shape for every rectangle in a generation.
			bool bFirstLeg = true;
			List<CDestinationRegionValue> source = null;

			foreach ( int nLimit in new [] {0, 1} )
			{
				bool bStop = false;

				// Pass 0 grows the horizontal seeds to the right; pass 1 grows the vertical seeds
				// downward.
				source = nLimit == 0 ? firstLeg : secondLeg;
				
				// A pass ends only when no rectangle reaches the bDrawSomething line. That happens
				// when the source list is empty or when its first entry hits a break.
				while (bStop == false)
				{
					bool bDrawSomething = false;
					
					List<CDestinationRegionValue> reserve =
						new List<CDestinationRegionValue>();
					

					foreach (CDestinationRegionValue rc in source)
					{
						int nTop = rc.Top;
						int nLeft = rc.Left;
						int nWidth = rc.Width;
						int nHeight = rc.Height;
						bool bDraw = true;
						
						if (nLimit == 0)
						{
							// Because the list runs in rising order, the first rectangle past the
							// right or bottom edge ends the whole generation. A rectangle above
							// the top edge is only skipped.
							if (nLeft >= mUserParameters.m_nDestinationImageMMSizeX)
								break;

							if (nTop < 0)
								bDraw = false;
							
							if (nTop >= mUserParameters.m_nDestinationImageMMSizeY)
								break; // everything after will be below height
						}
						else
						{
							// Pass 1 never breaks; rectangles left of the canvas or below it are
							// skipped one by one.
							if (nLeft < 0)
								bDraw = false;
							
							if ((nLeft + nWidth) < 0)
								bDraw = false;
							
							if (nTop > mUserParameters.m_nDestinationImageMMSizeY)
								bDraw = false; // below the bottom edge
						} 

						bDrawSomething = true;
							
						// A skipped rectangle queues no successor, so its chain stops there.
						if ( bDraw )
						{
							DestinationRegion destinationRegionRow3b =
								new DestinationRegion ( new ExpressionEvalRegion(
								         nTop, nLeft,
								         nWidth, nHeight),
							                       ((nWidth > nHeight) ? "horizontal" : "vertical"));
							destinationRegionRow3b.AddBlit ( DefaultArrangementBlit);
							DestinationRegions.Add (destinationRegionRow3b);

							// what goes in the next one?
							// have we done first leg for this one?

							if (bFirstLeg == true)
							{
								// With bFirstLeg set, the rotated successor in pass 0 is
								// bottom-aligned just to the right. In pass 1 it sits directly
								// below. For example, a 200x100 brick at top 100, left 100 yields
								// a 100x200 brick at top 0, left 300.
								if (nLimit == 0)
								{
									// moving right
									reserve.Add( new CDestinationRegionValue ( nTop + nHeight - nWidth, nLeft + nWidth,
									                                          nHeight, nWidth));
								}
								else
								{
									// moving down
									reserve.Add( new CDestinationRegionValue ( nTop + nHeight, nLeft,
									                                          nHeight, nWidth));
								}
							}
							else
							{
								// Without bFirstLeg, the successor in pass 0 is top-aligned to the
								// right, so the 100x200 brick at top 0, left 300 yields a 200x100
								// brick at top 0, left 400. In pass 1 the successor is
								// right-aligned below.
								if (nLimit == 0)
								{
									// moving right
									reserve.Add( new CDestinationRegionValue ( nTop , nLeft + nWidth,
									                                          nHeight, nWidth));
								}
								else
								{
									// moving down
									reserve.Add( new CDestinationRegionValue ( nTop + nHeight, nLeft + nWidth - nHeight,
									                                          nHeight, nWidth));
								}
							}
						}
						else
						{
							bDraw = true; // just skipped it so reset
						}
					}

					bFirstLeg = !( bFirstLeg == true);
					
					// The next generation is exactly the successors queued in this one.
					source = new List<CDestinationRegionValue>(reserve);

					if (bDrawSomething == false)
						bStop = true;
				}
			}

			return true;
		}

	}
}
