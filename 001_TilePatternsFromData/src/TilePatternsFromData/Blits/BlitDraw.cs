/*
 * Draws one rectangular region of a tile pattern: BlitDrawRectangle owns a background colour, a
 * destination region and an optional BlitSourceMap. The background colour is evaluated once.
 * EvaluateExpressions resolves colour, source map and destination against the shared
 * UserParameterSet, then clears its blit parameters. EvaluateExpressionIsDirty marks those same
 * parts for re-evaluation. DoBlit paints the background into a temporary bitmap of the requested
 * size. It then lets the source map choose and draw its source into the destination rectangle, and
 * copies the result onto the caller's graphics.
 */
using System.Drawing;
using System.Windows;

using TilePatternsFromData.ExpressionEvaluator;

namespace TilePatternsFromData.Blits
{
    /// <summary>
    /// Base for named drawing steps; RegionTagMatch and Name are only stored here, and subclasses
    /// supply evaluation and drawing.
    /// </summary>
    public abstract class BlitDraw
    {
        public BlitDraw(string szName, string szTagMatch)
        {
            Name            = szName;
            RegionTagMatch  = szTagMatch;
        }
        
        public string RegionTagMatch { get; set; }
        public string Name { get; set; }

		/// <summary>
		/// In BlitDrawRectangle, nWidth and nHeight size both the temporary bitmap and the final
		/// copy onto parentGraphics.
		/// </summary>
		public abstract void DoBlit(Graphics parentGraphics, UserParameterSet userParameterSet, int nWidth, int nHeight);
		public abstract void EvaluateExpressions(UserParameterSet userParameterSet);

		/// <summary>
		/// Does nothing by default; overrides use it to reset cached evaluation results.
		/// </summary>
		public virtual void EvaluateExpressionIsDirty(UserParameterSet userParameterSet)
		{
		}
	}

	class BlitDrawRectangle : BlitDraw
    {
        /// <summary>
        /// Its Left, Top, Width and Height are read after evaluation, both for DestWidth/DestHeight
        /// and for the rectangle handed to the source map.
        /// </summary>
        private ExpressionEvalRegion        m_nDestRect;
        private ExpressionEvalColour    mBackgroundColour;

        public BlitDrawRectangle(string szBlitName, string szBackgroundColour, BlitSourceMap sourceMap, ExpressionEvalRegion nDestRect, string rotateAtDestination, string m_zTagMatch) : base(szBlitName, m_zTagMatch)
        {
			RotationAtDestination = "";

			m_nDestRect = nDestRect;
			SourceMap = sourceMap;
			RotationAtDestination = rotateAtDestination;
            // Evaluated once only, so the colour stays fixed until EvaluateExpressionIsDirty
            // resets it.
            mBackgroundColour = new ExpressionEvalColour(szBackgroundColour, bEvaluateOnce : true);
        }
        
        public string RotationAtDestination { get; set; }

        public int DestWidth
        {
	        get
	        {
				return m_nDestRect.Width;
	        }
	    }

        public int DestHeight
        {
	        get
	        {
				return m_nDestRect.Height;
			}
	    }
    
        public BlitSourceMap SourceMap {  get; set; }

        /// <summary>
        /// Only clears the set's blit parameters; nothing is added back.
        /// </summary>
        public void AddBlitVariableExpressions(UserParameterSet userParameterSet)
        {
            userParameterSet.ClearBlitParameters();
		}

		/// <summary>
		/// Clears first so variables left by an earlier source are not kept, then lets the source
		/// map publish its own; with no source map the set stays cleared.
		/// </summary>
		public void AddBlitSourceVariableExpressions(UserParameterSet userParameterSet)
        {
            userParameterSet.ClearBlitSourceParameters();
            if (SourceMap != null)
			    SourceMap.AddBlitSourceVariableExpressions(userParameterSet);
		}

        private Rectangle CreateRectangle(ExpressionEvalRegion regionParameters)
        {
            return new Rectangle(regionParameters.Left, regionParameters.Top, regionParameters.Width, regionParameters.Height);
        }

		public override void EvaluateExpressions(UserParameterSet userParameterSet)
		{
            mBackgroundColour.EvaluateExpression(userParameterSet);

			if (SourceMap != null)
				SourceMap.EvaluateExpression(userParameterSet);
			
			m_nDestRect.EvaluateExpression(userParameterSet);

			AddBlitVariableExpressions(userParameterSet);
        }

		/// <summary>
		/// Marks the same three parts as EvaluateExpressions does, including the once-only
		/// background colour, so the next evaluation recomputes them.
		/// </summary>
		public override void EvaluateExpressionIsDirty(UserParameterSet userParameterSet)
		{
            mBackgroundColour.EvaluateExpressionIsDirty(userParameterSet);

			if (SourceMap != null)
				SourceMap.EvaluateExpressionIsDirty(userParameterSet);

			m_nDestRect.EvaluateExpressionIsDirty(userParameterSet);
		}

		// This DoBlit blits to the given graphics context
		public override void DoBlit(Graphics parentGraphics, UserParameterSet userParameterSet, int nWidth, int nHeight)
        {
			// The temporary bitmap covers the full nWidth by nHeight area, so the destination
			// rectangle is in that bitmap's coordinates.
			using (Bitmap temporaryBitmap = userParameterSet.CreateTemporaryBitmap(nWidth, nHeight))
			using (Graphics graphics = Graphics.FromImage(temporaryBitmap))
			{
				Color colour = mBackgroundColour.ColourValue;

				// The UI Colour Picker for either Texture or ToolGroup colour might produce transparency.
				//		That makes sense for outside of the texture, but in the brush bitmap calculation is not acceptable.
				//		So, I check for it here.
				//
				if (colour != Color.Transparent)
				{ 
					using (SolidBrush backgroundBrush = new SolidBrush(colour))
					{
						graphics.FillRectangle(backgroundBrush, new Rectangle(0, 0, nWidth, nHeight));
					}
				}
            
				// Order matters here: the source map's variables are published after
				// DetermineBlitSource and before the source map draws.
				if (SourceMap != null)
					SourceMap.DetermineBlitSource(userParameterSet);
				
				AddBlitSourceVariableExpressions(userParameterSet);

				if (SourceMap != null)
			        SourceMap.DoBlit(graphics,  CreateRectangle(m_nDestRect), userParameterSet);
			            	
	            // Copied at the size it was created with, so no scaling happens at this step.
	            parentGraphics.DrawImage(temporaryBitmap, new Rectangle(0, 0, nWidth, nHeight));
	        }
		}
        
    }
}
