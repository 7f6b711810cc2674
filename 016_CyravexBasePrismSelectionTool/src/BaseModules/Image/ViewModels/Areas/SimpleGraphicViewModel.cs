/*
 * View model that presents the image for one identifier, chosen by the image type in the graphic
 * meta info. Construction stores the identifier and immediately builds the presenter. OPC UA data
 * types get XAML content with customizable properties, overview and composite types get a
 * composite image with nested sub-areas, and the other types get a normal image with a fallback
 * type. Composite sub-areas are instances of this same class, so construction recurses down the
 * identifier's sub-identifiers. Export either renders a SimpleGraphicView under ImageId or fetches
 * the web image, and it logs failures rather than throwing.
 */
using Cyravex.Windows.Controls.Image;
using Cyravex.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views;
using Cyravex.Base.Services.Graphics;
using Cyravex.Base.Windows.SelectionTool.Controls.Xaml;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Collections.Generic;
using Cyravex.Logging;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas
{
    internal class SimpleGraphicViewModel : GraphicBaseViewModel
    {
        /// <summary>
        /// Base factor for XAML graphics; a BaseXamlScaleFactor property multiplies it.
        /// </summary>
        public const double DefaultXamlScaleFactor = 0.5d;

        private IdentifierComposite _identifier;

        private System.Xml.Linq.XElement _xamlContent;

        private IEnumerable<XamlRendererCustomizeProperty> _xamlProperties;

        #region Constructor

        public SimpleGraphicViewModel(IdentifierComposite identifierComposite, GraphicMetaInfos graphicMetaInfos,
            bool isWebGraphic = false) : base(graphicMetaInfos, isWebGraphic)
        {
            _identifier = identifierComposite;
            GenerateGraphicPresenter();
        }

        #endregion

        #region Properties

        internal string IdentifierId
        {
            // Returns null once Dispose has cleared the identifier, unlike ImageId, which
            // dereferences the identifier directly.
            get { return _identifier?.Id; }
        }
        public override string ImageId
        {
            get { return GetBaseImageId() + "SimpleGraphic_" + _identifier.Id; }
        }
        public bool IsNoneStretch
        {
            get
            {
                return null != GraphicMetaInfo && GraphicMetaInfo.StretchNone;
            }
        }
        public System.Xml.Linq.XElement XamlContent
        {
            get
            {
                return _xamlContent;
            }
            set 
            {
                _xamlContent = value;
                RaisePropertyChanged("XamlContent");
            }
        }
        public IEnumerable<XamlRendererCustomizeProperty> XamlProperties
        {
            get
            {
                return _xamlProperties;
            }
            set
            {
                _xamlProperties = value;
                RaisePropertyChanged("XamlProperties");
            }
        }

        #endregion

        #region Functions

        internal void DefineMdcCompositeImagePresenter(IdentifierComposite identifier)
        {
            if (null == identifier)
            {
                return;
            }

            // Loads the composite's own image first, trying the Overview type and then the default
            // type, with Overview as the fallback.
            DefineNormalImagePresenter(identifier.Id, Base.Services.Graphics.FallbackImageTypes.Overview, new[] { Business.SelectionTool.Model.ImageTypes.Overview, default(Business.SelectionTool.Model.ImageTypes) });

            IEnumerable<IdentifierComposite> removableSubIds = CalculateRemovableSubIds(identifier);

            // Each remaining sub-identifier becomes a nested view model with the same meta info,
            // and its constructor builds its own presenter, so the whole identifier tree is built
            // eagerly here.
            List<SimpleGraphicViewModel> subAreas = identifier.SubIds.Except(removableSubIds).Select(subIds => new SimpleGraphicViewModel(subIds, GraphicMetaInfo)).ToList();

            // Runs before SubImageAreas is assigned, so the collection that bindings receive holds
            // the sub-areas as they are after this step.
            CalculateGraphicAreas(identifier, subAreas);

            SubImageAreas = new ObservableCollection<IGraphicPresenterArea>(subAreas);
        }
        
        private void DefineXamlImagePresenter(string identifier)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                return;
            }

            // BaseXaml is read from the article image properties; when it is missing or empty, no
            // XAML content or properties are set.
            string baseXaml = ProductService.GetArticleImageProperties(identifier, null, null).GetKeyValue("BaseXaml");

            if (string.IsNullOrEmpty(baseXaml))
            {
                return;
            }

            // XElement.Load treats the value as a URI or file path and throws if the content
            // cannot be read or parsed.
            XamlContent = System.Xml.Linq.XElement.Load(baseXaml);

            XamlProperties = ProductService.GetArticleImageCustomizeProperties(identifier).Select(propertyTuple =>
                new XamlRendererCustomizeProperty(propertyTuple.Item1, propertyTuple.Item2, propertyTuple.Item3)).ToList();

            XamlRendererCustomizeProperty scaleFactorProperty =
                XamlProperties.FirstOrDefault(item => item.PropertyName == "BaseXamlScaleFactor");

            if (null == scaleFactorProperty)
            {
                GraphicScaleFactor = DefaultXamlScaleFactor;
            }
            else
            {
                // For example, a property value of "2" gives 0.5 * 2 = 1.0, and "1.5" gives 0.75.
                // The value is parsed with invariant culture, so a dot is the decimal separator.
                GraphicScaleFactor = DefaultXamlScaleFactor * Convert.ToDouble(scaleFactorProperty.PropertyValue, CultureInfo.InvariantCulture);
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            _identifier = null;
        }

        public override object ExportImage(ImageEncoders imageEncoder = ImageEncoders.Png, ImageExportFormats outputFormat = ImageExportFormats.Png, double resolution = ImageModel.DeviceIndependentResolution)
        {
            try
            {
                // Web graphics skip rendering and fetch the image from the GraphicSource string at
                // the requested resolution.
                if (IsWebGraphic)
                {
                    return GetWebImage((string)GraphicSource, resolution);
                }

                GraphicExportOptions exportOptions = new GraphicExportOptions
                {
                    Encoder = imageEncoder,
                    Format = outputFormat,
                    Resolution = resolution,
                    RenderMode = RenderModes.Lazy
                };

                // Renders a SimpleGraphicView bound to this view model, identified by ImageId, in
                // lazy render mode.
                return GraphicExportHelper.GetExportImage<SimpleGraphicView>(this, ImageId, exportOptions);
            }
            catch (Exception e)
            {
                // The failure is logged with the original exception as the inner exception, and
                // the method then falls through to return null.
                GLog.Error(this, new GraphicPresenterException("Graphic export failed. For more information see at inner exception.", e));
            }

            return null;
        }

        public override void ExportImageAsync(Action<object> exportCompletedCallBack, ImageEncoders imageEncoder = ImageEncoders.Png, ImageExportFormats outputFormat = ImageExportFormats.Png, double resolution = ImageModel.DeviceIndependentResolution)
        {
            try
            {
                GraphicExportOptions exportOptions = new GraphicExportOptions
                {
                    Encoder = imageEncoder,
                    Format = outputFormat,
                    Resolution = resolution,
                    RenderMode = RenderModes.Lazy,
                };

                // Unlike ExportImage, this method has no web-graphic branch. Only exceptions
                // thrown while starting the export are caught here, and this method does not
                // invoke the callback for them.
                GraphicExportHelper.GetExportImageAsync<SimpleGraphicView>(this, ImageId, exportCompletedCallBack, exportOptions);
            }
            catch (Exception e)
            {
                GLog.Error(this, new GraphicPresenterException("Graphic export failed. For more information see at inner exception.", e));
            }
        }

        private void GenerateGraphicPresenter()
        {
            if (null == _identifier)
            {
                return;
            }

            // Every branch except the composite one needs a non-empty Id; the composite branch
            // takes the whole identifier so it can walk its sub-identifiers.
            switch (ImageType)
            {
                case Business.SelectionTool.Model.ImageTypes.OpcUaDataTypes:
                    if (!string.IsNullOrEmpty(_identifier.Id))
                    {
                        DefineXamlImagePresenter(_identifier.Id);
                    }
                    return;

                case Business.SelectionTool.Model.ImageTypes.Overview:
                case Business.SelectionTool.Model.ImageTypes.MdcComposite:
                    DefineMdcCompositeImagePresenter(_identifier);
                    return;

                case Business.SelectionTool.Model.ImageTypes.SvgOverview:
                    if (!string.IsNullOrEmpty(_identifier.Id))
                    {
                        DefineNormalImagePresenter(_identifier.Id, FallbackImageTypes.Overview, new[]
                        {
                            ImageType,
                            default(Business.SelectionTool.Model.ImageTypes)
                        });
                    }
                    return;

                case Business.SelectionTool.Model.ImageTypes.TradingPlatform:

                    if (!string.IsNullOrEmpty(_identifier.Id))
                    {
                        // Trading-platform images fall back to the trading-platform type instead
                        // of the default type.
                        DefineNormalImagePresenter(_identifier.Id, FallbackImageTypes.TradingPlatform, new[] {ImageType, ImageTypes.TradingPlatform});
                    }
                    return;

                default:
                    if (!string.IsNullOrEmpty(_identifier.Id))
                    {
                        // Every other type tries itself first and then the default type, with the
                        // standard fallback.
                        DefineNormalImagePresenter(_identifier.Id, FallbackImageTypes.Standard, new[] { ImageType, default(Business.SelectionTool.Model.ImageTypes) });                        
                    }
                    return;
            }
        }
        /// <summary>
        /// Returns null; the identifier is exposed only as a string, through GetIdentifierId.
        /// </summary>
        public override IIdentifiable<string> GetIdentifiable()
        {
            return null;
        }
        public override string GetIdentifierId()
        {
            return IdentifierId;
        }

        public override void RefreshPresenter()
        {
            // Calls ResetPresenter before regenerating from the same identifier and image type.
            ResetPresenter();
            GenerateGraphicPresenter();
        }

        #endregion
    }
}
