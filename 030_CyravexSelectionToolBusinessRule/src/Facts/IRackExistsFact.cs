using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Facts;

/// <summary>
/// Fact that the device has a rack (mounting cabinet); rules test for its presence through the fact locator.
/// </summary>
public interface IRackExistsFact : IFact
{
}
