using System;
using System.Drawing;


namespace TilePatternsFromData.ImageMaps
{
	// One source of a blit.. this can be another blit.. or can be a bitmap.
	// if the blit is a bitmap.. using this will load the bitmap.
	public abstract class BlitSource
	{
		protected Bitmap CachedBitmap
		{
			get;
			set;
		}

		public abstract Int32 SourceImageSizeX
		{
			get;
		}

		public abstract Int32 SourceImageSizeY
		{
			get;
		}

		/// <summary>
		/// Dispose before dropping the reference so the GDI+ bitmap is released now rather than at
		/// collection. Overrides call this base first, so the next use builds a fresh bitmap.
		/// </summary>
		public virtual void EvaluateExpressionIsDirty( UserParameterSet userParameterSet )
		{
			if( CachedBitmap != null ) {
				CachedBitmap.Dispose();
			}
			CachedBitmap = null;
		}

		public virtual String Name
		{
			get;
			set;
		}

		public abstract Int32 Weighting
		{
			get;
		}

		public abstract void DoBlit( Graphics graphics, Rectangle destinationRect, UserParameterSet userParameterSet );

		/// <summary>
		/// The cached bitmap starts empty; the first use creates it.
		/// </summary>
		public BlitSource( string szName )
		{
			Name = szName;
			CachedBitmap = null;
		}

		// This is used to fill up the variables in the userparameterset.. the individual source image maps store masonry computed coordinate optionals
		// and the Arrangement in the UserParameterSet stores the arrangement layout computed optionals
		public abstract void AddVariableExpressions( UserParameterSet userParameterSet );
		public abstract void EvaluateExpression( UserParameterSet userParameterSet );
	}
}
