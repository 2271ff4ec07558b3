/*
 * A blit source that paints a solid colour. Its colour, nominal source image size and weighting
 * are once-only expressions. EvaluateExpression resolves colour and size, while the weighting is
 * resolved in EvaluateExpressionIsDirty. AddVariableExpressions publishes the size as
 * SourceImageSizeX and SourceImageSizeY, and DoBlit fills the destination rectangle.
 */
using System.Drawing;

using TilePatternsFromData;
using TilePatternsFromData.ExpressionEvaluator;

namespace TilePatternsFromData.ImageMaps
{
	class BlitSourceColour : BlitSource
	{
		private ExpressionEvalPoint mSourceImageSize;
		private ExpressionEvalColour mTileColour;

		private ExpressionEvalInteger m_nWeighting;

		public BlitSourceColour(string name, string szExpression, string szSourceImageX, string szSourceImageY, string szWeightingExpression) : base(name)
        {
            mTileColour         = new ExpressionEvalColour(szExpression, bEvaluateOnce : true);
			mSourceImageSize    = new ExpressionEvalPoint(szSourceImageX, szSourceImageY, bEvaluateOnce : true);
			m_nWeighting        = new ExpressionEvalInteger(szWeightingExpression, bEvaluateOnce : true);
		}
		
		public override void EvaluateExpression(UserParameterSet userParameterSet)
        {
			mTileColour.EvaluateExpression(userParameterSet);
			mSourceImageSize.EvaluateExpression(userParameterSet);
		}

		/// <summary>
		/// Reads 0 until the weighting has been evaluated, because parsing a null Value fails and
		/// yields 0.
		/// </summary>
		public override int Weighting
		{
			get
			{
				return m_nWeighting.IntegerValue;
			}
		}

		public override void EvaluateExpressionIsDirty(UserParameterSet userParameterSet)
		{
			base.EvaluateExpressionIsDirty(userParameterSet);
			// ExpressionEvalInteger does not check its once-only flag, so each dirty call
			// re-evaluates the weighting.
			m_nWeighting.EvaluateExpression(userParameterSet);

			mTileColour.EvaluateExpressionIsDirty(userParameterSet);
			mSourceImageSize.EvaluateExpressionIsDirty(userParameterSet);
		}
		
		public override void AddVariableExpressions(UserParameterSet userParameterSet)
		{
			userParameterSet.ClearBlitSourceParameters();

			userParameterSet.AddBlitSourceParameter("SourceImageSizeX", SourceImageSizeX.ToString());
			userParameterSet.AddBlitSourceParameter("SourceImageSizeY", SourceImageSizeY.ToString());
		}

		/// <summary>
		/// Ignores the parameter set; the whole destination rectangle gets the colour.
		/// </summary>
		public override void DoBlit(Graphics graphics, Rectangle destinationRect, UserParameterSet userParameterSet)
        {
            using (SolidBrush pBrush = new SolidBrush(mTileColour.ColourValue))
            {
				graphics.FillRectangle(pBrush, destinationRect);
			}
		}

		public override int SourceImageSizeX
		{
			get
			{
				return mSourceImageSize.PointValue.X;
			}
		}

		public override int SourceImageSizeY
		{
			get
			{
				return mSourceImageSize.PointValue.Y;
			}
		}
	}
}
