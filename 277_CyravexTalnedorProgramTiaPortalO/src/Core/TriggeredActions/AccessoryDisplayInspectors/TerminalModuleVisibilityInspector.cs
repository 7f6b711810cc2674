// Missing from the first commit: shows the terminal module option while an electronic module of the family has no terminal module.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryDisplayInspectors;

internal class TerminalModuleVisibilityInspector : VisibilityInspector
{
    public TerminalModuleVisibilityInspector(ServiceWrapper serviceWrapper)
        : base(serviceWrapper)
    {
    }

    protected override IEnumerable<Article> FilterArticles(IEnumerable<Article> articles)
    {
        return ServiceWrapper.FilterElectronicalModules(articles);
    }

    public override bool ShouldBeDisplayed(string deviceTypeId)
    {
        return GetArticlesOfInterest(deviceTypeId).Any(module => LacksOfferedAccessory(module, ServiceWrapper.FilterTerminalModules));
    }
}
