/*
 * Turns a string expression into a System.Drawing colour. An inner ExpressionEvalString resolves
 * the text against the parameter set, and ColorTranslator.FromHtml parses the result on every
 * ColourValue read.
 */
using System.Drawing;

namespace TilePatternsFromData.ExpressionEvaluator
{
	class ExpressionEvalColour : ExpressionEval
	{
		private ExpressionEvalString mColour;

		public ExpressionEvalColour(string szExpression, bool bEvaluateOnce = false) : base(szExpression, bEvaluateOnce)
        {
			mColour = new ExpressionEvalString(szExpression);
		}

		public override void EvaluateExpression(UserParameterSet userParameterSet)
        {
            // The once-only check lives here; the inner string is built without that flag, so it
            // never returns early by itself.
            if (OnlyEvaluateOnce && Completed)
                return;

            mColour.EvaluateExpression(userParameterSet);
            Value       = mColour.Value;
            Completed   = true;
        }

		/// <summary>
		/// Resets both this wrapper and the inner string so a once-only colour is recomputed next
		/// time.
		/// </summary>
		public override void EvaluateExpressionIsDirty(UserParameterSet userParameterSet)
		{
			base.EvaluateExpressionIsDirty(userParameterSet);

			mColour.EvaluateExpressionIsDirty(userParameterSet);
		}

		public Color ColourValue { get { return ColorTranslator.FromHtml(Value); } }
	}
}
