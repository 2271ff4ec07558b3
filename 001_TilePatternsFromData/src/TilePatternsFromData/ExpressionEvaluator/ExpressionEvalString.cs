/*
 * Resolves a text expression through the parameter set's string evaluation, once only if
 * requested, and falls back to the raw expression text when evaluation throws.
 */
namespace TilePatternsFromData.ExpressionEvaluator
{
    public class ExpressionEvalString : ExpressionEval
    {
        public ExpressionEvalString(string szExpression, bool bEvaluateOnce = false) : base(szExpression, bEvaluateOnce)
        {
		}

        public override void EvaluateExpression(UserParameterSet userParameterSet)
        {
            if (OnlyEvaluateOnce && Completed)
                return;
            
			try
			{
				Value = userParameterSet.EvaluateStringExpression(Expression);
			}
			catch
			{
				// A null parameter set also throws inside the try, so it too yields the raw text.
				Value = Expression;
			}
            Completed = true;
        }
    }
}
