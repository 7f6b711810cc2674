/*
 * Builds the view model behind a rack graphic. From the rack and the current image type, it draws
 * the rack as one picture, as a rail of per-slot article areas, or as a switch-style picture with
 * template sub-slots. The constructor and RefreshPresenter both run DefineRackImagePresenter,
 * which branches into DefineMdcContent or DefineNetworkViewContent. In network views, interfaces
 * or ports are then attached either to the rack itself or to the article areas of its slots.
 * RackType, set during that build, later decides whether ResizeNetworkComponents widens the
 * graphic to fit its ports. ImageId encodes the rack and its plugged modules and is passed with
 * each image export.
 */
using Cyravex.Windows.Controls.Image;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Cyravex.Base;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Services.Graphics;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Logging;
using JetBrains.Annotations;
using ArticleExtensions = Cyravex.Business.SelectionTool.Model.Extensions.ArticleExtensions;
using CoreImageTypes = Cyravex.Business.SelectionTool.Model.ImageTypes;
using NetworkTypes = Cyravex.Business.SelectionTool.Model.Network.NetworkTypes;
using FallbackImageTypes = Cyravex.Base.Services.Graphics.FallbackImageTypes;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas
{
    public class RackViewModel : GraphicBaseViewModel
    {
        /// <summary>
        /// The rack being shown. It is set in the constructor and cleared to null by Dispose, after
        /// which GetIdentifierId yields null.
        /// </summary>
        private Rack _rack;
        /// <summary>
        /// Set to Rail for racks in the "Rack" article group and to Switch for "Switch" or
        /// "ExtenderModule". No other path in this class assigns it.
        /// </summary>
        private RackTypes _rackType;
        /// <summary>
        /// Read from the rack's "SlotDistance" property in the MDC rail path and fixed to 1 in the
        /// network rail path. It is not assigned anywhere else here.
        /// </summary>
        private double _slotDistance;

        /// <summary>
        /// The rack must be stored before DefineRackImagePresenter runs, because the build reads
        /// its Mlfb and slots. The image type it switches on is read through the base class.
        /// </summary>
        public RackViewModel(Rack rack, GraphicMetaInfos graphicMetaInfos, bool isWebGraphic = false) : base(
            graphicMetaInfos, isWebGraphic)
        {
            _rack = rack;

            DefineRackImagePresenter(_rack);
        }

        public bool DisplaySlotNames => GraphicMetaInfo.DisplaySlotNumbers;

        public override string ImageId
        {
            get
            {
                // Appends, for each visible slot in position order, the position, "_" and the
                // plugged module's Mlfb, where a missing module adds nothing. Example: base id
                // "B", rack "R", slot 1 holding "M1" and an empty slot 2 give "BR1_M12_".
                var imageId = GetBaseImageId() + _rack.Mlfb;
                _rack.GetAllSlots(SolutionGraph).OrderBy(slot => slot.SlotPositionInRack).Where(slot => slot.Visible)
                    .ToList()
                    .ForEach(slot =>
                    {
                        imageId += slot.SlotPositionInRack + "_" + slot.PluggedModule(SolutionGraph)?.Mlfb;
                    });
                return imageId;
            }
        }

        public RackTypes RackType
        {
            get => _rackType;

            set
            {
                _rackType = value;
                // The name is passed as a string, so it must match the property name for bindings
                // to update.
                RaisePropertyChanged("RackType");
            }
        }

        public double SlotDistance
        {
            get => _slotDistance;

            set
            {
                _slotDistance = value;
                RaisePropertyChanged("SlotDistance");
            }
        }

        /// <summary>
        /// Gives each slot's ArticleViewModel the network interfaces of the requested types found
        /// for that slot in the solution graph.
        /// </summary>
        private void AddNetworkInterfaces(IEnumerable<Slot> slots, IEnumerable<string> networkTypes)
        {
            // Copied into a list once, so the caller's sequence is enumerated a single time rather
            // than once per slot.
            List<string> types = [.. networkTypes];

            foreach (var slot in slots)
            {
                var networkInterfaces = NetworkHelper.GetNetworkInterfaces(GraphicMetaInfo.SolutionGraph, slot, types);

                // A slot with no ArticleViewModel among the sub-areas, such as an empty slot left
                // out when WithEmptySlot is false, is skipped.
                SubImageAreas.OfType<ArticleViewModel>().FirstOrDefault(area => area.Slot == slot)?.AddNetworkInterfaces(networkInterfaces);
            }
        }

        /// <summary>
        /// Fills NetworkComponents for the rack as a whole. The web view gets its 24 V DC
        /// interfaces, the server views get logical and physical interfaces, and the switching view
        /// gets ports.
        /// </summary>
        private void CalculateRackNetworkComponentsArea()
        {
            switch (ImageType)
            {
                case CoreImageTypes.WebNetworkView:
                    {
                        var networkInterfaces = NetworkHelper.GetNetworkInterfaces(GraphicMetaInfo.SolutionGraph, _rack,
                            Business.SelectionTool.Model.Network.NetworkTypes.Dc24VoltTypes, false);

                        NetworkComponents = new ObservableCollection<NetworkInterfaceViewModel>(networkInterfaces.Select(networkInterface => new NetworkInterfaceViewModel(networkInterface, GraphicMetaInfo, false)));
                        break;
                    }
                case CoreImageTypes.InternalServerNetworkView:
                case CoreImageTypes.ExternalServerNetworkView:
                    {
                        var networkInterfaces = NetworkHelper.GetNetworkInterfaces(GraphicMetaInfo.SolutionGraph, _rack, Business.SelectionTool.Model.Network.NetworkTypes.LogicalPhysicalTypes, false);

                        NetworkComponents = new ObservableCollection<NetworkInterfaceViewModel>(networkInterfaces.Select(networkInterface => new NetworkInterfaceViewModel(networkInterface, GraphicMetaInfo, false)));
                        break;
                    }
                case CoreImageTypes.WebSwitchingNetworkView:
                    {
                        // Ports are kept only when their interface's type is one of the logical or
                        // physical types.
                        var ports = _rack.GetPorts(GraphicMetaInfo.SolutionGraph).Where(port => Business.SelectionTool.Model.Network.NetworkTypes.LogicalPhysicalTypes.Contains(port.NetworkInterface.NetworkType)).ToList();
                        NetworkComponents = new ObservableCollection<PortViewModel>(ports.Select(port => new PortViewModel(port, GraphicMetaInfo, false)));
                        break;
                    }
                // Terminal views, and any image type not listed, leave NetworkComponents as it
                // was.
                case CoreImageTypes.GeneralTerminalNetworkView:
                case CoreImageTypes.RedundancyTerminalNetworkView:
                case CoreImageTypes.StandardTerminalNetworkView:
                    break;
            }
        }

        /// <summary>
        /// Attaches network data to the slot areas instead of the rack. In the switching view, it
        /// also drops slot areas whose article has no matching port.
        /// </summary>
        private void CalculateSlotsNetworkComponentsArea(IEnumerable<Slot> slots)
        {
            switch (ImageType)
            {
                case CoreImageTypes.WebNetworkView:
                case CoreImageTypes.InternalServerNetworkView:
                case CoreImageTypes.ExternalServerNetworkView:
                    {
                        AddNetworkInterfaces(slots, GetNetworkTypesForImageType(ImageType));
                        break;
                    }
                case CoreImageTypes.WebSwitchingNetworkView:
                    {
                        // Collects the slot areas whose plugged article has no port of the wanted
                        // types. These are the areas passed to Remove below.
                        List<ArticleViewModel> networkCompatibleAreas = [];

                        foreach (var slot in slots)
                        {
                            var ports = slot.PluggedArticle(GraphicMetaInfo.SolutionGraph)
                                .GetPorts(GraphicMetaInfo.SolutionGraph)
                                .Where(port => GetNetworkTypesForImageType(ImageType).Contains(port.NetworkInterface.NetworkType))
                                .ToList();

                            // Slots without a matching ArticleViewModel are skipped, so they add
                            // neither ports nor removals.
                            if (SubImageAreas.OfType<ArticleViewModel>().FirstOrDefault(area => area.Slot == slot) is not
                            { } articleCoreArea)
                                continue;

                            if (!ports.Any())
                            {
                                networkCompatibleAreas.Add(articleCoreArea);
                                continue;
                            }

                            articleCoreArea.AddPorts(ports);
                        }

                        // A copy is edited and then assigned as a new collection, so SubImageAreas
                        // is replaced rather than changed while the loop above was searching it.
                        var toRemove = SubImageAreas.ToList();
                        toRemove.Remove(networkCompatibleAreas);
                        SubImageAreas = new ObservableCollection<IGraphicPresenterArea>(toRemove);
                        break;
                    }
                case CoreImageTypes.GeneralTerminalNetworkView:
                case CoreImageTypes.RedundancyTerminalNetworkView:
                case CoreImageTypes.StandardTerminalNetworkView:
                    break;
            }
        }

        /// <summary>
        /// Draws the rack as one picture, passing the preferred image type (if any) ahead of
        /// MdcImage. Only when this yields a graphic template id does it add sub-areas, which
        /// GraphicVisualizationHelper builds from the given slots.
        /// </summary>
        private void DefineComplexRack(Rack rack, List<Slot> slots, CoreImageTypes? preferredImageType = null)
        {
            if (null == rack)
            {
                return;
            }

            List<CoreImageTypes> imageTypes = [];
            if (preferredImageType.HasValue)
            {
                imageTypes.Add(preferredImageType.Value);
            }

            imageTypes.Add(CoreImageTypes.MdcImage);

            DefineNormalImagePresenter(rack.Mlfb, FallbackImageTypes.ArticleGroup, imageTypes.ToArray());

            // An empty template id ends the build with the single picture and no sub-areas.
            if (string.IsNullOrEmpty(GraphicTemplateId))
            {
                return;
            }

            SubImageAreas = new ObservableCollection<IGraphicPresenterArea>(GraphicVisualizationHelper.GetSubSlots(slots, this, IsWebGraphic));
        }

        /// <summary>
        /// MDC views: rail racks become one ArticleViewModel per visible slot, switches and
        /// extender modules become a complex picture, and any other rack gets a plain picture.
        /// </summary>
        private void DefineMdcContent(Rack rack, CoreImageTypes? preferredImageType = null)
        {
            if (null == rack)
            {
                return;
            }

            // Slots keep the order GetSlots returns them in, whereas the network path sorts them
            // by position.
            var slots = rack.GetSlots(SolutionGraph).Where(slot => slot.Visible).ToList();
            var relevantArticleGroups = ProductService.GetArticleGroupNames(rack.Mlfb).ToList();

            if (relevantArticleGroups.Contains("Rack"))
            {
                RackType = RackTypes.Rail;

                if (GraphicMetaInfo.WithEmptySlot)
                {
                    SubImageAreas = new ObservableCollection<IGraphicPresenterArea>(slots.Select(slot => new ArticleViewModel(slot, GraphicMetaInfo, this, false)));
                }
                else
                {
                    SubImageAreas = new ObservableCollection<IGraphicPresenterArea>(slots.Where(slot => slot.HasModule(SolutionGraph))
                        .Select(slot => new ArticleViewModel(slot, GraphicMetaInfo, this, false)));
                }

                // The value is converted with the invariant culture, so text such as "2.5" parses
                // the same under any culture. When the property is absent, SlotDistance keeps its
                // previous value.
                if (rack.GetProperty("SlotDistance") is not null)
                {
                    SlotDistance = Convert.ToDouble(rack.GetProperty("SlotDistance"), CultureInfo.InvariantCulture);
                }

                // Rail racks stop here, so they get per-slot areas and no rack picture from
                // DefineNormalImagePresenter.
                return;
            }

            if (relevantArticleGroups.Contains("Switch") || relevantArticleGroups.Contains("ExtenderModule"))
            {
                RackType = RackTypes.Switch;

                DefineComplexRack(rack, slots, preferredImageType);
            }
            else
            {
                DefineNormalImagePresenter(rack.Mlfb, FallbackImageTypes.None);
            }
        }

        /// <summary>
        /// Network views: builds the rail, switch or plain-rack layout, then attaches network
        /// components at slot level for rails and at rack level otherwise.
        /// </summary>
        private void DefineNetworkViewContent(Rack rack)
        {
            if (null == rack)
            {
                return;
            }

            var slots = rack.GetSlots(SolutionGraph).Where(slot => slot.Visible).OrderBy(slot => slot.SlotPositionInRack).ToList();
            var articleGroupNames = ProductService.GetArticleGroupNames(rack.Mlfb).ToList();

            if (articleGroupNames.Contains("Rack"))
            {
                // A rail with no visible slots, or a graphic with no network-compatible articles,
                // collapses to zero width and height and gets no sub-areas.
                if (!slots.Any())
                {
                    GraphicWidth = 0;
                    GraphicHeight = 0;
                    return;
                }

                var incomingSlots = GraphicMetaInfo.NetworkCompatibleArticles.Select(article => article.GetSlotIncoming(GraphicMetaInfo.SolutionGraph)).ToList();
                if (!incomingSlots.Any())
                {
                    GraphicWidth = 0;
                    GraphicHeight = 0;
                    return;
                }
                // Keeps only slots that are the incoming slot of a network-compatible article.
                // Example: visible slots 1 to 4 with compatible articles in slots 2 and 4 leave
                // two slots.
                slots = slots.Where(incomingSlots.Contains).ToList();

                RackType = RackTypes.Rail;

                if (GraphicMetaInfo.WithEmptySlot)
                {
                    SubImageAreas = new ObservableCollection<IGraphicPresenterArea>(slots.Select(slot => new ArticleViewModel(slot, GraphicMetaInfo, this, IsWebGraphic)));
                }
                else
                {
                    SubImageAreas = new ObservableCollection<IGraphicPresenterArea>(slots.Where(slot => slot.HasModule(SolutionGraph))
                        .Select(slot => new ArticleViewModel(slot, GraphicMetaInfo, this, IsWebGraphic)));
                }

                // Unlike the MDC path, the network rail uses a fixed slot distance of 1 instead of
                // the rack property.
                SlotDistance = 1;

                // Must run after SubImageAreas is filled, because it hands interfaces or ports to
                // those article areas and may replace the collection.
                CalculateSlotsNetworkComponentsArea(slots);
            }
            else if (articleGroupNames.Contains("Switch") || articleGroupNames.Contains("ExtenderModule"))
            {
                RackType = RackTypes.Switch;

                DefineComplexRack(rack, slots);

                // For a switch, the components are collected for the rack rather than per slot.
                CalculateRackNetworkComponentsArea();
            }
            else
            {
                // Plain racks pass MdcImage and then Standard, in that order, with no fallback
                // image.
                DefineNormalImagePresenter(rack.Mlfb, FallbackImageTypes.None, [CoreImageTypes.MdcImage, CoreImageTypes.Standard]);

                CalculateRackNetworkComponentsArea();
            }
        }

        /// <summary>
        /// Picks the build for the current image type. Standard draws a plain picture, MDC variants
        /// go to DefineMdcContent, the four network views go to DefineNetworkViewContent, and
        /// anything else draws the rack with that image type and an article-group fallback.
        /// </summary>
        private void DefineRackImagePresenter(Rack rack)
        {
            switch (ImageType)
            {
                case CoreImageTypes.Standard:
                    DefineNormalImagePresenter(rack.Mlfb, FallbackImageTypes.None);
                    break;
                case CoreImageTypes.MdcImage:
                case CoreImageTypes.MdcWithFrontPanel:
                    DefineMdcContent(rack);
                    break;
                case CoreImageTypes.MdcWithFrontPanelWithoutSlot:
                    DefineMdcContent(rack, CoreImageTypes.MdcWithFrontPanelWithoutSlot);
                    break;
                case CoreImageTypes.WebNetworkView:
                case CoreImageTypes.WebSwitchingNetworkView:
                case CoreImageTypes.InternalServerNetworkView:
                case CoreImageTypes.ExternalServerNetworkView:
                    DefineNetworkViewContent(rack);
                    break;
                default:
                    // For an unlisted image type, a rack with an empty Mlfb gets no image
                    // presenter.
                    if (!string.IsNullOrEmpty(rack.Mlfb))
                    {
                        DefineNormalImagePresenter(rack.Mlfb, FallbackImageTypes.ArticleGroup, new[] { ImageType });
                    }

                    break;
            }
        }

        /// <summary>
        /// Clears the rack after the base cleanup, so the view model no longer holds it.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            _rack = null;
        }

        /// <summary>
        /// Renders a RackGraphicView of this view model with lazy rendering under the current
        /// ImageId.
        /// </summary>
        [ContractAnnotation("=> canbenull")]
        public override object ExportImage(ImageEncoders imageEncoder = ImageEncoders.Jpeg, ImageExportFormats outputFormat = ImageExportFormats.Bitmap, double resolution = 96)
        {
            try
            {
                GraphicExportOptions options = new();
                options.Encoder = imageEncoder;
                options.Format = outputFormat;
                options.Resolution = resolution;
                options.RenderMode = RenderModes.Lazy;

                return GraphicExportHelper.GetExportImage<Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views.RackGraphicView>(this, ImageId, options);
            }
            catch (Exception ex)
            {
                // Any exception is wrapped, logged and swallowed, so callers get null instead of
                // an exception, as the ContractAnnotation declares.
                GLog.Error(this, new GraphicPresenterException("Graphic export failed. For more information see at inner exception.", ex));
            }

            return null;
        }

        /// <summary>
        /// Starts the same export as ExportImage, but hands the result to the callback instead of
        /// returning it.
        /// </summary>
        public override void ExportImageAsync(Action<object> exportCompletedCallBack, ImageEncoders imageEncoder = ImageEncoders.Jpeg, ImageExportFormats outputFormat = ImageExportFormats.Bitmap, double resolution = 96)
        {
            try
            {
                GraphicExportOptions options = new();
                options.Encoder = imageEncoder;
                options.Format = outputFormat;
                options.Resolution = resolution;
                options.RenderMode = RenderModes.Lazy;

                GraphicExportHelper.GetExportImageAsync<Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views.RackGraphicView>(this, ImageId, exportCompletedCallBack, options);
            }
            catch (Exception ex)
            {
                // If starting the export throws, the failure is only logged, and the callback is
                // not invoked from here.
                GLog.Error(this, new GraphicPresenterException("Graphic export failed. For more information see at inner exception.", ex));
            }
        }

        /// <summary>
        /// Returns the rack itself, which is null after Dispose.
        /// </summary>
        public override IIdentifiable<string> GetIdentifiable()
        {
            return _rack;
        }

        public override string GetIdentifierId()
        {
            return  _rack?.Mlfb;
        }

        /// <summary>
        /// Lists the rack's network items that ResizeNetworkComponents counts.
        /// </summary>
        private IEnumerable<GraphElement> GetNetworkItems(CoreImageTypes imageType)
        {
            // The branch is chosen by the argument, while the network types come from the
            // ImageType property. The switching view flattens each interface into its ports, and
            // other views count the interfaces themselves.
            if (imageType == CoreImageTypes.WebSwitchingNetworkView)
            {
                return NetworkHelper
                    .GetNetworkInterfaces(SolutionGraph, _rack, GetNetworkTypesForImageType(ImageType), true)
                    .SelectMany(ni => NetworkHelper.GetPorts(SolutionGraph, ni));
            }

            return NetworkHelper.GetNetworkInterfaces(SolutionGraph, _rack, GetNetworkTypesForImageType(ImageType), false);
        }

        public override void RefreshPresenter()
        {
            // Resets first, so the rebuild does not keep state from the previous build that the
            // new branch does not assign.
            ResetPresenter();

            DefineRackImagePresenter(_rack);
        }

        /// <summary>
        /// Widens a switch graphic so its network items fit. Its sub-areas are scaled by the same
        /// ratio.
        /// </summary>
        internal override void ResizeNetworkComponents(double resizeCoefficient)
        {
            base.ResizeNetworkComponents(resizeCoefficient);

            if (null == _rack)
            {
                return;
            }

            // Only switch racks are widened. Rails and plain racks get just the base resizing.
            if (RackType != RackTypes.Switch)
            {
                return;
            }

            var networkItems = GetNetworkItems(GraphicMetaInfo.ImageType).ToList();
            if (!networkItems.Any())
            {
                return;
            }

            // One port area holds three items when any item is a big port, otherwise four.
            // Example: 10 items with no big port give ceil(10 / 4) = 3 areas.
            double maxSize = networkItems.Any(IsBigPort) ? 3 : 4;
            // With 3 areas and a resize coefficient of 1, the needed width is 16 * 3 * 1 * 1.35 =
            // 64.8. A current GraphicWidth of 80 is kept, because the image only grows when more
            // width is needed.
            var relevantPortAreaCount = Math.Ceiling(networkItems.Count / maxSize);

            // portCoefficient muss auf Grund der Geometrischen Ausrichtung des Moduls mit Faktor 1.35 skaliert werden
            var width = Math.Max(GraphicWidth ?? 0, 16 * relevantPortAreaCount * resizeCoefficient * 1.35);
            // Every sub-area is scaled by the same factor as the rack, so the modules keep their
            // share of the widened image. Example: width 120 over a GraphicWidth of 80 gives 1.5.
            // A null or zero GraphicWidth leaves the sub-areas unscaled.
            var widthCoefficient = GraphicWidth > 0 ? width / GraphicWidth.Value : 1;

            foreach (var area in SubImageAreas.OfType<GraphicBaseViewModel>())
            {
                area.GraphicWidth = area.GraphicWidth * widthCoefficient;
            }

            GraphicWidth = width;
        }
    }
}
