/*
 * Provides one slot's potential distribution graphic as XAML for the image presenter. The
 * constructor asks the article image service for customized properties for the slot. With none, it
 * loads the rack's base XAML. Otherwise it converts them, adds a type-name label and a subtype
 * label taken from the module's article, and loads the XAML named by the
 * "PotentialDistributionXaml" property, or the base XAML when that property is absent. Most
 * presenter members are fixed values or throw NotSupportedException.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Windows;
namespace Cyravex.SelectionTool.Product.PotentialDistribution.ViewModel
{
    using Base.Prism.SelectionTool.BaseModules.Image;
    using Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
    using Base.Prism.SelectionTool.ImageGenerator;
    using Base.Windows.SelectionTool.Controls.Xaml;
    using Cyravex.Business.SelectionTool.Model;
    using Collections.Generic;
    using Cyravex.SelectionTool.Product.PotentialDistribution.Model;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Xml.Linq;
    using Cyravex.Logging;
    using Windows.Prism;

    public class SlotViewModel : ViewModelBase,
                                IGraphicPresenterArea,
                                IImageWithId
    {
        /// <summary>
        /// Fixed values: no action fields, zero position and size, and empty sub-areas.
        /// </summary>
        public IEnumerable<IGraphicPresenterArea> ActionFields { get; } = Enumerable.Empty<IGraphicPresenterArea>();
        public Tuple<double, double> AreaPosition { get; } = new Tuple<double, double>(0, 0);
        public Tuple<double, double> AreaSize { get; } = new Tuple<double, double>(0, 0);
        public RenderedGraphicProperties GraphicProperties { get; } = new RenderedGraphicProperties();
        public ObservableCollection<IGraphicPresenterArea> SubImageAreas { get; } = new ObservableCollection<IGraphicPresenterArea>();

        #region public
        public SlotViewModel(PotentialDistributionModel potentialDistributionModel, Device device, Rack rack, Slot slot)
        {
            SlotName = slot.Name;

            var customizedProperties =
                    potentialDistributionModel.ArticleImageService.GetPotentialDistributionOnSlot(slot, device, potentialDistributionModel.SolutionGraph, potentialDistributionModel.ProductService);
            
            // Without customization, CustomizeProperties stays null, and ScaleFactor then receives
            // null.
            if (customizedProperties == null)
            {
                var xamlContent = GetXamlImageContent(potentialDistributionModel, new List<XamlRendererCustomizeProperty>(), rack);
                if (xamlContent != null)
                {
                    // XamlContent is left as it is when loading fails and returns null.
                    XamlContent = xamlContent;
                }

                return;
            }

            // Converted to a list so the two label properties can be appended to it.
            var xamlCustomizeProperties =  ConvertTupleToXamlRendererCustomizeProperty(customizedProperties).ToList();
          
            var module= potentialDistributionModel.SolutionGraph.GetModule(slot);
            // The label text comes from the article's "Overprint" property; when that is null or
            // empty, the article text for the current culture is used instead.
            var definition = potentialDistributionModel.ProductService.GetArticlePropertyValue(module.Mlfb, "Overprint").AsString(null);
            if (string.IsNullOrEmpty(definition))
            {
                definition = potentialDistributionModel.ProductService.GetArticleText(module.Mlfb,
                                                                        potentialDistributionModel.LocalAppComponent.CurrentCulture,null);
            }
            // Appended after the converted entries, so customized properties come first and the
            // type-name and subtype labels last.
            xamlCustomizeProperties.Add(new XamlRendererCustomizeProperty("Content", "Label_TypeName",definition));
            
            xamlCustomizeProperties.Add(new XamlRendererCustomizeProperty("Content", "Label_SubTypeName", module.Mlfb));

            // Loading failures are logged inside GetXamlImageContent, which returns null, so
            // XamlContent can be null here.
            XamlContent = GetXamlImageContent(potentialDistributionModel, xamlCustomizeProperties, rack);
           
            CustomizeProperties = xamlCustomizeProperties;
        }

        public IEnumerable<XamlRendererCustomizeProperty> CustomizeProperties { get; set; }

        /// <summary>
        /// For example, a slot named "3" gives "Xaml_PotentialDistribution_Slot_3".
        /// </summary>
        public string ImageId => "Xaml_PotentialDistribution_Slot_" + SlotName;

        public bool HasImage { get; set; }

        public bool IsEmptyGraphic => false;

        /// <summary>
        /// Recomputed from CustomizeProperties on every read.
        /// </summary>
        public double ScaleFactor => ImageGeneratorHelper.GetPotentialDistributionXamlScaleFactor(CustomizeProperties);

        public string SlotName { get; set; }

        public XElement XamlContent { get; set; }

        /// <summary>
        /// A null input gives an empty list; Item1, Item2 and Item3 are passed in order to the
        /// XamlRendererCustomizeProperty constructor.
        /// </summary>
        private IEnumerable<XamlRendererCustomizeProperty> ConvertTupleToXamlRendererCustomizeProperty(IEnumerable<Tuple<string, string, string>> customizedProperties)
        {
            var result = new List<XamlRendererCustomizeProperty>();
            if (customizedProperties == null)
            {
                return result;
            }

            result.AddRange(customizedProperties.Select(customizedProperty => new XamlRendererCustomizeProperty(customizedProperty.Item1,
                                                                                                       customizedProperty.Item2,
                                                                                                       customizedProperty
                                                                                                           .Item3)));
            return result;
        }

        /// <summary>
        /// Clears the slot's data so that a disposed slot no longer holds its XAML tree.
        /// </summary>
        public override void Dispose()
        {
            CustomizeProperties = null;
            SlotName = null;
            XamlContent = null;
        }

        /// <summary>
        /// Export is not supported for a single slot; calling it throws.
        /// </summary>
        public object ExportImage(ImageEncoders imageEncoder = ImageEncoders.Bmp, ImageExportFormats outputFormat = ImageExportFormats.Image, double resolution = 96)
        {
            throw new NotSupportedException();
        }

        public void ExportImageAsync(Action<object> exportCompletedCallBack, ImageEncoders imageEncoder = ImageEncoders.Bmp, ImageExportFormats outputFormat = ImageExportFormats.Image, double resolution = 96)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads the rack article's "BaseXaml" image property; when it is missing, this throws
        /// ArticleImageException, which GetXamlImageContent catches.
        /// </summary>
        private string GetEmptySlotImage(PotentialDistributionModel potentialDistributionModel, Rack rack)
        {
            var propertyImages = potentialDistributionModel.ProductService.GetArticleImageProperties(rack.Mlfb);

            if (propertyImages.GetKeyValue("BaseXaml") == null)
            {
                throw new ArticleImageException("This filename does not exist.");
            }

            return propertyImages.GetKeyValue("BaseXaml");
        }

        public IIdentifiable<string> GetIdentifiable()
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IGraphicPresenterArea> GetNetworkComponents()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The first "PotentialDistributionXaml" entry names the XAML to load; without one, the
        /// rack's base XAML is used. Any exception, including a missing base image, is logged as a
        /// warning and gives null.
        /// </summary>
        private XElement GetXamlImageContent(PotentialDistributionModel potentialDistributionModel,
                                             IEnumerable<XamlRendererCustomizeProperty> xamlCustomizeProperties,
                                             Rack rack)
        {
            try
            {
                var property = xamlCustomizeProperties.FirstOrDefault(property => property.PropertyName == "PotentialDistributionXaml");
                if (property == null)
                {
                    return XElement.Load(potentialDistributionModel.ImageResourceService.GetPotentialDistributionImage(GetEmptySlotImage(potentialDistributionModel, rack)));
                }

                return XElement.Load(potentialDistributionModel.ImageResourceService.GetPotentialDistributionImage(property.PropertyValue));
            }
            catch (Exception ex)
            {
                GLog.Warning(this, new Exception("Colud not load potential distribution xaml.", ex));
                return null;
            }
        }

        /// <summary>
        /// Not supported for slot graphics; calling it throws.
        /// </summary>
        public void RefreshPresenter()
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
