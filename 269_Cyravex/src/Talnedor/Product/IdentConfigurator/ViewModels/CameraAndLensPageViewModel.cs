/*
 * View model for the camera and lens page of the code reader configurator. Options bound to model
 * attributes hold the reader count, reader and lens article numbers, code point size, pixels per
 * dot and a selected data point, and there is an article list for special lens accessories.
 * Several properties have no backing field: they rebuild lens descriptions, reader data, the
 * sorted lens list and the selections from the current option values each time they are read.
 * OnOptionChanged therefore raises change notifications for all five of these after any option
 * change, so bindings fetch fresh values.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.Controls;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels
{
    public class CameraAndLensPageViewModel : IdentPageViewModel
    {
        /// <summary>
        /// Resolves article numbers into descriptions, reader data and lens data.
        /// </summary>
        private readonly IProductService _productService;

        public CameraAndLensPageViewModel(IUserSelectionConfiguratorCore core, IProductService productService)
            : base(core, core.GetPage("CameraAndLensPage"), "CodeReaderConfigurator",
                @"/Tst.Product;component/IdentConfigurator/Views/Icons/")
        {
            _productService = productService;
        }

        [UserSelectionIntegerOption("CodeReaderCount", NumberOptionDisplayTypes.TextBox)]
        public NumberOptionViewModel CodeReaderCountOption { get; set; }

        [UserSelectionTextOption("CodeReaderMlfb", OptionStringDisplayTypes.DropDownListWithCustomValue)]
        public TextOptionViewModel CodeReaderMlfbOption { get; set; }

        [IdentArticleListOption("SpecialLensAccessoryRows")]
        public ArticleListViewModel LensAccessoryList { get; set; }

        /// <summary>
        /// Traced cases: if the lens option is hidden or empty, the result is null. If
        /// DescriptionSpecific has text, that localized text is returned. Otherwise, if Description
        /// is empty, the result is null; if it has text, the localized Description is returned. The
        /// specific text always takes precedence.
        /// </summary>
        public string LensDescription
        {
            get
            {
                //  Zusatztexte besitzen andere Spalten für die Beschreibung
                if (!LensMlfbOption.ShowOption || String.IsNullOrEmpty(LensMlfbOption.SelectedValue))
                    return null;
                if (!String.IsNullOrEmpty(
                    _productService.GetArticlePropertyValue(LensMlfbOption.SelectedValue, "DescriptionSpecific")
                        .AsString(null, false)))
                    return _productService.GetDescription(LensMlfbOption.SelectedValue,
                        Core.LocaleAppComponent.CurrentCulture, "DescriptionSpecific");
                if (String.IsNullOrEmpty(
                    _productService.GetArticlePropertyValue(LensMlfbOption.SelectedValue, "Description")
                        .AsString(null, false)))
                    return null;
                return _productService.GetDescription(LensMlfbOption.SelectedValue,
                    Core.LocaleAppComponent.CurrentCulture, "Description");
            }
        }

        [UserSelectionTextOption("LensMlfb", OptionStringDisplayTypes.Default)]
        public TextOptionViewModel LensMlfbOption { get; set; }

        [UserSelectionDoubleOption("MinCodePointSize", DoubleOptionDisplayTypes.TextBox, DisplayUnit.Dot)]
        public DoubleOptionViewModel MinCodePointSizeOption { get; set; }

        /// <summary>
        /// A new collection is built on every read, holding one ObjectiveData per available lens
        /// value, ordered by ascending focal length. For example, lenses with focal lengths 25, 8
        /// and 16 appear as 8, 16, 25.
        /// </summary>
        public ObservableCollection<ObjectiveData> Objectives
        {
            get
            {
                return
                    new ObservableCollection<ObjectiveData>(
                        LensMlfbOption.AvailableValues.Select(v => new ObjectiveData(_productService, v))
                            .OrderBy(o => o.FocalLength));
            }
        }

        [UserSelectionDoubleOption("PixelPerDot", DoubleOptionDisplayTypes.TextBox, DisplayUnit.Dot)]
        public DoubleOptionViewModel PixelPerDotOption { get; set; }

        /// <summary>
        /// Returns null for a null or empty reader article number. Otherwise it returns a new
        /// ReaderData on each read.
        /// </summary>
        public ReaderData Reader
        {
            get
            {
                string mlfb = CodeReaderMlfbOption.SelectedValue;
                if (!String.IsNullOrEmpty(mlfb))
                    return new ReaderData(_productService, mlfb);
                return null;
            }
        }

        /// <summary>
        /// The point is stored as text in SelectedDataPointOption. An empty or missing value yields
        /// a default DataPoint rather than null.
        /// </summary>
        public DataPoint SelectedDataPoint
        {
            get
            {
                string dataPoint = SelectedDataPointOption.SelectedValue;
                if (!String.IsNullOrEmpty(dataPoint))
                    return new DataPoint(dataPoint);
                return new DataPoint();
            }
            set
            {
                // This compares against the value parsed from the option, so setting the same
                // point again neither writes the option nor raises a notification.
                if (value.Equals(SelectedDataPoint))
                    return;
                SelectedDataPointOption.SelectedValue = value.ToString();
                RaisePropertyChanged("SelectedDataPoint");
            }
        }

        [UserSelectionTextOption("SelectedDataPoint", OptionStringDisplayTypes.CustomControlSegment2)]
        public TextOptionViewModel SelectedDataPointOption { get; set; }

        /// <summary>
        /// Returns null when the lens option holds no value. Otherwise it returns a new
        /// ObjectiveData for the selected lens article number.
        /// </summary>
        public ObjectiveData SelectedObjective
        {
            get
            {
                if (!LensMlfbOption.HasValue)
                    return null;
                return new ObjectiveData(_productService, LensMlfbOption.SelectedValue);
            }
            set
            {
                // A null selection clears the lens option rather than storing an empty string.
                if (null == value)
                {
                    LensMlfbOption.ClearValue();
                    return;
                }

                // The lens is only selected if its Mlfb is among the lens option's available
                // values. For example, a lens that is no longer offered clears the selection
                // instead of setting an invalid value.
                string sapNo = LensMlfbOption.AvailableValues.FirstOrDefault(v => v == value.Mlfb);
                if (null == sapNo)
                    LensMlfbOption.ClearValue();
                else
                    LensMlfbOption.SelectedValue = sapNo;
            }
        }

        /// <summary>
        /// The base class handles the option change first. The computed properties are then
        /// announced, because they read the updated option values.
        /// </summary>
        protected override void OnOptionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            RaisePropertyChanged("LensDescription");
            RaisePropertyChanged("Reader");
            RaisePropertyChanged("Objectives");
            RaisePropertyChanged("SelectedDataPoint");
            RaisePropertyChanged("SelectedObjective");
        }
    }
}
