namespace TilePatternsFromData.ExpressionEvaluator
{
	public abstract class ExpressionEval
	{
        // Some expressions have multiple inputs. An example of a single value is result = 2+2, but result = [RandomSourceImageX] + [RandomSourceImageY] would need more values.
		public abstract void EvaluateExpression(UserParameterSet userParameterSet);

        /// <summary>
        /// For composites that evaluate child expressions instead of their own. Expression stays
        /// null here.
        /// </summary>
        protected ExpressionEval(bool bEvaluateOnce)
        {
            OnlyEvaluateOnce    = bEvaluateOnce;
            Completed           = false;
		}
        
        protected ExpressionEval(string szExpression, bool bEvaluateOnce)
        {
            Expression          = szExpression;
            OnlyEvaluateOnce    = bEvaluateOnce;
            Completed           = false;
		}

        // Some expressions are one use only. An example of a one-use item is an image lookup. To avoid having to evaluate those every time we can cache them here.
		protected bool  OnlyEvaluateOnce { get; set; }
		/// <summary>
		/// Subclasses set this after evaluating. Only those that check OnlyEvaluateOnce skip work
		/// because of it.
		/// </summary>
		protected bool  Completed { get; set; }
		protected string Expression { get; set; }
        public string Value { get; set; }

		/// <summary>
		/// Only clears Completed. Value keeps its last result until the next evaluation replaces
		/// it.
		/// </summary>
		public virtual void EvaluateExpressionIsDirty(UserParameterSet userParameterSet)
		{
            Completed = false; // clear out the fact this item has been evaluated.
		}
	}
}
