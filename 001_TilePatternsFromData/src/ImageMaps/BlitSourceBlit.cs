/*
 * Draws another named blit as the source of this one. EvaluateExpression looks up the target blit
 * by name and evaluates it and the source image size. AddVariableExpressions publishes random
 * offsets and the image size as blit source parameters. DoBlit renders the target into a scratch
 * bitmap the size of the destination, then copies the source region onto the destination, either
 * unrotated or turned by a fixed or random quarter turn. DoBlit relies on SourceBlit, which only
 * EvaluateExpression sets, so that call must come first.
 */
using System;
using System.Drawing;


namespace TilePatternsFromData.SourceMap.ImageMaps
{
	class BlitSourceBlit : TilePatternsFromData.ImageMaps.BlitSource
	{
		/// <summary>
		/// Set from TargetName by EvaluateExpression and null until then; DoBlit and
		/// EvaluateExpressionIsDirty use whatever was last looked up.
		/// </summary>
		private Blit SourceBlit
		{
			get; // Blit that has not been defined as a blit of invididual sources, not to be stored and evaluated
			set;
		}

		/// <summary>
		/// Holds the weighting expression; EvaluateExpressionIsDirty evaluates it, and Weighting
		/// returns its last evaluated integer.
		/// </summary>
		readonly private ExpressionEvaluator.ExpressionEvalInteger m_nWeighting;
		public override int Weighting
		{
			get {
				return m_nWeighting.IntegerValue;
			}
		}

		private string TargetName
		{
			get;
			set;
		}

		/// <summary>
		/// Matched in lower case in DoBlit: "random", "randomrectangle", "randomsquare", or a
		/// number of degrees.
		/// </summary>
		private string Rotation
		{
			get;
			set;
		}

		public ExpressionEvalRegion SourceRegion
		{
			get;
			set;
		}

		private Rectangle SourceRect
		{
			get {
				return SourceRegion.SourceRect;
			}
		}

		private ExpressionEvaluator.ExpressionEvalPoint SourceImageSizeExpression
		{
			get;
			set;
		}

		public override int SourceImageSizeX
		{
			get {
				return SourceImageSizeExpression.PointValue.X;
			}
		}

		public override int SourceImageSizeY
		{
			get {
				return SourceImageSizeExpression.PointValue.Y;
			}
		}

		public BlitSourceBlit( string szName, string targetname, string szRotation, string szWeightingExpression, ExpressionEvalRegion srcRect, string szSourceImageX, string szSourceImageY )
			: base( szName )
		{
			SourceBlit = null;
			Rotation = szRotation;
			TargetName = targetname;
			SourceRegion = srcRect;
			SourceImageSizeExpression = new ExpressionEvaluator.ExpressionEvalPoint( szSourceImageX, szSourceImageY, true );
			m_nWeighting = new ExpressionEvaluator.ExpressionEvalInteger( szWeightingExpression, false );
		}

		public override void AddVariableExpressions( UserParameterSet userParameterSet )
		{
			// Clears the blit source parameters first, so values left by a previous source do not
			// carry over.
			userParameterSet.ClearBlitSourceParameters();

			// Randomise source image x and y

			int nSourceImageRangeX = SourceImageSizeX - userParameterSet.m_nWorldBrickSizeX;
			int nSourceImageRangeY = SourceImageSizeY - userParameterSet.m_nWorldBrickSizeY;

			// The offset is drawn from [0, range), where range is how much larger the source image
			// is than one world brick. For example, a 500 wide image with 200 wide bricks gives 0
			// to 299. When the image is no larger than a brick, the offset stays 0 and Random.Next
			// is not called.
			int nRandomSourceImageX = 0;
			if( nSourceImageRangeX > 0 ) {
				nRandomSourceImageX = userParameterSet.Randomiser.Next( 0, nSourceImageRangeX );
			}

			int nRandomSourceImageY = 0;
			if( nSourceImageRangeY > 0 ) {
				nRandomSourceImageY = userParameterSet.Randomiser.Next( 0, nSourceImageRangeY );
			}


			// Stored as strings under these names in the parameter set's blit source variables.
			userParameterSet.AddBlitSourceParameter( "RandomSourceImageX", nRandomSourceImageX.ToString() );
			userParameterSet.AddBlitSourceParameter( "RandomSourceImageY", nRandomSourceImageY.ToString() );
			userParameterSet.AddBlitSourceParameter( "SourceImageSizeX", SourceImageSizeX.ToString() );
			userParameterSet.AddBlitSourceParameter( "SourceImageSizeY", SourceImageSizeY.ToString() );
		}

		public override void DoBlit( Graphics graphics, Rectangle destinationRect, UserParameterSet userParameterSet )
		{
			// Re-evaluated on every draw, so the region reflects the parameter values current at
			// this call.
			SourceRegion.EvaluateExpression( userParameterSet );

			Bitmap sourceBitmap = null;
			// The target blit is rendered at exactly the destination size, so SourceRect is
			// measured in this scratch image's pixels.
			using( sourceBitmap = new Bitmap( destinationRect.Width, destinationRect.Height ) ) {
				using( Graphics sourceGraphics = Graphics.FromImage( sourceBitmap ) ) {
					SourceBlit.DoBlit( sourceGraphics, userParameterSet, destinationRect.Width, destinationRect.Height );
				}

				Rectangle rcSource = SourceRect;

				int mAngle = 0;
				string szRotation = Rotation.ToLower();
				// "random" is resolved by brick shape. Non-square bricks allow only 0 or 180
				// degrees, which keeps the width and height in place. Square bricks allow any
				// quarter turn.
				if( szRotation == "random" ) {
					if( userParameterSet.m_nWorldBrickSizeX != userParameterSet.m_nWorldBrickSizeY ) {
						szRotation = "randomrectangle";
					}
					else {
						szRotation = "randomsquare";
					}
				}

				if( szRotation == "randomrectangle" ) {
					int rand = userParameterSet.Randomiser.Next( 0, 2 );
					if( rand == 0 )
						mAngle = 0;
					else
						mAngle = 180;
				}
				else if( szRotation == "random" || szRotation == "randomsquare" ) {
					// Next(0, 4) yields 0 to 3, and each value maps to one quarter turn.
					int rand = userParameterSet.Randomiser.Next( 0, 4 );
					switch( rand ) {
					case 0:
						mAngle = 0;
						break;
					case 1:
						mAngle = 90;
						break;
					case 2:
						mAngle = 180;
						break;
					case 3:
						mAngle = 270;
						break;
					}
				}
				else {
					// Text that does not parse leaves mAngle at 0. Any angle other than 90, 180 or
					// 270 falls through to the unrotated draw.
					int.TryParse( szRotation, out mAngle );
				}

				switch( mAngle ) {
				// The rotation is about the origin, so the translation moves the content back into
				// 0..Width, 0..Height. At 90 degrees, a point (x, y) goes to (-y, x), and shifting
				// right by Width brings it back into view. The temporary bitmap is then drawn
				// unscaled at the destination.
				case 90: {
						using( Bitmap bitmap = userParameterSet.CreateTemporaryBitmap( destinationRect.Width, destinationRect.Height ) ) {
							using( Graphics gfx = Graphics.FromImage( bitmap ) ) {
								gfx.TranslateTransform( destinationRect.Width, 0 );
								gfx.RotateTransform( 90 );
								gfx.DrawImage( sourceBitmap, new Rectangle( 0, 0, destinationRect.Width, destinationRect.Height ), rcSource, GraphicsUnit.Pixel );
							}
							graphics.DrawImageUnscaled( bitmap, destinationRect );
							return;
						}
					}
				case 180: {
						using( Bitmap bitmap = userParameterSet.CreateTemporaryBitmap( destinationRect.Width, destinationRect.Height ) ) {
							using( Graphics gfx = Graphics.FromImage( bitmap ) ) {
								gfx.TranslateTransform( destinationRect.Width, destinationRect.Height );
								gfx.RotateTransform( 180 );
								gfx.DrawImage( sourceBitmap, new Rectangle( 0, 0, destinationRect.Width, destinationRect.Height ), rcSource, GraphicsUnit.Pixel );
							}
							graphics.DrawImageUnscaled( bitmap, destinationRect );
							return;
						}
					}
				case 270: {
						using( Bitmap bitmap = userParameterSet.CreateTemporaryBitmap( destinationRect.Width, destinationRect.Height ) ) {
							using( Graphics gfx = Graphics.FromImage( bitmap ) ) {
								// At 270 degrees, (x, y) goes to (y, -x), so the shift is down by
								// Height.
								gfx.TranslateTransform( 0, destinationRect.Height );
								gfx.RotateTransform( 270 );
								gfx.DrawImage( sourceBitmap, new Rectangle( 0, 0, destinationRect.Width, destinationRect.Height ), rcSource, GraphicsUnit.Pixel );
							}
							graphics.DrawImageUnscaled( bitmap, destinationRect );
							return;
						}
					}
				default:
					// With no rotation, the source region is scaled straight into the destination
					// rectangle.
					graphics.DrawImage( sourceBitmap, destinationRect, rcSource, GraphicsUnit.Pixel );
					return;
				}
			}
		}

		// The hierarchy is BlitSourceBlit contains a real blit.. then that real blit contains a BlitSourceBitmap which is a bitmap

		public override void EvaluateExpression( UserParameterSet userParameterSet )
		{
			// The target is looked up by name on each evaluation. Its expressions are evaluated
			// before this source's size expression.
			SourceBlit = userParameterSet.GetBlitByName( TargetName );
			SourceBlit.EvaluateExpressions( userParameterSet );

			SourceImageSizeExpression.EvaluateExpression( userParameterSet );
		}

		public override void EvaluateExpressionIsDirty( UserParameterSet userParameterSet )
		{
			base.EvaluateExpressionIsDirty( userParameterSet );
			// Weighting is evaluated here, not in EvaluateExpression.
			m_nWeighting.EvaluateExpression( userParameterSet );
			
			// SourceBlit stays null until EvaluateExpression has run, so it is checked before use.
			if( SourceBlit != null ) {
				SourceBlit.EvaluateExpressionIsDirty( userParameterSet );
			}
			
			if( SourceImageSizeExpression != null ) {
				SourceImageSizeExpression.EvaluateExpressionIsDirty( userParameterSet );
			}
		}
	}
}
