// Missing from the first commit: what feature conditions, expressions and promo codes have in common (written from its implementers).
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Expressions;

/// <summary>
/// Something that evaluates to true or false against the services of the application.
/// </summary>
public interface IEvaluateable
{
    bool Evaluate(IServiceLocator serviceLocator);
}
