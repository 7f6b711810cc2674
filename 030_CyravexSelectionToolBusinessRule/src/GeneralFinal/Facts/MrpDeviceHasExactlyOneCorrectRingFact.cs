/*
 * Immutable fact that carries a device together with the articles given as lying directly in its
 * ring. Both values are fixed at construction.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal.Facts;

public class MrpDeviceHasExactlyOneCorrectRingFact(Device mrpDevice, IReadOnlyList<Article> articlesDirectlyInRing) : IFact
{
    public Device MrpDevice { get; } = mrpDevice;

    public IReadOnlyList<Article> ArticlesDirectlyInRing { get; } = articlesDirectlyInRing;
}
