/*
 * Backs the camera and lens graphic of an ident configurator page. Its option properties carry
 * user-selection attributes, and it reads their current values to build the derived data: the
 * selected reader, the lens list sorted by focal length, the selected objective and the selected
 * data point. The product service turns option strings into ReaderData and ObjectiveData. Because
 * the derived properties have no backing fields, OnOptionChanged re-raises their notifications
 * after every option change. The graphic-presenter members return fixed empty values or throw
 * NotSupportedException.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Windows;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Controls
{
    public class LensGraphicViewModel : IdentPageViewModel, IGraphicPresenterArea, IImageWithId
    {
        private readonly IProductService _productService;

        /// <summary>
        /// Hands the base the core's page named CameraAndLensPage and two fixed strings, and keeps
        /// the product service for building reader and objective data.
        /// </summary>
        public LensGraphicViewModel(IUserSelectionConfiguratorCore core, IProductService productService) :
            base(core,
                 core.GetPage("CameraAndLensPage"),
                 "CodeReaderConfigurator",
                 "/Tst.Product;component/IdentConfigurator/Views/Icons/")
        {
            _productService = productService;
        }

        [UserSelectionTextOption("CodeReaderMlfb", OptionStringDisplayTypes.ActualizedValues)]
        public TextOptionViewModel CodeReaderMlfbOption { get; set; }

        public bool HasImage { get; set; }

        /// <summary>
        /// Joins the three selected option values with semicolons, so a reader value R, point size
        /// 0.2 and pixel value 4 give "R;0.2;4". A change to any of the three gives a new id.
        /// </summary>
        public string ImageId => $"{CodeReaderMlfbOption.SelectedValue};{MinCodePointSizeOption.SelectedValue};{PixelPerDotOption.SelectedValue}";

        /// <summary>
        /// This graphic is never reported as empty.
        /// </summary>
        public bool IsEmptyGraphic => false;

        [UserSelectionTextOption("LensMlfb", OptionStringDisplayTypes.Normal)]
        public TextOptionViewModel LensMlfbOption { get; set; }
        
        [UserSelectionDoubleOption("MinCodePointSize", DoubleOptionDisplayTypes.Normal, DisplayUnit.Millimeters)]
        public DoubleOptionViewModel MinCodePointSizeOption { get; set; }

        public ObservableCollection<ObjectiveData> Objectives
        {
            get
            {
                // A new collection is built on every read, one ObjectiveData per available lens
                // value, sorted by ascending FocalLength. That is why raising Objectives in
                // OnOptionChanged is enough for bindings to get a fresh list.
                var availableValues = LensMlfbOption.AvailableValues.Select(v => new ObjectiveData(_productService, v))
                    .OrderBy(o => o.FocalLength);

                return new ObservableCollection<ObjectiveData>(availableValues);
            }
        }

        [UserSelectionDoubleOption("PixelPerDot", DoubleOptionDisplayTypes.Normal, DisplayUnit.Millimeters)]
        public DoubleOptionViewModel PixelPerDotOption { get; set; }

        public ReaderData Reader
        {
            get
            {
                var mlfb = CodeReaderMlfbOption.SelectedValue;

                // A null or empty reader selection yields null instead of a ReaderData.
                return string.IsNullOrEmpty(mlfb) ? null : new ReaderData(_productService, mlfb);
            }
        }

        public DataPoint SelectedDataPoint
        {
            get
            {
                var actualPoint = SelectedDataPointOption.SelectedValue;
                // With no stored selection the getter returns a default DataPoint. Otherwise it
                // parses one from the option string.
                return string.IsNullOrEmpty(actualPoint) ? new DataPoint() : new DataPoint(actualPoint);
            }
            set
            {
                // Equality with the current value skips both the write and the change
                // notification, so echoing a binding back causes no loop.
                if (value.Equals(SelectedDataPoint))
                {
                    return;
                }

                // The point is kept only as its string form, and the getter rebuilds it through
                // the DataPoint string constructor.
                SelectedDataPointOption.SelectedValue = value.ToString();
                RaisePropertyChanged(nameof(SelectedDataPoint));
            }
        }

        [UserSelectionTextOption("SelectedDataPoint", OptionStringDisplayTypes.NormalMultiSelection)]
        public TextOptionViewModel SelectedDataPointOption { get; set; }

        public IEnumerable<IGraphicPresenterArea> ActionFields { get; } = Enumerable.Empty<IGraphicPresenterArea>();

        public Tuple<double, double> AreaPosition { get; } = new Tuple<double, double>(0.0, 0.0);

        public Tuple<double, double> AreaSize { get; } = new Tuple<double, double>(0.0, 0.0);

        public RenderedGraphicProperties GraphicProperties { get; } = new RenderedGraphicProperties();
        public ObjectiveData SelectedObjective
        {
            get
            {
                // Null while the lens option has no value. Each read creates a new ObjectiveData.
                return LensMlfbOption.HasValue ? new ObjectiveData(_productService, LensMlfbOption.SelectedValue) : null;
            }
            set
            {
                if (null == value)
                {
                    // A null assignment clears the lens selection.
                    LensMlfbOption.ClearValue();
                    return;
                }

                // Only a lens whose Mlfb is among the option's available values is kept. Any other
                // value clears the selection rather than storing an unlisted lens.
                var str = LensMlfbOption.AvailableValues.FirstOrDefault(v => v == value.Mlfb);

                if (str == null)
                    LensMlfbOption.ClearValue();
                else
                    LensMlfbOption.SelectedValue = str;
            }
        }
        public ObservableCollection<IGraphicPresenterArea> SubImageAreas { get; } = new ObservableCollection<IGraphicPresenterArea>();

        public object ExportImage(ImageEncoders imageEncoder = ImageEncoders.Pdf, ImageExportFormats outputFormat = ImageExportFormats.Undefined, double resolution = 96)
        {
            // Export is not available for this graphic. Callers always get NotSupportedException,
            // as with the other presenter methods below.
            throw new NotSupportedException();
        }

        public void ExportImageAsync(Action<object> exportCompletedCallBack, ImageEncoders imageEncoder = ImageEncoders.Pdf,
            ImageExportFormats outputFormat = ImageExportFormats.Undefined, double resolution = 96)
        {
            throw new NotSupportedException();
        }

        public IIdentifiable<string> GetIdentifiable()
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IGraphicPresenterArea> GetNetworkComponents()
        {
            throw new NotSupportedException();
        }

        protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any option change, not only a change to lens or reader, re-raises all three derived
            // properties, because each is computed on demand from option values.
            base.OnOptionChanged(sender, e);

            RaisePropertyChanged(nameof(Reader));
            RaisePropertyChanged(nameof(Objectives));
            RaisePropertyChanged(nameof(SelectedDataPoint));
        }

        public void RefreshPresenter()
        {
            throw new NotSupportedException();
        }
    }
}
