/*
 * Fills the AllSoftware list with every software article the meta infos report, one article per
 * row; its only trigger is Connection. It does nothing while the connection is WithDevice. With
 * Individually it runs while SetAvailableSoftware returns early, so in that mode AllSoftware is
 * filled and Software is left alone.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Helper;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ValueObjects;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Core.TriggeredAction;

internal class SetAllSoftware : SimaticNetSoftwareConfiguratorTriggeredAction
{
    /// <summary>
    /// Passed to UpdateCount so that rows added to the list get their options from the factory.
    /// </summary>
    private readonly IModelInitializer _factory;

    public SetAllSoftware(SimaticNetSoftwareConfiguratorMetaInfos metaInfos, IModelInitializer factory)
        : base(metaInfos)
    {
        _factory = factory;
    }

    public override IEnumerable<string> Triggers
    {
        get { yield return "Connection"; }
    }

    public override void Execute(Graph.IGraph model,
        IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        // Leaves AllSoftware untouched, not emptied, while the connection is WithDevice.
        if (SimaticNetSoftwareConfiguratorStructureHelper.GetConnectionOption(model)
                                                         .ValueIsEqualTo(
                                                             "SimaticNetSoftwareConfigurator.Connection.WithDevice"))
        {
            return;
        }

        var allSoftwareListOption = SimaticNetSoftwareConfiguratorStructureHelper
                                    .GetAllSoftwareListOption(model);
        var availableSoftware =
            SimaticNetSoftwareConfiguratorHelper.GetAvailableSoftware(SimaticNetSoftwareConfiguratorMetaInfos)
                                                .ToList();
        UpdateSoftwareList(model, allSoftwareListOption, availableSoftware);
    }

    private void UpdateSoftwareList(Graph.IGraph model,
        UserSelectionConfiguratorList softwareListOption, IReadOnlyList<string> availableSoftware)
    {
        // Rows are matched to articles by position: after UpdateCount, row i gets
        // availableSoftware[i] as its only available and selected value. For three articles the
        // list is resized to three rows, and the loop relies on the row count then equalling the
        // article count.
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
