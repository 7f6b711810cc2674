using System.Text.Json.Serialization;
using Cyravex.SelectionTool.Platform.FeatureFlags.Expressions;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    /// <summary>
    ///     An abstract class for conditions.
    /// </summary>
    public abstract class ConditionBase : IEvaluateable
    {
        /// <inheritdoc cref="IEvaluateable.Evaluate" />
        public abstract bool Evaluate(IServiceLocator serviceLocator);
    }
}
