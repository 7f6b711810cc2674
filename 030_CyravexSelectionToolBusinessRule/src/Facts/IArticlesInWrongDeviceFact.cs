/*
 * A rule fact that carries only the Device it concerns.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Facts;

public interface IArticlesInWrongDeviceFact : IFact
{
    Device Device { get; }
}
