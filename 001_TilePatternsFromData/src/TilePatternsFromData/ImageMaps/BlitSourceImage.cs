/*
 * A blit source that draws part of an image file, optionally rotated. EvaluateExpression resolves
 * weighting and path, then loads the image to record its width and height while the cached size is
 * still -1. EvaluateExpressionIsDirty resets that size so the next evaluation reloads.
 * AddVariableExpressions turns the size into random offset and size parameters for the current
 * brick. DoBlit re-evaluates the source region, reloads the image and draws it into the
 * destination rectangle at 0, 90, 180 or 270 degrees.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;


using TilePatternsFromData;
using TilePatternsFromData.ExpressionEvaluator;

namespace TilePatternsFromData.ImageMaps
{
	public class BlitSourceImage : BlitSource
	{
		// This bitmap is used to load, draw and store the source image. We are decoupled from the source file at this point.
		private Bitmap			mImageResource;
		// Full path to the source image, if exists then is the same, but if not then points to a directory and a filename is substituted
		private ExpressionEvalPath	mSourceImagePath;

		private ExpressionEvalInteger                    	m_nWeighting;
		/// <summary>
		/// -1 means no size recorded yet; EvaluateExpression only loads the image while either
		/// value is -1.
		/// </summary>
		private int												m_nImageWidth   = -1;
		private int												m_nImageHeight  = -1;

		private string											_debugOriginalPath       = "";
		
		/// <summary>
		/// The path expression is once-only, so it resolves at most once until marked dirty; the
		/// weighting re-evaluates on every EvaluateExpression.
		/// </summary>
		public BlitSourceImage(string szName, string path, string type, string szRotation, string szWeightingExpression, ExpressionEvalRegion srcRect) : base(szName)
		{
			_debugOriginalPath	= path;

			// Need to setup the expression parsers
			mSourceImagePath	= new ExpressionEvalPath(path, true);
			m_nWeighting        = new ExpressionEvalInteger(szWeightingExpression);

			Rotation			= szRotation;
			SourceRegion		= srcRect;
		}

		public ExpressionEvalRegion SourceRegion { get; set; }

		public override int Weighting
		{
			get
			{
				return m_nWeighting.IntegerValue;
			}
		}

		/// <summary>
		/// Report -1 until an image has loaded; with a "90" or "270" rotation they hold the image's
		/// height and width swapped.
		/// </summary>
		public override int SourceImageSizeX { get { return m_nImageWidth; } }
		public override int SourceImageSizeY { get { return m_nImageHeight; } }
		
		public string ImagePath	{ get{ return mSourceImagePath.Value; } }

		private string OriginalImagePath { get; set; }
		
		private string Rotation { get; set; }

		public override void AddVariableExpressions(UserParameterSet userParameterSet)
		{
			userParameterSet.ClearBlitSourceParameters();
			// Example: a 256-pixel-wide image on a 64-pixel brick leaves 192, so
			// RandomSourceImageX falls in 0 to 191; a remainder of 0 or less, including the -1
			// unloaded size, keeps the offset at 0.
			int nWidthRemainder = SourceImageSizeX - userParameterSet.m_nWorldBrickSizeX; // This may be 0
			int nHeightRemainder = SourceImageSizeY - userParameterSet.m_nWorldBrickSizeY; // This may be 0

			// 0 brick size works for us. It means we can't move the x/y by any amount, so the result is 0.

			int nRandomX = 0;
			if (nWidthRemainder > 0)
			{ 
				nRandomX = userParameterSet.Randomiser.Next(0, nWidthRemainder);
			}

			int nRandomY = 0;
			if (nHeightRemainder > 0)
				nRandomY = userParameterSet.Randomiser.Next(0, nHeightRemainder);
			

			userParameterSet.AddBlitSourceParameter("RandomSourceImageX", nRandomX.ToString());
			userParameterSet.AddBlitSourceParameter("RandomSourceImageY", nRandomY.ToString());
			userParameterSet.AddBlitSourceParameter("SourceImageSizeX", SourceImageSizeX.ToString());
			userParameterSet.AddBlitSourceParameter("SourceImageSizeY", SourceImageSizeY.ToString());
		}

		private Rectangle SourceRect => SourceRegion.SourceRect;

		public override void DoBlit(Graphics graphics, Rectangle destinationRect, UserParameterSet userParameterSet)
		{
			// Re-evaluated at each draw, so the source rectangle follows the parameter set's
			// current values.
			SourceRegion.EvaluateExpression(userParameterSet);

			// Path.Combine ignores the prefix when ImagePath is rooted; a missing file ends the
			// draw with nothing drawn, and otherwise the image is reloaded on every draw.
			string szImagePath = Path.Combine(userParameterSet.m_szPrependTexturePathWith, ImagePath);
			if (!File.Exists(szImagePath))
			{
				return;
			}

			// First load this image.
		    ImageResource = userParameterSet.CreateBitmap(szImagePath);
			
		    Rectangle sourceRect = SourceRect;

		    int     nRotation   = 0;
		    // Lower-cased, so rotation words match in any case; other text is read with
		    // int.TryParse, where unparsable text gives 0 and any number other than 90, 180 or 270
		    // draws unrotated.
		    string  szRotation  = Rotation.ToLower();

		    // Plain "random" is resolved by brick shape; a non-square brick only gets 0 or 180, so
		    // its width and height stay in place.
		    if (szRotation == "random")
		    {
			   if (userParameterSet.m_nWorldBrickSizeX != userParameterSet.m_nWorldBrickSizeY)
				   szRotation  = "randomrectangle";
			   else
				   szRotation  = "randomsquare";
		    }
		    
		    if (szRotation == "randomrectangle")
		    {
				if (userParameterSet.Randomiser.Next(0, 2) == 0) nRotation = 0; else nRotation = 180;
		    }
		    else if (szRotation == "random" || szRotation == "randomsquare")
		    {
				switch(userParameterSet.Randomiser.Next(0, 4))
				{
					case 0: nRotation = 0; break;
					case 1: nRotation = 90; break;
					case 2: nRotation = 180; break;
					case 3: nRotation = 270; break;
				}
		    }
		    else if (szRotation == "fit-destrect-aspect-ratio")
		    {
				// Ratios are height over width. A 100x50 destination gives 0.5 and a 50x100 source
				// gives 2, one under 1 and one over, so the image turns 90. A ratio of exactly 1
				// never rotates.
				float fDestRectAspectRatio	= (float) destinationRect.Height / (float) destinationRect.Width;
				float fSourceRectAspectRatio	= (float) sourceRect.Height / (float) sourceRect.Width;

				// Both must be on different sides of the square
				if ((fDestRectAspectRatio < 1.0f && fSourceRectAspectRatio > 1.0f) ||
				    (fDestRectAspectRatio > 1.0f && fSourceRectAspectRatio < 1.0f))
					nRotation = 90;
		    }
		    else
				int.TryParse(szRotation, out nRotation);


			// First create a temporary bitmap. This is required because its more efficient to
			// draw and flip the bitmap prior to a final blit to the parent graphics.

			// Then draw this stuff into the normal backdrop shape.
			switch (nRotation)
		    {
			   // The bitmap takes sourceRect's height as its width: a 64x32 source gives a 32x64
			   // bitmap, which becomes 64x32 after the turn and is then stretched onto
			   // destinationRect.
			   case 90:
			   {
				  using (Bitmap bitmap = userParameterSet.CreateTemporaryBitmap(sourceRect.Height, sourceRect.Width))
				  {
					  // Resolution is copied from the image with the axes swapped, so
					  // DrawImageUnscaled, which honours resolution, keeps the image at its pixel
					  // size.
					  bitmap.SetResolution(ImageResource.VerticalResolution, ImageResource.HorizontalResolution);

					  using (Graphics graphics2 = Graphics.FromImage(bitmap))
					  {
						  graphics2.DrawImageUnscaled(ImageResource, new Rectangle(0, 0, sourceRect.Height, sourceRect.Width));
						  bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
					  }

					  graphics.DrawImage(bitmap, destinationRect);
				  }
			   }
			   break;

			   case 180:
			   {
					// Same size as sourceRect; the image is drawn unscaled at sourceRect's
					// location, turned 180 degrees and stretched onto destinationRect.
					using (Bitmap bitmap = userParameterSet.CreateTemporaryBitmap(sourceRect.Width, sourceRect.Height))
					{
						bitmap.SetResolution(ImageResource.HorizontalResolution, ImageResource.VerticalResolution);

						using (Graphics graphics2 = Graphics.FromImage(bitmap))
						{
							graphics2.DrawImageUnscaled(ImageResource, sourceRect);
							bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
						}
						graphics.DrawImage(bitmap, destinationRect);
					}
			   }
			   break;

			   case 270:
			   {
					// Uses the CreateTemporaryBitmap overload that also takes the loaded image;
					// the bitmap again has sourceRect's height as its width before the 270-degree
					// turn.
					using (Bitmap bitmap = userParameterSet.CreateTemporaryBitmap(this.ImageResource, sourceRect.Height, sourceRect.Width))
					{
						bitmap.SetResolution(ImageResource.HorizontalResolution, ImageResource.VerticalResolution);

						using (Graphics graphics2 = Graphics.FromImage(bitmap))
						{
							graphics2.DrawImageUnscaled(ImageResource, new Rectangle(0, 0, sourceRect.Height, sourceRect.Width));
							bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
						}
						graphics.DrawImage(bitmap, destinationRect);
					}
			   }
			   break;

			   // Unrotated: copies only sourceRect from the image, scaled to destinationRect in
			   // pixel units.
			   default:
			   {
				  if (ImageResource != null)
					  graphics.DrawImage(ImageResource, destinationRect, sourceRect, GraphicsUnit.Pixel);
			   }
			   break;
		    }
		}
		
		public override void EvaluateExpression(UserParameterSet userParameterSet)
		{
			m_nWeighting.EvaluateExpression(userParameterSet);
			mSourceImagePath.EvaluateExpression(userParameterSet);

			// Loads only while the size is unknown, so later evaluations reuse the recorded size
			// until EvaluateExpressionIsDirty resets it.
			if (m_nImageWidth == -1 || m_nImageHeight == -1)
			{
				try
				{
					string szImagePath = Path.Combine(userParameterSet.m_szPrependTexturePathWith, ImagePath);
					if (File.Exists(szImagePath))
					{
						ImageResource   = userParameterSet.CreateBitmap(szImagePath);

						if (ImageResource != null)
						{
							string szRotation = Rotation;
							// Compared exactly and without lower-casing, so only the literal "90"
							// or "270" swaps the recorded size; random rotations keep the file's
							// own width and height.
							if (szRotation == "90" || szRotation == "270")
							{
								m_nImageWidth		= ImageResource.Height;
								m_nImageHeight		= ImageResource.Width;
							}
							else
							{
								m_nImageWidth	= ImageResource.Width;
								m_nImageHeight	= ImageResource.Height;
							}
						}
					}
				}
				catch(Exception ex)
				{
					// A failure is shown in a message box and leaves the size at -1, as does a
					// missing file, so the next evaluation tries again.
					MessageBox.Show("Exception loading: " + ImagePath + " (" + ex.Message + ")");
				}
			}
		}

		public override void EvaluateExpressionIsDirty(UserParameterSet userParameterSet)
		{
			base.EvaluateExpressionIsDirty(userParameterSet);

			mSourceImagePath.EvaluateExpressionIsDirty(userParameterSet);
			
			// Forces the next EvaluateExpression to reload the image; the weighting needs no reset
			// because it is evaluated on every call.
			m_nImageWidth = -1;
			m_nImageHeight = -1;
		}

		public Bitmap ImageResource { get { return mImageResource; } set { mImageResource = value; } }
	}
}
