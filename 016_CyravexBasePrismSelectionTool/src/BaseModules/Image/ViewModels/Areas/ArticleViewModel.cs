using Cyravex.Windows.Controls.Image;
using Cyravex.Windows;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.ImageGenerator;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.Services.Graphics;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Windows.SelectionTool.Controls.Xaml;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas
{
    /// <summary>
    ///   <para>Graphic representation of an article.</para>
    /// </summary>
    public class ArticleViewModel : GraphicBaseViewModel
    {
        /// <summary>
        ///   <para>The slot reference when the view model is dealing with an article without a plugged module.</para>
        /// </summary>
        private readonly Slot _slot;

        /// <summary>
        ///   <para>The customize properties.</para>
        /// </summary>
        private ObservableCollection<XamlRendererCustomizeProperty> _customizeProperties;

        /// <summary>
        ///   <para>The graphic meta informations.</para>
        /// </summary>
        private readonly GraphicMetaInfos _graphicMetaInfos;

        /// <summary>
        ///   <para>Parent graphic area.</para>
        /// </summary>
        private GraphicBaseViewModel _parentArea;

        /// <summary>
        ///   <para>The scale factor.</para>
        /// </summary>
        private double _scaleFactor;

        /// <summary>
        ///   <para>The slot orientation.</para>
        /// </summary>
        private SlotOrientations _slotOrientation;

        /// <summary>
        ///   <para>The xaml content.</para>
        /// </summary>
        private XElement _xamlContent;

        /// <summary>
        ///   <para>Initializes a new instance of the <see cref="ArticleViewModel"/> class.</para>
        /// </summary>
        public ArticleViewModel(Slot slot, GraphicMetaInfos graphicMetaInfos, GraphicBaseViewModel parentArea, bool isWebGraphic = false) : base(graphicMetaInfos, isWebGraphic)
        {
            _slot = slot;
            _parentArea = parentArea;

            // The slot constructor needs the solution graph at once, because every slot lookup in
            // DefineSlotImagePresenter reads it.
            if (SolutionGraph == null)
            {
                throw new GraphicPresenterException("Solution graph is not set. Check the declaration of 'GraphicMetaInfos'.");
            }

            // This runs before the presenter is defined, because the potential path overwrites
            // ScaleFactor with a computed value that must not be reset to 1 afterwards.
            ScaleFactor = 1;
            DefineSlotImagePresenter(_slot);
        }

        /// <summary>
        ///   <para>Initializes a new instance of the <see cref="ArticleViewModel"/> class.</para>
        /// </summary>
        public ArticleViewModel(Article article, GraphicMetaInfos graphicMetaInfos, GraphicBaseViewModel parentArea, bool isWebGraphic = false) : base(graphicMetaInfos, isWebGraphic)
        {
            Article = article;
            _parentArea = parentArea;
            ScaleFactor = 1;
            DefineArticleImagePresenter(Article);
        }

        /// <summary>
        ///   <para>Initializes a new instance of the <see cref="ArticleViewModel"/> class.</para>
        /// </summary>
        public ArticleViewModel(Article article, GraphicMetaInfos graphicMetaInfos, GraphicBaseViewModel parentArea, ImageTypes imageType, bool isWebGraphic = false)
            : base(graphicMetaInfos, isWebGraphic)
        {
            Article = article;
            _graphicMetaInfos = graphicMetaInfos;
            _parentArea = parentArea;
            ImageType = imageType;
            ScaleFactor = 1;
            DefineArticleImagePresenter(Article);
        }

        /// <summary>
        ///   <para>Gets the position of the area.</para>
        /// </summary>
        public override Tuple<double, double> AreaPosition
        {
            get
            {
                var articleModel = _parentArea as ArticleViewModel;

                if (articleModel == null)
                {
                    return base.AreaPosition;
                }

                if (articleModel.SlotOrientation == SlotOrientation)
                {
                    return base.AreaPosition;
                }

                // A child whose slot orientation differs from its parent article is drawn rotated,
                // so X and Y of the position are swapped. The area keeps its original values when
                // there is no parent article or the orientations match.
                return new Tuple<double, double>(base.AreaPosition.Item2, base.AreaPosition.Item1);
            }
        }

        /// <summary>
        ///   <para>Gets the size of the area.</para>
        /// </summary>
        public override Tuple<double, double> AreaSize
        {
            get
            {
                var articleModel = _parentArea as ArticleViewModel;

                if (articleModel == null)
                {
                    return base.AreaSize;
                }

                if (articleModel.SlotOrientation == SlotOrientation)
                {
                    return base.AreaSize;
                }

                // Width and height are swapped under the same rule as AreaPosition, so a rotated
                // child takes the transposed size.
                return new Tuple<double, double>(base.AreaSize.Item2, base.AreaSize.Item1);
            }
        }

        /// <summary>
        ///   <para>Gets or sets the article.</para>
        /// </summary>
        public Article Article { get; private set; }

        /// <summary>
        ///   <para>Gets the xaml customize properties.</para>
        /// </summary>
        public ObservableCollection<XamlRendererCustomizeProperty> CustomizeProperties => _customizeProperties ?? (_customizeProperties = new ObservableCollection<XamlRendererCustomizeProperty>());

        /// <summary>
        ///   <para>Gets the image id.</para>
        /// </summary>
        public override string ImageId
        {
            get
            {
                var baseId = GetBaseImageId();

                if (_slot != null)
                {
                    if (_slot.HasModule(GraphicMetaInfo.SolutionGraph))
                    {
                        if (_slot.PluggedModule(SolutionGraph) == null)
                        {
                            // A slot with a module type but nothing plugged is keyed by its parent
                            // article and orientation. Empty slots of the same parent and
                            // orientation therefore share one image id.
                            return baseId + "Slot_Empty_" + _slot.ParentArticle(GraphicMetaInfo.SolutionGraph).Mlfb + SlotOrientation;
                        }

                        // The id joins article number and slot position for every article in the
                        // slot, separated by "_", so different contents or positions give
                        // different ids.
                        return baseId + "Slot_" + _slot.GetArticlesAll(GraphicMetaInfo.SolutionGraph).Select(GetArticleSlotIdentifier).Aggregate((mlfb, mlfb2) => mlfb + "_" + mlfb2) + SlotOrientation;
                    }

                    var parentRack = _slot.GetRack(GraphicMetaInfo.SolutionGraph);

                    if (parentRack == null)
                    {
                        // A slot outside any rack has no image id.
                        return null;
                    }

                    return baseId + "Slot_Empty_" + ((Article)parentRack).Mlfb + SlotOrientation;
                }

                return baseId + "Article_" + Article.Mlfb + SlotOrientation;
            }
        }

        /// <summary>
        ///   <para>Gets or sets the scale factor.</para>
        /// </summary>
        public double ScaleFactor
        {
            get => _scaleFactor;
            set
            {
                // The equality check keeps repeated assignments of the same factor from raising
                // change notifications.
                if (_scaleFactor.Equals(value))
                {
                    return;
                }

                _scaleFactor = value;
                OnPropertyChanged(nameof(ScaleFactor));
            }
        }

        /// <summary>
        ///   <para>Gets the slot reference this module is plugged in.</para>
        /// </summary>
        public Slot Slot => _slot;


        /// <summary>
        ///   <para>Gets the slot name.</para>
        /// </summary>
        public string SlotName => Slot?.Name;

        public SlotOrientations SlotOrientation
        {
            get => _slotOrientation;
            set
            {
                _slotOrientation = value;
                OnPropertyChanged(nameof(SlotOrientation));
            }
        }

        /// <summary>
        ///   <para>Gets or sets the xaml content.</para>
        /// </summary>
        public XElement XamlContent
        {
            get => _xamlContent;
            set
            {
                _xamlContent = value;
                OnPropertyChanged(nameof(XamlContent));
            }
        }

        /// <summary>
        ///   <para>Adds the network interfaces to the view model.</para>
        /// </summary>
        /// <param name="networkInterfaces">The network interfaces that should be added.</param>
        public void AddNetworkInterfaces(IEnumerable<NetworkInterface> networkInterfaces)
        {
            var networkInterfaceViewModels =
                networkInterfaces.Select(networkInterface => new NetworkInterfaceViewModel(networkInterface, GraphicMetaInfo));

            NetworkComponents = new ObservableCollection<NetworkInterfaceViewModel>(networkInterfaceViewModels);
        }

        /// <summary>
        ///   <para>Adds the ports to the view model.</para>
        /// </summary>
        /// <param name="ports">The ports that should be added.</param>
        public void AddPorts(IEnumerable<Port> ports)
        {
            NetworkComponents = new ObservableCollection<PortViewModel>(ports.Select(port => new PortViewModel(port, GraphicMetaInfo)));
        }

        /// <summary>
        ///   <para>Converts a tuple to a XAML renderer customize property.</para>
        /// </summary>
        /// <param name="customizedProperties">The collection of tuples, that should be converted.</param>
        /// <returns>Returns the converted tuples.</returns>
        private IEnumerable<XamlRendererCustomizeProperty> ConvertTupleToXamlRendererCustomizeProperty(IEnumerable<Tuple<string, string, string>> customizedProperties)
        {
            var returnedConverterProperties = new List<XamlRendererCustomizeProperty>();

            if (customizedProperties == null)
            {
                return returnedConverterProperties;
            }

            returnedConverterProperties.AddRange(customizedProperties.Select(customizedProperty =>
                new XamlRendererCustomizeProperty(customizedProperty.Item1, customizedProperty.Item2, customizedProperty.Item3)));

            return returnedConverterProperties;
        }

        /// <summary>
        ///   <para>Defines the action fields of the graphic.</para>
        /// </summary>
        /// <returns>Returns the generated list of action fields.</returns>
        private IEnumerable<IGraphicPresenterArea> DefineActionFields()
        {
            return ActionFieldAreaFactory.Produce(GraphicService, GraphicTemplateId, GraphicMetaInfo, this, Article);
        }

        /// <summary>
        ///   <para>Defines the image presenter.</para>
        /// </summary>
        /// <param name="article">The article, for which the image presenter should be generated.</param>
        /// <exception cref="GraphicPresenterException">Invalid image path.</exception>
        private void DefineArticleImagePresenter(Article article)
        {
            if (string.IsNullOrEmpty(article?.Mlfb))
            {
                DefineEmptyImagePresenter();
                return;
            }

            Article = article;
            var device = article.GetDevice(SolutionGraph);

            // This one article number is drawn from the device's own bitmap. If that bitmap is
            // missing or has a zero width or height, the normal image path below is used instead.
            if (article.Mlfb == "TST_0000028")
            {
                var bitmapImage = OtherDeviceGraphicHelper.GetGraphic(device);

                if (bitmapImage != null && bitmapImage.Width > 0 && bitmapImage.Height > 0)
                {
                    GraphicSource = bitmapImage;
                    GraphicWidth = bitmapImage.Width;
                    GraphicHeight = bitmapImage.Height;
                    return;
                }
            }

            switch (ImageType)
            {
                case ImageTypes.NeutralDefault:
                    DefineNormalImagePresenter(DetermineIdentifier(article), FallbackImageTypes.None, ImageTypes.NeutralDefault);
                    break;
                case ImageTypes.Potential:
                    DefinePotentialImagePresenter(Slot, device, FallbackImageTypes.None, ImageType);
                    break;
                default:
                {
                    // Neutral is preferred and NeutralDefault comes next. Past that, the neutral
                    // default fallback applies.
                    DefineNormalImagePresenter(article.Mlfb, FallbackImageTypes.NeutralDefault, ImageTypes.Neutral, ImageTypes.NeutralDefault);
                    // The default size must be in place before the sub areas are laid out, so the
                    // area never collapses to zero size.
                    FixEmptyGraphicDimensions();

                    var allMlfbAsComposite = GetAllMlfbAsComposite(article);
                    // A null composite leaves the article without sub areas or action fields.
                    if (allMlfbAsComposite == null)
                    {
                        return;
                    }

                    // Sub identifiers that CalculateRemovableSubIds reports are left out, and each
                    // remaining one becomes a nested article view with this instance as its
                    // parent.
                    var removableSubIds = CalculateRemovableSubIds(allMlfbAsComposite);
                    var graphicSubAreas = allMlfbAsComposite.SubIds
                                                        .Except(removableSubIds)
                                                        .Select(subIds => new ArticleViewModel(subIds.Article, GraphicMetaInfo, this, IsWebGraphic)).ToList();

                    // Areas are computed before SubImageAreas is published, so bound views never
                    // see unsized children.
                    CalculateGraphicAreas(allMlfbAsComposite, graphicSubAreas);

                    SubImageAreas = new ObservableCollection<IGraphicPresenterArea>(graphicSubAreas);

                    ActionFields = DefineActionFields();
                    break;
                }
            }
        }

        /// <summary>
        ///   <para>Determines the identifier.</para>
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns>Returning identifier as string.</returns>
        private string DetermineIdentifier(Article article)
        {
            var isModuleOfTypeIpc = ProductService.GetArticleGroupNames(article.Mlfb).Contains("Ipc");
            var mlfdExists = ProductService.CheckMlfbExists(article.Mlfb, EditionsFilterMode.None);

            // IPC articles and article numbers that are unknown in all editions use the fallback
            // identifier from the meta infos.
            if (!isModuleOfTypeIpc && mlfdExists)
            {
                return article.Mlfb;
            }

            return _graphicMetaInfos.FallbackIdentifier;
        }

        /// <summary>
        ///   <para>Checks if the values of graphic width and height are null and forces them to the standard graphic dimensions. This prevents the graphic area from
        ///   having no size and collapsing after the resize.</para>
        /// </summary>
        private void FixEmptyGraphicDimensions()
        {
            // When no size is known, the defaults are 60 wide and 100 high. Sizes that are already
            // set are kept.
            GraphicWidth = GraphicWidth ?? 60;
            GraphicHeight = GraphicHeight ?? 100;
        }

        /// <summary>
        ///   <para>Defines an empty slot image.</para>
        /// </summary>
        private void DefineEmptySlotImage()
        {
            var rack = _slot.ParentArticle(SolutionGraph);

            if (rack == null)
            {
                DefineEmptyImagePresenter();
                return;
            }

            // Web is always a candidate. Colored is tried first only when the meta infos ask for
            // colored images.
            var preferredImageTypes = new List<ImageTypes>() { Business.SelectionTool.Model.ImageTypes.Web };

            if (ImageTypes.Colored == GraphicMetaInfo.ImageType)
            {
                preferredImageTypes.Insert(0, ImageTypes.Colored);
            }

            DefineNormalImagePresenter(rack.Mlfb, FallbackImageTypes.None, preferredImageTypes.ToArray());
        }

        /// <summary>
        ///   <para>Defines the potential distribution image presenter.</para>
        /// </summary>
        /// <param name="slot">The slot for which the potential distribution information is defined.</param>
        /// <param name="device">The solution for which the potential distribution information is defined.</param>
        /// <param name="preferredImageTypes">The preferred image types (priority order).</param>
        /// <param name="fallbackImageType">The fallback image type.</param>
        public void DefinePotentialImagePresenter(Slot slot, Device device, FallbackImageTypes fallbackImageType, params ImageTypes[] preferredImageTypes)
        {
            var localeAppService = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
            var potentialComponents = ServiceLocator.Current.GetInstance<IArticleImageService>().GetPotentialDistributionOnSlot(slot, device, SolutionGraph, ProductService);
            var customizeProperties = ConvertTupleToXamlRendererCustomizeProperty(potentialComponents).ToList();
            var module = SolutionGraph.GetModule(slot);
            var overprint = ProductService.GetArticlePropertyValue(module.Mlfb, "Overprint").AsString(null, false);

            // An empty or missing overprint property is replaced by the article text in the
            // current culture.
            if (string.IsNullOrEmpty(overprint))
            {
                overprint = ProductService.GetArticleText(module.Mlfb, localeAppService.CurrentCulture);
            }

            customizeProperties.Add(new XamlRendererCustomizeProperty("Content", "Label_TypeName", overprint));
            customizeProperties.Add(new XamlRendererCustomizeProperty("Content", "Label_SubTypeName", module.Mlfb));

            // The content is null when the XAML cannot be loaded, because GetXamlImageContent logs
            // a warning instead of throwing.
            XamlContent = GetXamlImageContent(customizeProperties, SolutionGraph.GetParent<Rack>(slot));
            CustomizeProperties.AddRange(customizeProperties);

            // The scale is derived from the collection after the new properties have been added to
            // it.
            ScaleFactor = ImageGeneratorHelper.GetPotentialDistributionXamlScaleFactor(CustomizeProperties);
        }

        /// <summary>
        ///   <para>Defines the slot image presenter.</para>
        /// </summary>
        /// <param name="slot">The slot, for which the image presenter should be generated.</param>
        /// <exception cref="GraphicPresenterException">Invalid image path.</exception>
        private void DefineSlotImagePresenter(Slot slot)
        {
            if (slot == null)
            {
                return;
            }

            var plugModule = slot.PluggedArticle(SolutionGraph);

            // For an empty slot the empty image is defined first, then resized, then given action
            // fields. Nested slots are not processed for it.
            if (plugModule == null)
            {
                DefineEmptySlotImage();
                GraphicVisualizationHelper.CustomizeEmptySlotSize(this);
                ActionFields = DefineActionFields();
                return;
            }

            DefineArticleImagePresenter(plugModule);

            var subSlots = plugModule.GetSlotsOutgoing(SolutionGraph).ToList();

            // Modules without outgoing slots get no nested slot areas.
            if (!subSlots.Any())
            {
                return;
            }

            DefineSubslotsGraphics(subSlots);
        }

        /// <summary>
        ///   <para>Defines the subslots graphic.</para>
        /// </summary>
        /// <param name="subSlots">The sub slots.</param>
        private void DefineSubslotsGraphics(IEnumerable<Slot> subSlots)
        {
            // Only list instances are forwarded. DefineSlotImagePresenter always passes a List.
            if (!(subSlots is IList<Slot> castedSubslot))
            {
                return;
            }

            SubImageAreas = new ObservableCollection<IGraphicPresenterArea>(GraphicVisualizationHelper.GetSubSlots(castedSubslot, this, IsWebGraphic));
        }

        /// <summary>
        ///   <para>Releases all resources used by the current instance of the <see cref="ArticleViewModel"/> class.</para>
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            // Only the article and parent references are released. The readonly slot stays set.
            Article = null;
            _parentArea = null;
        }

        /// <summary>
        ///   <para>Export the graphic with the specified image encoder and file format.</para>
        /// </summary>
        /// <param name="imageEncoder">The image encoder.</param>
        /// <param name="outputFormat">Graphic file format.</param>
        /// <param name="resolution">Graphic resolution.</param>
        /// <returns>Returns the image file.</returns>
        public override object ExportImage(ImageEncoders imageEncoder = ImageEncoders.TstPng, ImageExportFormats outputFormat = ImageExportFormats.Grf, double resolution = 96)
        {
            try
            {
                var settings = new GraphicExportOptions
                {
                    Encoder = imageEncoder,
                    Format = outputFormat,
                    Resolution = resolution,
                    RenderMode = RenderModes.Lazy
                };

                // Lazy rendering is used. Any failure is logged and gives null instead of
                // throwing.
                return GraphicExportHelper.GetExportImage<ArticleGraphicView>(this, ImageId, settings);
            }
            catch (Exception exception)
            {
                GLog.Error(this, new GraphicPresenterException("Graphic export failed. For more information see at inner exception.", exception));

                return null;
            }
        }

        /// <summary>
        ///   <para>Export the graphic asynchronously with the specified image encoder and file format.</para>
        /// </summary>
        /// <param name="exportCompletedCallBack">The callback method.</param>
        /// <param name="imageEncoder">The image encoder.</param>
        /// <param name="outputFormat">Graphic file format.</param>
        /// <param name="resolution">Graphic resolution.</param>
        public override void ExportImageAsync(Action<object> exportCompletedCallBack, ImageEncoders imageEncoder = ImageEncoders.TstPng, ImageExportFormats outputFormat = ImageExportFormats.Grf, double resolution = 96)
        {
            try
            {
                var settings = new GraphicExportOptions
                {
                    Encoder = imageEncoder,
                    Format = outputFormat,
                    Resolution = resolution,
                    RenderMode = RenderModes.Lazy
                };

                GraphicExportHelper.GetExportImageAsync<ArticleGraphicView>(this, ImageId, exportCompletedCallBack, settings);
            }
            catch (Exception exception)
            {
                GLog.Error(this, new GraphicPresenterException("Graphic export failed. For more information see at inner exception.", exception));
            }
        }

        /// <summary>
        ///   <para>Gets the composite of articles.</para>
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns>Returning the composite of articles.</returns>
        private IdentifierComposite GetAllMlfbAsComposite(Article article)
        {
            var returnComposite = new IdentifierComposite(article);

            // Articles outside the solution get a leaf composite without sub identifiers, which
            // ends the recursion.
            if (!SolutionGraph.ExistsIdentifiable(article)) // IF ARTICLE IS NOT INSIDE THE SOLUTION
            {
                return returnComposite;
            }

            var subArticles = article.GetSubArticlesDirect<Article>(SolutionGraph).ToList();
            // Direct sub articles come first, followed by the additional ones the helper reports.
            subArticles.AddRange(GraphicVisualizationHelper.GetAdditionalSubArticles(SolutionGraph, article, ProductService));

            if (!subArticles.Any())
            {
                return returnComposite;
            }

            // Each sub article is expanded recursively into its own composite.
            returnComposite.SubIds = subArticles.Select(GetAllMlfbAsComposite).ToList();
            return returnComposite;
        }

        /// <summary>
        ///   <para>Gets the empty slot image.</para>
        /// </summary>
        /// <param name="rack">The rack.</param>
        /// <returns>Returning the empty slot image.</returns>
        private string GetEmptySlotImage(IArticle rack)
        {
            var articleImagePropertyStrings = ProductService.GetArticleImageProperties(rack.Mlfb);

            // A rack without a BaseXaml property throws. Inside GetXamlImageContent this becomes a
            // logged warning and null content.
            if (articleImagePropertyStrings.GetKeyValue("BaseXaml") == null)
            {
                throw new GraphicPresenterException("This filename does not exist.");
            }

            return articleImagePropertyStrings.GetKeyValue("BaseXaml");
        }

        /// <summary>
        ///   <para>Gets the identifiable.</para>
        /// </summary>
        /// <returns>Returns the matching identifiable.</returns>
        public override IIdentifiable<string> GetIdentifiable()
        {
            // The article wins over the slot, so a slot view with a plugged module reports the
            // module's article.
            return Article ?? (IIdentifiable<string>)_slot;
        }

        /// <summary>
        ///   <para>Gets the identifier id.</para>
        /// </summary>
        /// <returns>Returning the identifier id as string.</returns>
        public override string GetIdentifierId()
        {
            return Article != null ? Article.Mlfb : _slot?.Id;
        }

        /// <summary>
        ///   <para>Gets the network items (both network interfaces and network ports).</para>
        /// </summary>
        /// <param name="imageType">The image type.</param>
        /// <returns>Network items matching the given <see cref="ImageTypes"/>.</returns>
        private IEnumerable<GraphElement> GetNetworkItems(ImageTypes imageType)
        {
            // The network image type lists the ports of every interface. Every other type lists
            // the interfaces themselves.
            if (imageType == ImageTypes.Network)
            {
                var networkInterfaces = NetworkHelper.GetNetworkInterfaces(SolutionGraph, Article, GetNetworkTypesForImageType(ImageType), false);
                var ports = networkInterfaces.SelectMany(ni => NetworkHelper.GetPorts(SolutionGraph, ni)).ToList();
                return ports;
            }
            else
            {
                var networkInterfaces = NetworkHelper.GetNetworkInterfaces(SolutionGraph, Article, GetNetworkTypesForImageType(ImageType), false);
                return networkInterfaces.ToList();
            }
        }

        /// <summary>
        ///   <para>Gets the XAML image content.</para>
        /// </summary>
        /// <param name="xamlCustomizeProperties">The XAML customize properties.</param>
        /// <param name="rack">The rack.</param>
        /// <returns>Returning the XAML image content.</returns>
        private XElement GetXamlImageContent(IEnumerable<XamlRendererCustomizeProperty> xamlCustomizeProperties, Rack rack)
        {
            try
            {
                var imageResourceService = ServiceLocator.Current.GetInstance<IImageResourceService>();
                var potentialSlotsProperty = xamlCustomizeProperties.FirstOrDefault(property => property.PropertyName == "PotentialDistributionXaml");
                return XElement.Load(potentialSlotsProperty == null
                    ? imageResourceService.GetPotentialDistributionImage(GetEmptySlotImage(rack))
                    : imageResourceService.GetPotentialDistributionImage(potentialSlotsProperty.PropertyValue));
            }
            catch (Exception exception)
            {
                GLog.Warning(this, new Exception("Colud not load potential distribution xaml.", exception));
                return null;
            }
        }

        /// <summary>
        ///   <para>Refreshes this view model.</para>
        /// </summary>
        public override void RefreshPresenter()
        {
            // The presenter is reset before it is defined again, so the new presenter starts from
            // a cleared state.
            ResetPresenter();

            if (_slot != null)
            {
                DefineSlotImagePresenter(_slot);
            }
            else
            {
                DefineArticleImagePresenter(Article);
            }
        }

        /// <summary>
        ///   <para>Resizes the network components.</para>
        /// </summary>
        /// <param name="resizeCoefficient">The resize coefficient.</param>
        internal override void ResizeNetworkComponents(double resizeCoefficient)
        {
            base.ResizeNetworkComponents(resizeCoefficient);

            // Base resizing still runs for empty slots, but only article views add port-based
            // widening.
            if (Article == null)
            {
                return;
            }

            var networkItems = GetNetworkItems(GraphicMetaInfo.ImageType).ToList();

            if (!networkItems.Any())
            {
                return;
            }

            // determine how many network ports fit in one column (big ports: 3, otherwise: 4)
            double portsPerColumn = networkItems.Where(IsBigPort).Any() ? 3 : 4;

            var numberOfColumns = Math.Ceiling(networkItems.Count / portsPerColumn);
            var graphicWidth = GraphicWidth ?? 0;

            // a single network port has a width of 16 and will be placed in a row of six ports for example: 6*16 = 96
            // we take 35% more than the exact width, so there will be a minimum space between the ports
            var modifiedGraphicWidth = Math.Max(graphicWidth, 16 * numberOfColumns * resizeCoefficient * 1.35);

            // Sub areas are scaled by the same ratio, here 64.8 / 60 = 1.08, so they keep their
            // share of the widened parent.
            var resizeCoefficientOfWidth = modifiedGraphicWidth / graphicWidth;

            // resize all Subarea-Elements
            foreach (var graphicSubArea in SubImageAreas.OfType<GraphicBaseViewModel>())
            {
                graphicSubArea.GraphicWidth *= resizeCoefficientOfWidth;
            }

            // This is set after the loop, because the ratio above is computed from the old width.
            GraphicWidth = modifiedGraphicWidth;
        }

        /// <summary>
        ///   <para>Resizes the sub image areas.</para>
        /// </summary>
        public override void ResizeSubImageAreas()
        {
            var areaProperties = GraphicService.GetGraphicAreaProperties(GraphicTemplateId).ToList();

            foreach (var item in SubImageAreas.OfType<ArticleViewModel>())
            {
                // need the slot number for which the area property will be found
                var slot = item.Slot;
                var device = SolutionGraph.GetDevice(slot);

                // This return ends the whole loop, so remaining sub areas are not resized.
                if (device == null)
                {
                    return;
                }

                var slotId = ProductService.GetSlotType(device.DeviceTypeId, slot)?.SlotId;

                // An area matches when its AvailableOnSlot value equals the slot id of the sub
                // area's slot type.
                var suitableArea = areaProperties.FirstOrDefault(item => item.PropertyEnum == AreaPropertyKeys.AvailableOnSlot && Convert.ToInt32(item.Value) == slotId);

                // no control needs a property always (!!!), must return in that case otherwise a NullPointerException appears
                if (suitableArea == null)
                {
                    return;
                }

                var allPropertyEnumsPerArea = areaProperties.Where(item => item.AreaName == suitableArea.AreaName).ToList();

                if (!allPropertyEnumsPerArea.Any())
                {
                    continue;
                }

                // Children with the parent's orientation get standard properties. All other
                // children get rotated ones.
                if (SlotOrientation == item.SlotOrientation)
                {
                    GraphicVisualizationHelper.SetStandardArticleImageProperties(allPropertyEnumsPerArea, this, item);
                }
                else
                {
                    GraphicVisualizationHelper.SetRotateImageProperties(allPropertyEnumsPerArea, this, item);
                }

                // Nested sub areas are resized recursively after their own properties are set.
                item.ResizeSubImageAreas();
            }
        }

        /// <summary>
        ///   <para>Returns a string representation of the graphic elemnet.</para>
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns>Returning a string representation of the graphic element.</returns>
        private string GetArticleSlotIdentifier(Article article)
        {
            var mlfb = article.Mlfb;
            const string splitter = "_";
            // The position comes from the first incoming slot edge. With no slot the suffix after
            // "_" is empty.
            var slotPosition = ((IGraph)GraphicMetaInfo.SolutionGraph).GetIncomingEdges(article, AggregationType.SuperAggregation).OfType<Slot>().FirstOrDefault()?.SlotPositionInRack;

            return mlfb + splitter + slotPosition;
        }
    }
}
