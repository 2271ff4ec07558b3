/*
 * Evaluates an integer expression through the parameter set, or directly with NCalc when no set is
 * given. It stores the result as text and exposes it through IntegerValue.
 */
using NCalc;

namespace TilePatternsFromData.ExpressionEvaluator
{
    public class ExpressionEvalInteger : ExpressionEval
    {
        public ExpressionEvalInteger(string szExpression, bool bEvaluateOnce = false): base(szExpression, bEvaluateOnce)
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
        /// Math.Round rounds halves to even, so "7.6" gives 8 and "2.5" gives 2; unparsable or null
        /// text, including a Value never evaluated, gives 0.
        /// </summary>
        private int Parse(string value)
        {
            double nReturnValue;
            double.TryParse(value, out nReturnValue);
            return (int) System.Math.Round(nReturnValue);
        }
        
        public int IntegerValue => Parse(Value);
    }
}
