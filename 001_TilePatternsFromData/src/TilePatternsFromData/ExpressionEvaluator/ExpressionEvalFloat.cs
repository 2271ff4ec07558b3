/*
 * Evaluates a numeric expression through the parameter set, or directly with NCalc when no set is
 * given. It stores the result as text and exposes it through FloatValue.
 */
using NCalc;

namespace TilePatternsFromData.ExpressionEvaluator
{
    class ExpressionEvalFloat : ExpressionEval
    {
        public ExpressionEvalFloat(string szExpression, bool bEvaluateOnce = false): base(szExpression, bEvaluateOnce)
        {
        }
        
        /// <summary>
        /// Evaluates on every call; the once-only flag is not checked here, though Completed is
        /// still set.
        /// </summary>
        public override void EvaluateExpression(UserParameterSet userParameterSet)
        {
            if (userParameterSet != null)
                Value = userParameterSet.EvaluateExpression(Expression).ToString();
            else
            {
                NCalc.Expression pzExpression = new NCalc.Expression(Expression, EvaluateOptions.None);
                Value = pzExpression.Evaluate().ToString();
            }

            Completed = true;
        }
        
        /// <summary>
        /// Math.Round rounds halves to even, so "2.5" gives 2 and "3.5" gives 4; unparsable or null
        /// text gives 0, so FloatValue is a whole number.
        /// </summary>
        private float Parse(string value)
        {
            double nReturnValue;
            double.TryParse(value, out nReturnValue);
            return (float) System.Math.Round(nReturnValue);
        }
        
        public float FloatValue => Parse(Value);
    }
}
