/*
 * Decides whether the ET200SP base-unit option is shown. The option is the model's base-unit
 * composition, whatever option name is passed. It is shown when the local solution graph holds any
 * device of the given device type.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryDisplayInspectors;

internal class BaseUnitVisibilityInspector : VisibilityInspector
{
    public BaseUnitVisibilityInspector(ServiceWrapper serviceWrapper)
        : base(serviceWrapper)
    {
    }

    protected override IEnumerable<Article> FilterArticles(IEnumerable<Article> articles)
    {
        // No narrowing here, so any article list passed in comes back unchanged.
        return articles;
    }

    public override UserSelectionConfiguratorBusinessObject GetOption(IGraph model, string optionName)
    {
        return StructureHelper.GetBaseUnitComposition(model);
    }

    public override bool ShouldBeDisplayed(string deviceTypeId)
    {
        return ServiceWrapper.LocalSolutionGraph.GetIdentifiables<Device>()
            .Any(p => p.DeviceTypeId == deviceTypeId);
    }
}
