// Missing from the first commit: shows the memory card option while a CPU of the family that offers memory cards has none.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryDisplayInspectors;

internal class MemoryCardVisibilityInspector : VisibilityInspector
{
    public MemoryCardVisibilityInspector(ServiceWrapper serviceWrapper)
        : base(serviceWrapper)
    {
    }

    protected override IEnumerable<Article> FilterArticles(IEnumerable<Article> articles)
    {
        return ServiceWrapper.FilterCpus(articles);
    }

    public override bool ShouldBeDisplayed(string deviceTypeId)
    {
        return GetArticlesOfInterest(deviceTypeId).Any(cpu => LacksOfferedAccessory(cpu, ServiceWrapper.FilterMemoryCards));
    }
}
