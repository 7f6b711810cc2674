/*
 * Decides whether a connection module option is shown. The articles of interest are narrowed to
 * electronic modules, and the option is read from the model as an optional bool under the given
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryDisplayInspectors;

internal class ConnectionModuleVisibilityInspector : VisibilityInspector
{
    public ConnectionModuleVisibilityInspector(ServiceWrapper serviceWrapper)
        : base(serviceWrapper)
    {
    }

    protected override IEnumerable<Article> FilterArticles(IEnumerable<Article> articles)
    {
        return ServiceWrapper.FilterElectronicalModules(articles);
    }

    public override UserSelectionConfiguratorBusinessObject GetOption(IGraph model, string optionName)
    {
        return StructureHelper.GetOptionalBool(model, optionName);
    }

    public override bool ShouldBeDisplayed(string deviceTypeId)
    {
        // Visible as soon as one electronic module article exists for the device type, otherwise
        // hidden.
        return GetArticlesOfInterest(deviceTypeId).Any();
    }
}
