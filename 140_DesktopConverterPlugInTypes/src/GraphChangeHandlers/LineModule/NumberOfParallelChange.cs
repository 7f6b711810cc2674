/*
 * Reacts to portfolio changes relevant to DC links and to a change of a DC link's type of
 * construction, and sends both into FixNumberOfParallelConnections. That method walks the line
 * modules of a DC link and, for each whose construction type differs from the given one, builds a
 * repair controller with a parallel count of 1. If the controller offers an update, it shows a
 * modal update-article pop-up and writes the resulting articles back in a transaction. For
 * portfolio changes, processing stops once a pop-up has been shown for a DC link.
 */
using System;
using System.Linq;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Desktop.Common.UI.Frontend.ViewModels;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainServices.LineModuleUpdateArticles;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.PlugIn.Types.GraphChangeHandlers.LineModule;

public sealed class NumberOfParallelChange : IGraphChangeHandler<DcLinkRelevantPortfolioChange>, IGraphChangeHandler<DcLinkTypeOfConstructionChanged>
{
    private readonly IProject _projectAdapter;
    private readonly IRepairLineModuleConfigControllerFactory _repairLineModuleConfigControllerFactory;
    private readonly ISizerPluginPopUpService _pluginPopupService;

    public NumberOfParallelChange(
        IProject project,
        IRepairLineModuleConfigControllerFactory repairLineModuleConfigControllerFactory,
        ISizerPluginPopUpService pluginPopupService)
    {
        _projectAdapter = project;
        _repairLineModuleConfigControllerFactory = repairLineModuleConfigControllerFactory;
        _pluginPopupService = pluginPopupService;
    }

    /// <summary>
    /// Checks the DC link of each changed group, except where the entry's line module choice is
    /// Single, and stops after the first DC link where a pop-up was shown.
    /// </summary>
    public void Handle(DcLinkRelevantPortfolioChange graphChange)
    {
        ArgumentNullException.ThrowIfNull(graphChange);
        ArgumentNullException.ThrowIfNull(graphChange.Data);

        var aborted = false;

        foreach (var portfolioEntry in graphChange.Data)
        {
            // The flag is set by the previous iteration, so the entry after a shown pop-up ends
            // the loop and later entries are not checked.
            if (aborted) return;

            var myGroup = graphChange.Graph.GetExtensibleGroup(portfolioEntry.Key);

            if (myGroup == null) continue;
            // The DC link ID is the source of this group's DC link axis connection whose target is
            // the group; with no such connection it stays null and the entry is skipped.
            var converterId =
                myGroup.GetLogicalConnections()
                    .FirstOrDefault(x => x.ConnectionTypeId == LogicalConnectionGuids.DcLinkAxisConnection && x?.Target?.Id == portfolioEntry.Key)
                    ?.Source?.Id;

            if (string.IsNullOrEmpty(converterId) || portfolioEntry.Value.LineModule == Shared.Common.DomainModel.Commons.Enums.LineModule.Single) continue;

            var dcLink = graphChange.Graph.GetExtensibleGroup(converterId);

            if (dcLink == null) continue;

            aborted = FixNumberOfParallelConnections(graphChange.Graph, dcLink);
        }
    }

    public void Handle(DcLinkTypeOfConstructionChanged graphChange)
    {
        ArgumentNullException.ThrowIfNull(graphChange);
        ArgumentNullException.ThrowIfNull(graphChange.DcLink);
        // Passing the new construction type skips line modules already built that way; whether a
        // pop-up was shown is not used here.
        FixNumberOfParallelConnections(graphChange.Graph, graphChange.DcLink, graphChange.NewTypeOfConstruction);
    }

    /// <summary>
    /// Returns true if at least one update pop-up was shown. With the default Unknown, every
    /// line module whose adapter is found is checked; otherwise modules already of the given
    /// construction type are skipped.
    /// </summary>
    private bool FixNumberOfParallelConnections(IGraph graph, IExtensibleGroup dcLink, TypeOfConstruction typeOfConstruction = TypeOfConstruction.Unknown)
    {
        var aborted = false;

        ArgumentNullException.ThrowIfNull(dcLink);

        // Both the config input and the transaction get this count, which is 1 for every line
        // module.
        var parallelLineModules = 1;

        // ToArray fixes the list of line module devices before the loop body runs, which may write
        // to the graph.
        foreach (var d in dcLink.GetDevices().Where(d => (d.DeviceType.DeviceTypeId) == Guids4Plugin.LineModuleDeviceTypeId.ToString()).ToArray())
        {
            var idfLineModuleAdapter = _projectAdapter
                .GetDCLinkById(dcLink.Id)
                .GetLineModuleById(d.Id) as ILineModule; // the DC link hands out its writable line module

            if(idfLineModuleAdapter != null && idfLineModuleAdapter.GetTypeOfConstruction() != typeOfConstruction)
            {
                var configInput4NumberOfParallel = new Shared.Converter.DomainServices.LineModuleUpdateArticles.ConfigInputBuilder.ConfigInput4NumberOfParallel(parallelLineModules);
                var controller = _repairLineModuleConfigControllerFactory.Create(idfLineModuleAdapter, configInput4NumberOfParallel);
                // Without an update controller nothing is shown or written for this module, and it
                // does not count as a shown pop-up.
                var modalUpdateArticleController = controller.CreateUpdateArticleController();
                if (modalUpdateArticleController != null)
                {
                    var updateResult = NewUpdateArticlePopUpViewModel.UpdateArticleModal(modalUpdateArticleController, _pluginPopupService, true, true);
                    controller.SetUpdatedArticlesOnParallelChangeInTransaction(graph, updateResult?.UpdatedArticles, parallelLineModules);
                    // Set whenever the pop-up was shown, whatever its result.
                    aborted = true;
                }
            }
        }

        return aborted;
    }
}
