/*
 * Evaluates a pair of integer expressions into a System.Drawing.Point. The once-only flag belongs
 * to the point itself. Its two ExpressionEvalInteger members are created without that flag and
 * re-evaluate whenever the point does. The point's own Value is never set; results come from
 * PointValue, which parses both integer texts on each read.
 */
using System.Drawing;

namespace TilePatternsFromData.ExpressionEvaluator
{
    public class ExpressionEvalPoint : ExpressionEval
    {
        private ExpressionEvalInteger mExpressionX;
        private ExpressionEvalInteger mExpressionY;

        public ExpressionEvalPoint(string szExpressionX, string szExpressionY, bool bEvaluateOnce = false): base(bEvaluateOnce)
        {
            mExpressionX    = new ExpressionEvalInteger(szExpressionX);
            mExpressionY    = new ExpressionEvalInteger(szExpressionY);
        }
        
        public override void EvaluateExpression(UserParameterSet userParameterSet)
        {
            // A completed once-only point skips both coordinates.
            if (OnlyEvaluateOnce && Completed)
                return;
            
            mExpressionX.EvaluateExpression(userParameterSet);
            mExpressionY.EvaluateExpression(userParameterSet);

            Completed = true;
        }

		/// <summary>
		/// Clears the Completed flag on the point and on both coordinates.
		/// </summary>
		public override void EvaluateExpressionIsDirty(UserParameterSet userParameterSet)
		{
			base.EvaluateExpressionIsDirty(userParameterSet);

			mExpressionX.EvaluateExpressionIsDirty(userParameterSet);
			mExpressionY.EvaluateExpressionIsDirty(userParameterSet);
		}

        public Point PointValue => new Point(mExpressionX.IntegerValue, mExpressionY.IntegerValue);
    }
}
