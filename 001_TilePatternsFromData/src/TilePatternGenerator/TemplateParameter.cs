/*
 * Pairs a parameter name with an expression string, which is evaluated against a UserParameterSet
 * at each call, so the result follows that set's current values.
 */
namespace TilePatternsFromData
{
    public class TemplateParameter
    {
        public TemplateParameter(string name, string szExpression)
        {
            Name = name;
            Expression = szExpression;
        }

        public string Name { get; set; }

        public string Expression { get; set; }

        public object EvaluateExpression(UserParameterSet userParameterSet)
        {
            return userParameterSet.EvaluateExpression(Expression);
        }

        public int EvaluateIntExpression(UserParameterSet userParameterSet)
        {
            // This cast unboxes the result, so it throws InvalidCastException unless the evaluator
            // returns a boxed int.
            return (int)userParameterSet.EvaluateExpression(Expression);
        }
    }
}
