/*
 * Builds a tile arrangement from anchor offsets read from an XML profile. SetupDestinationRegions
 * places a seed tile at the origin. PlaceNeighbours then adds a tile at each anchor offset from
 * every placed tile, recursing from each new one, and skips points already taken or outside the
 * image. Every region gets the arrangement's default blit, and the profile can turn off wrapping
 * on either axis. GetPositionAndSize separately maps a distance across the image to a cell of a
 * staggered grid whose pitch is the visible brick size plus grout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;



namespace TilePatternsFromData.Tile_Arrangements.OverlappingTiles
{
	public class LocalAnchorPointsForModularTileArrangement : TileArrangement
	{
		public LocalAnchorPointsForModularTileArrangement( UserParameterSet tileArrangementParameterSet )
			: base( tileArrangementParameterSet )
		{
		}

		/// <summary>
		/// Blit profile name used when the parameters name no blit of their own.
		/// </summary>
		protected override string DefaultBlit {
			get {
				return "Local Anchor Positions";
			}
		}

		/// <summary>
		/// Returns the left share of the grout, rounded down for odd widths: 5 gives (5 - 1) / 2 =
		/// 2, and 4 gives 2.
		/// </summary>
		private int GetGroutLeftSide( int nGroutThickness )
		{
			return ( nGroutThickness - nGroutThickness % 2 ) / 2;
		}

		/// <summary>
		/// Returns the start of the grid cell that holds nAcross once the grid is shifted by
		/// Offset. A negative remainder is corrected, so the result never lies right of nAcross.
		/// For example, 25 with grid 10 and offset 3 gives 28 % 10 = 8, so 17. And -5 with grid 10
		/// and offset 0 gives -5 + 10 = 5, so -10.
		/// </summary>
		public int SnapToGrid( int nAcross, int nGridSize, int Offset )
		{
			int nPosition = ( nAcross + Offset ) % ( nGridSize );

			if( nPosition < 0 ) {
				nPosition += nGridSize;
			}

			return nAcross - nPosition;
		}

		public override BrickBounds GetPositionAndSize( int nDistanceAcrossX, int nDistanceAcrossY, int nTextureTranslateX, int nTextureTranslateY )
		{
			// Applies the destination size defaults before positions are worked out.
			DefineDestinationBitmapSize();

			int nSubRowSnapping = mUserParameters.m_nVisibleWorldBrickSizeY + mUserParameters.m_nGroutThickness;
			int nY = SnapToGrid( nDistanceAcrossY, nSubRowSnapping, nTextureTranslateY );
			// Floors the row index so negative distances give negative rows; truncating would put
			// -0.5 in row 0. Even rows, including -2, take the stagger. For example, distance 130
			// with pitch 60 and no translation gives row 2, which is staggered.
			int nYSteps = (int)System.Math.Floor( (float)( nDistanceAcrossY + nTextureTranslateY ) / (float)( nSubRowSnapping ) );

			int nStaggerX = 0;
			if( nYSteps % 2 == 0 ) {
				nStaggerX = mUserParameters.m_nStaggerOffset;
			}

			// bricks leave the grout area available at the top.. so that when the tile reaches the top, the bottom part of the tile is actually at the top.. do I need to add visible word brick size.
			int nSubSnapping = mUserParameters.m_nVisibleWorldBrickSizeX + mUserParameters.m_nGroutThickness;
			// Subtracting the stagger from the offset moves the column boundaries right by
			// m_nStaggerOffset on staggered rows.
			int nX = SnapToGrid( nDistanceAcrossX, nSubSnapping, nTextureTranslateX - nStaggerX );

			// Insets the location by the left grout share and the full grout thickness on top.
			return new BrickBounds { nLocationX = nX + GetGroutLeftSide( mUserParameters.m_nGroutThickness ), nLocationY = nY + mUserParameters.m_nGroutThickness, nSizeX = mUserParameters.m_nVisibleWorldBrickSizeX, nSizeY = mUserParameters.m_nVisibleWorldBrickSizeY };
		}

		protected override void DefineDestinationBitmapSize()
		{
			// Only zero falls back to 1200 pixels. Other values, negative ones included, are kept,
			// and Generate rejects sizes that are not positive.
			if( mUserParameters.m_nDestinationImagePixelsSizeX == 0 ) {
				mUserParameters.m_nDestinationImagePixelsSizeX = 1200;
			}

			if( mUserParameters.m_nDestinationImagePixelsSizeY == 0 ) {
				mUserParameters.m_nDestinationImagePixelsSizeY = 1200;
			}

			// The size is kept as it is here and not rounded up to whole tiles, whatever
			// RoundMainTileDimensions holds.
			int nDestinationImagePixelsSizeX = mUserParameters.m_nDestinationImagePixelsSizeX;
			int nDestinationImagePixelsSizeY = mUserParameters.m_nDestinationImagePixelsSizeY;

			mUserParameters.m_nDestinationImagePixelsSizeX = nDestinationImagePixelsSizeX;
			mUserParameters.m_nDestinationImagePixelsSizeY = nDestinationImagePixelsSizeY;
		}

		protected override void DefineDestinationMMSize()
		{
			// The millimetre size is set equal to the pixel size, so the placement bounds in
			// PlaceNeighbours are in pixels.
			mUserParameters.m_nDestinationImageMMSizeX = mUserParameters.m_nDestinationImagePixelsSizeX;
			mUserParameters.m_nDestinationImageMMSizeY = mUserParameters.m_nDestinationImagePixelsSizeY;
		}

		/// <summary>
		/// A point counts as used when its rounded distance to the top-left of any region placed so
		/// far is at most m_nOverlapX. For example, with an overlap of 2, a point 1 right and 1
		/// down (1.41, rounded to 1) is used. With a non-negative overlap this check always rejects
		/// revisiting a position exactly.
		/// </summary>
		private Boolean IsAlreadyUsed( int x, int y )
		{
			foreach( var destinationPosition in mDestinationRegions ) {
				int dx = x - destinationPosition.X;
				int dy = y - destinationPosition.Y;

				// hypotenuse
				if( System.Convert.ToInt32( System.Math.Round( (float)System.Math.Sqrt( dx * dx + dy * dy ) ) ) <= mUserParameters.m_nOverlapX ) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Works as a depth-first fill: each accepted anchor point becomes a region and is expanded
		/// in turn. Call depth grows with the length of the chain of tiles reached, so dense
		/// anchors over a large image recurse deeply.
		/// </summary>
		private void PlaceNeighbours( Blit defaultBlit, List<Point> nAnchorPoints, DestinationRegion destinationRegion )
		{
			foreach( var nAnchor in nAnchorPoints ) {
				Point point = new Point( destinationRegion.X + nAnchor.X , destinationRegion.Y + nAnchor.Y  );

				if( IsAlreadyUsed( point.X, point.Y ) ) {
					continue;
				}

				// The candidate's extent takes the width and height of the region it grew from.
				int checkStartX = point.X;
				int checkEndX = point.X + destinationRegion.Width;
				int checkStartY = point.Y;
				int checkEndY = point.Y + destinationRegion.Height;

				// Check that the destination is completely inside the bricks destination bounds
				if( checkStartX < 0 && checkEndX <= 0 )
					continue;

				// This test and the one before it drop candidates lying wholly left or right of
				// the image. The next two do the same vertically.
				if( checkStartX >= mUserParameters.m_nDestinationImageMMSizeX && checkEndX > mUserParameters.m_nDestinationImageMMSizeX )
					continue;

				if( checkStartY < 0 && checkEndY <= 0 )
					continue;

				if( checkStartY >= mUserParameters.m_nDestinationImageMMSizeY && checkEndY > mUserParameters.m_nDestinationImageMMSizeY )
					continue;


				// Check that we are only on the same axis
				if( checkStartX < 0 && checkEndX >= 0 )
					continue;

				// After all these tests, and with positive tile sizes, a candidate survives only
				// if its top-left lies inside the image, from 0 up to but not including the size
				// on each axis.
				if( checkStartY < 0 && checkEndY >= 0 )
					continue;

				// ExpressionEvalRegion takes Y before X. New tiles use the visible brick size,
				// while the seed tile uses the padded size.
				DestinationRegion destinationRegionExpr = new DestinationRegion( new ExpressionEvalRegion( point.Y, point.X, mUserParameters.m_nVisibleWorldBrickSizeX , mUserParameters.m_nVisibleWorldBrickSizeY ) );
				destinationRegionExpr.AddBlit( defaultBlit );
				DestinationRegions.Add( destinationRegionExpr );

				PlaceNeighbours( defaultBlit, nAnchorPoints, destinationRegionExpr );
			}
		}


		protected override Boolean SetupDestinationRegions()
		{
			// Clears cached bitmaps so this setup starts from the current parameters.
			mUserParameters.ClearCachedBitmaps();

			// create positions to cache blits locally to the arrangement.. this could be done as one operation at the start of the program.. but to allow the arrangement to be edited.. we take a little more time.
			// prime the arrangement blit cache
			int nBrickPaddedWidth = mUserParameters.m_nGroutThickness + mUserParameters.m_nVisibleWorldBrickSizeX;
			int nBrickPaddedHeight = mUserParameters.m_nGroutThickness + mUserParameters.m_nVisibleWorldBrickSizeY;

			Blit defaultBlit = DefaultArrangementBlit;

			// Reads the profile at local_anchors/<m_szPatternParam1>.xml under the tiler profile
			// set. If it is missing, no regions are set up and Generate returns false.
			string szModularizationTileProfilePath = Path.Combine( mUserParameters.m_szTilerProfileSetAbsolutePath, "local_anchors", mUserParameters.m_szPatternParam1 + ".xml" );
			if( !File.Exists( szModularizationTileProfilePath ) ) {
				return false;
			}


			// This is the default, this function will alter these settings based on file variables
			WrapDestinationRegionsX = true;
			WrapDestinationRegionsY = true;

			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.Load( szModularizationTileProfilePath );
			XmlNode mainNode = xmlDocument.SelectSingleNode( "//local_destination_positions" );
			// Wrapping stays on unless the root element's wrapx or wrapy attribute is exactly
			// "no", compared case-sensitively.
			if( mainNode != null ) {
				if( mainNode.Attributes.GetNamedItem( "wrapx" ) != null &&
					mainNode.Attributes[ "wrapx" ].Value == "no" ) {
					WrapDestinationRegionsX = false;
				}

				if( mainNode.Attributes.GetNamedItem( "wrapy" ) != null &&
					mainNode.Attributes[ "wrapy" ].Value == "no" ) {
					WrapDestinationRegionsY = false;
				}
			}

			List<Point> nAnchorPoints = new List<Point>();

			XmlNodeList positionList = xmlDocument.SelectNodes( "//local_destination_positions/local_destination_position" );
			// Each position element needs x and y attributes. A value that does not parse as an
			// integer becomes 0. Duplicates stay in the list, but IsAlreadyUsed skips them during
			// placement.
			foreach( XmlNode nodePosition in positionList ) {
				string szX = nodePosition.Attributes[ "x" ].Value;
				string szY = nodePosition.Attributes[ "y" ].Value;

				int nX = 0;
				int.TryParse( szX, out nX );
				int nY = 0;
				int.TryParse( szY, out nY );

				Point point = new Point( nX, nY );
				nAnchorPoints.Add ( point ); 
			}

            // The seed tile sits at the origin with the padded size, which sets the extent checked
            // for the first round of neighbours.
            DestinationRegion tile0 = new DestinationRegion(new ExpressionEvalRegion(0, 0, nBrickPaddedWidth, nBrickPaddedHeight));
            tile0.AddBlit(defaultBlit);
            DestinationRegions.Add(tile0);

            PlaceNeighbours( defaultBlit, nAnchorPoints, tile0 );

			return true;
		}

	}
}
