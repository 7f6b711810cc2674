// Missing from the first commit: shows the power supply option while a device of the family has no power supply (AccessoryCreator adds at most one).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryDisplayInspectors;

internal class PowerSupplyVisibilityInspector : VisibilityInspector
{
    public PowerSupplyVisibilityInspector(ServiceWrapper serviceWrapper)
        : base(serviceWrapper)
    {
    }

    protected override IEnumerable<Article> FilterArticles(IEnumerable<Article> articles)
    {
        return ServiceWrapper.FilterPowerSupply(articles);
    }

    public override bool ShouldBeDisplayed(string deviceTypeId)
    {
        return ServiceWrapper.LocalSolutionGraph.GetIdentifiables<Device>()
            .Where(device => device.DeviceTypeId == deviceTypeId)
            .Any(device => !FilterArticles(device.GetArticlesAllWithOrderOnly<Article>(ServiceWrapper.LocalSolutionGraph)).Any());
    }
}
