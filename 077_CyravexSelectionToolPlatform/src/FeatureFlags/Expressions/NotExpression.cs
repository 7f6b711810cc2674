using System.Runtime.Serialization;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Expressions
{
    /// <summary>
    ///     Represents a Not-Expression of one <see cref="IEvaluateable" />-Expression.
    /// </summary>
    [DataContract(Name = "NOT")]
    public class NotExpression : IEvaluateable
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="NotExpression"/> class.
        /// </summary>
        /// <param name="expressionToNegate">The expression to negate.</param>
        public NotExpression(IEvaluateable expressionToNegate)
        {
            // Null is accepted here; Evaluate then returns false.
            Expression = expressionToNegate;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="NotExpression"/> class.
        /// </summary>
        public NotExpression()
        {
        }

        /// <summary>
        ///     Gets or sets the expression to negate.
        /// </summary>
        [DataMember]
        public IEvaluateable Expression { get; set; }

        /// <inheritdoc cref="IEvaluateable.Evaluate" />
        public bool Evaluate(IServiceLocator serviceLocator)
        {
            // A missing operand yields false, not true, so an empty NOT never activates a mode.
            if (Expression == null)
            {
                return false;
            }

            return !Expression.Evaluate(serviceLocator);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // Example: a wrapped "(IsEdition)" renders as "!( (IsEdition) )"; a null operand
            // renders as "!(  )".
            return $"!( {Expression} )";
        }
    }
}
