/*
 * Mirrors the communication processors of the chosen existing IPC into the ExistingProcessors
 * list. For each of them it fills a nested ProcessorSoftware list with the software fitting that
 * one CP. It is tied to the root and the ExistingIpc option. It stops without touching the list
 * when the connection is Individually, no IPC is chosen, the chosen id names no device, or the
 * device is not of an IPC type. Otherwise it resizes the list to the CP count and fills the rows
 * by position.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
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

internal class SetCommunicationProcessors : SimaticNetSoftwareConfiguratorTriggeredAction
{
    private readonly IModelInitializer _factory;

    public SetCommunicationProcessors(SimaticNetSoftwareConfiguratorMetaInfos metaInfos, IModelInitializer factory)
        : base(metaInfos)
    {
        _factory = factory;
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "SimaticNetSoftwareConfigurator";
            yield return "ExistingIpc";
        }
    }

    public override void Execute(Graph.IGraph model,
        IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var existingCpModelOption = SimaticNetSoftwareConfiguratorStructureHelper
                                    .GetExistingProcessorsListOption(model);
        // Both options are fetched before the early returns below; each return keeps whatever rows
        // the list held before.
        var existingCpIpcOption = SimaticNetSoftwareConfiguratorStructureHelper.GetExistingCpIpcOption(model);
        if (SimaticNetSoftwareConfiguratorStructureHelper.GetConnectionOption(model)
                                                         .ValueIsEqualTo("SimaticNetSoftwareConfigurator.Connection.Individually"))
        {
            return;
        }

        if (!existingCpIpcOption.HasValue)
        {
            return;
        }

        // The ExistingIpc value is used as the id of a device in the solution graph.
        var device = SimaticNetSoftwareConfiguratorMetaInfos.SolutionGraph
                                                            .GetIdentifiable<Device>(
                                                                existingCpIpcOption.Value);
        if (device == null)
        {
            return;
        }

        if (!SimaticNetSoftwareConfiguratorMetaInfos.ProductService.IsIpcDeviceType(
                device.DeviceTypeId))
        {
            return;
        }

        var communicationProcessors =
            SimaticNetSoftwareConfiguratorHelper.GetCommunicationProcessors(device, SimaticNetSoftwareConfiguratorMetaInfos).ToList();
        UserSelectionConfiguratorListHelper.UpdateCount(
            model, existingCpModelOption, communicationProcessors.Count, _factory);
        UpdateArticleRows(model, existingCpModelOption, communicationProcessors);
    }

    private void UpdateArticleRows(Graph.IGraph model,
        UserSelectionConfiguratorList communicationProcessorsList, IReadOnlyList<string> communicationProcessors)
    {
        // Row i gets CP i as its only article, then its own ProcessorSoftware list is resized to
        // the software available for that single CP. For example, two CPs with three and one
        // matching articles give two rows whose nested lists have three and one rows.
        var cpOptionElements = UserSelectionConfiguratorListHelper
                               .GetOrderedChildren(model, communicationProcessorsList).ToList();
        for (var i = 0; i < cpOptionElements.Count; i++)
        {
            var cpArticleRow = SimaticNetSoftwareConfiguratorStructureHelper.GetExistingProcessorMlfbOption(model,
                cpOptionElements[i]);
            SetAvailableValuesAndSelectValue(cpArticleRow, new List<string>{communicationProcessors[i]});

            var cpSoftwareModelOption =
                SimaticNetSoftwareConfiguratorStructureHelper.GetProcessorSoftwareListOption(model,
                    cpOptionElements[i]);
            // The helper is called with a one-element array, so software is looked up per CP,
            // unlike SetAvailableSoftware, which passes all CPs at once.
            var cpSoftwareAvailable =
                SimaticNetSoftwareHelper.GetAvailableSoftwareForCp(SimaticNetSoftwareConfiguratorMetaInfos.SolutionGraph, SimaticNetSoftwareConfiguratorMetaInfos.ProductService,
                    new[]{communicationProcessors[i]}).ToList();
            UserSelectionConfiguratorListHelper.UpdateCount(
                model, cpSoftwareModelOption, cpSoftwareAvailable.Count, _factory);
            var cpSoftwareElements = UserSelectionConfiguratorListHelper
                                     .GetOrderedChildren(model, cpSoftwareModelOption)
                                     .ToList();
            // The inner loop counts articles, not rows, relying on UpdateCount having made both
            // equal.
            for (var j = 0; j < cpSoftwareAvailable.Count; j++)
            {
                var cpSoftwareArticleRow = SimaticNetSoftwareConfiguratorStructureHelper.GetSoftwareMlfbOption(model,
                    cpSoftwareElements[j]);
                SetAvailableValuesAndSelectValue(cpSoftwareArticleRow, new List<string>{cpSoftwareAvailable[j]});
            }
        }
    }
}
