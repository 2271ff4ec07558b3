using System.IO;
using System.Windows;

namespace TilePatternsFromData.ExpressionEvaluator
{
	class ExpressionEvalPath : ExpressionEval
	{
        public ExpressionEvalPath(string szExpression, bool bEvaluateOnce = false) : base(szExpression, bEvaluateOnce)
		{
		}

		public override void EvaluateExpression(UserParameterSet userParameterSet)
		{
			if (OnlyEvaluateOnce && Completed)
				return;

			// Both TilePatternsFromProject and AsciiMapToBlueprint can specifically provide a full path to the source image in the xml to eliminate this check.
			if (File.Exists(Expression))
			{
				// Returns without setting Completed, so the file existence check repeats on every
				// call.
				Value = Expression;
				return;
            }
			else
			{
				try
				{
                    // This converts the File and Path placeholders into real values.
                    Value = userParameterSet.EvaluateStringExpression(Expression);
                }
                catch (System.Exception)
				{
					// On failure the raw expression is kept as Value, so later steps receive the
					// unresolved text.
					MessageBox.Show("Could not parse expression " + Expression);
					Value = Expression;
				}
            }
            Completed = true;
		}
	}
}
