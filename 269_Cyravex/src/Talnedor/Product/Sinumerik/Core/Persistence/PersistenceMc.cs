/*
 * Adds panel, axes and filter-software persistence for the Mc device type on top of
 * PersistenceBase. A panel is read from the first article in "Panels", or else from the articles
 * of an "OtherPanels" container. Axis counts come from integer device properties. Filter software
 * is rebuilt from the stored Ppu article, device properties and per-Mlfb counts of the "Software"
 * and "CncSoftware" articles. Several Save overloads first load the stored state and give both the
 * stored and the new model to their command. The combined axes-and-software save wraps two
 * commands in a single UpdateTwoModelsCommand.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class PersistenceMc : PersistenceBase, IPersistenceMc
    {
        public PersistenceMc
            (Device device, ISolutionGraph solutionGraph, ILocalizationService localizationService, IMotionControlAccessorProvider motionControlAccessProvider,
             ISolutionGraphAppComponent? solutionGraphAppComponent = null, IProductService? productService = null, IMessenger? messenger = null) : base(device, solutionGraph,
                                                                                                                                                         motionControlAccessProvider, localizationService, solutionGraphAppComponent, productService,
                                                                                                                                                         messenger)
        {
        }

        public PanelModel LoadPanelModel()
        {
            var                     panels      = GetArticlesInContainer("Panels").ToList();
            // This lookup uses GetChildren, whereas GetArticlesInContainer uses GetDirectChildren.
            // The first "OtherPanels" match is taken.
            var                     otherPanels = SolutionGraph.GetChildren<ArticleContainer>(Device).FirstOrDefault(c => c.ContainerType == "OtherPanels");
            List<Article>           selected    = otherPanels is not null ? SolutionGraph.GetDirectChildren<Article>(otherPanels).ToList() : Enumerable.Empty<Article>().ToList();
            var                     panel       = panels.FirstOrDefault();
            var                     model       = new PanelModel();

            // The empty model is returned only when there is no panel article and the OtherPanels
            // container is missing or has no articles.
            if (panel is null && !selected.Any())
            {
                return model;
            }

            // Only the first panel is used; any further articles in "Panels" are ignored.
            model.Mlfb = panel?.Mlfb;
            // ContainerId is set only when no panel exists. For example, if there is no panel and
            // OtherPanels holds two articles, then Mlfb is null, ContainerId is the container's
            // Id, and those two articles become the accessories.
            model.ContainerId = model.Mlfb is null ? otherPanels?.Id : null;

            // With a panel, its direct children are the accessories and any OtherPanels articles
            // are not read into the model.
            var accessories = panel is not null
                                  ? SolutionGraph.GetDirectChildren<Article>(panel)
                                  : selected;

            foreach (var accessory in accessories)
            {
                model.Accessories.Add(new PanelAccessoryModel { Mlfb = accessory.Mlfb, Count = accessory.ProposedOrderQuantity });
            }

            return model;
        }

        public AxesModelMc LoadAxesModel()
        {
            // Each count comes from the device property of the same name. Missing or non-integer
            // values become 0.
            return new AxesModelMc
                   {
                       CamTracks                = ParseIntProperty("CamTracks"),
                       ExternalEncoders         = ParseIntProperty("ExternalEncoders"),
                       MeasuringInputs          = ParseIntProperty("MeasuringInputs"),
                       NcFeedAxes               = ParseIntProperty("NcFeedAxes"),
                       NcPositionAxes           = ParseIntProperty("NcPositionAxes"),
                       NcSpindles               = ParseIntProperty("NcSpindles"),
                       NcAuxiliarySpindles      = ParseIntProperty("NcAuxiliarySpindles"),
                       OutputCams               = ParseIntProperty("OutputCams"),
                       PositionAxes             = ParseIntProperty("PositionAxes"),
                       RotationAxes             = ParseIntProperty("RotationAxes"),
                       SynchronizationAxes      = ParseIntProperty("SynchronizationAxes"),
                       ExternalPlcAuxiliaryAxes = ParseIntProperty("ExternalPlcAuxiliaryAxes"),
                       DriveControlledAxes      = ParseIntProperty("DriveControlledAxes"),
                   };
        }

        public void Save(AxesModelMc model)
        {
            var command = new UpdateMcAxesCommand(Device, model, SolutionGraph, SolutionGraphAppComponent, Messenger);
            command.Execute(null);
        }

        public void Save(PanelModel model)
        {
            var command = new UpdatePanelCommand(Device, model, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger);
            command.Execute(null);
        }

        public override void Save(MotionControllerModel model)
        {
            // The currently stored controller model is loaded first, so the command receives both
            // the new and the stored state.
            var loadedModel = LoadMotionControllerModel();
            var command     = new SetMcMotionControllerCommand(Device, model, loadedModel, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger);
            command.Execute(null);
        }

        public void Save(AxesModelMc axesModel, FilterSoftwareModelMc softwareModel)
        {
            // The stored software model is read before any command is built or executed.
            var storedFilterSoftware = LoadFilterSoftwareModel();
            var command              = new SetMcFilterPropertiesCommand(Device, softwareModel, storedFilterSoftware);
            var command2             = new UpdateMcAxesCommand(Device, axesModel, SolutionGraph, SolutionGraphAppComponent, Messenger);
            // Only the combined command is executed. It receives the axes command first and the
            // filter command second, and MarkAsNonDefault is not set here, unlike
            // Save(FilterSoftwareModelMc).
            var command3             = new UpdateTwoModelsCommand(Device, command2, command);
            command3.Execute(null);
        }

        public override FilterSoftwareModelMc LoadFilterSoftwareModel()
        {
            var ppu = GetStoredPpuMlfb();
            // The stored Ppu Mlfb, possibly null, is passed both to the constructor and to
            // SelectedPpu.
            var model = new FilterSoftwareModelMc(ppu)
                        {
                            SelectedPpu        = ppu,
                            DisclaimerAccepted = Device.GetKeyValueAsBool("SinumerikDisclaimerWarning"),
                        };

            // Any value other than the exact string "Export", missing included, maps to
            // Variant.Default.
            model.SelectedCncVariant = Device.GetProperty("CncSoftwareVersion") as string == "Export" ? Variant.Export : Variant.Default;

            // Articles are grouped by Mlfb and each group is counted. For example, articles A, A
            // and B give the pairs (A, 2) and (B, 1).
            var software = GetArticlesInContainer("Software").GroupBy(a => a.Mlfb);
            model.SelectedSoftwareWithCount.AddRange(software.Select(x => new KeyValuePair<string, int>(x.Key, x.Count())), true);

            var cncSoftware = GetArticlesInContainer("CncSoftware").GroupBy(a => a.Mlfb);
            model.SelectedCncSoftwareWithCount.AddRange(cncSoftware.Select(x => new KeyValuePair<string, int>(x.Key, x.Count())), true);

            return model;
        }

        public void Save(FilterSoftwareModelMc filterSoftwareModel)
        {
            var storedFilterSoftware = LoadFilterSoftwareModel();
            // The stored model loaded just before is passed alongside the new one, and
            // MarkAsNonDefault is set to true for this standalone save.
            var command              = new SetMcFilterPropertiesCommand(Device, filterSoftwareModel, storedFilterSoftware) { MarkAsNonDefault = true };
            command.Execute(null);
        }
    }
}
