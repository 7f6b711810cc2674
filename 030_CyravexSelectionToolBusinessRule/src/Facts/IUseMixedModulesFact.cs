using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Facts;

/// <summary>
/// Fact that at least two different modules are used; rules test for its presence through the fact locator.
/// </summary>
public interface IUseMixedModulesFact : IFact
{
}
