/*
 * Fills the Software list with the software that fits the communication processors found in the
 * model, one article per row. It is tied to the ExistingIpc and Connection options. It does
 * nothing while the connection is Individually, the mode in which SetAllSoftware fills its own
 * list instead.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Helper;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ValueObjects;
using Cyravex.Business.SelectionTool.Specific.SimaticNetSoftware;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Core.TriggeredAction;

internal class SetAvailableSoftware : SimaticNetSoftwareConfiguratorTriggeredAction
{
    /// <summary>
    /// The factory, used by UpdateCount to initialize any rows the list gains.
    /// </summary>
    private readonly IModelInitializer _factory;

    public SetAvailableSoftware(SimaticNetSoftwareConfiguratorMetaInfos metaInfos, IModelInitializer factory)
        : base(metaInfos)
    {
        _factory = factory;
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ExistingIpc";
            yield return "Connection";
        }
    }

    public override void Execute(Graph.IGraph model,
        IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var connectionType = SimaticNetSoftwareConfiguratorStructureHelper.GetConnectionOption(model);
        // Unlike the other actions, this one checks for a missing Connection option; a null option
        // falls through and the list is filled.
        if (connectionType != null && connectionType.ValueIsEqualTo("SimaticNetSoftwareConfigurator.Connection.Individually"))
        {
            return;
        }

        var softwareListOption = SimaticNetSoftwareConfiguratorStructureHelper.GetSoftwareListOption(model);
        // CP ids are read from the model, then all software available for that whole set is
        // collected into one list.
        var cps = SimaticNetSoftwareConfiguratorHelper.GetCommunicationProcessorsIds(
            model, SimaticNetSoftwareConfiguratorMetaInfos);
        var availableSoftware = 
            SimaticNetSoftwareHelper.GetAvailableSoftwareForCp(SimaticNetSoftwareConfiguratorMetaInfos.SolutionGraph, SimaticNetSoftwareConfiguratorMetaInfos.ProductService, cps).ToList();
        UpdateSoftwareList(model, softwareListOption, availableSoftware);
    }

    private void UpdateSoftwareList(Graph.IGraph model,
        UserSelectionConfiguratorList softwareListOption, IReadOnlyList<string> availableSoftware)
    {
        // Same positional fill as SetAllSoftware: resize to the article count, then pin row i to
        // article i, so the row and article counts must match.
        UserSelectionConfiguratorListHelper.UpdateCount(
            model, softwareListOption, availableSoftware.Count, _factory);

        var softwareOptionElements = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, softwareListOption)
                                                                        .ToList();

        for (var i = 0; i < softwareOptionElements.Count; i++)
        {
            var softwareArticleRow = SimaticNetSoftwareConfiguratorStructureHelper.GetSoftwareMlfbOption(model,
                softwareOptionElements[i]);
            SetAvailableValuesAndSelectValue(softwareArticleRow, new List<string>{availableSoftware[i]});
        }
    }
}
