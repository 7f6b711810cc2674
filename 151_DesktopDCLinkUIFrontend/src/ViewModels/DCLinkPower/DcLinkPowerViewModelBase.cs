/*
 * Base view model for the DC-link power views. It keeps the device id, the shared controller and
 * the globalization service, and exposes bindable state for the axis list, progress, busy
 * indicator, and error, warning and info icons. It also gives derived classes two helpers. One
 * rounds a number to a set count of significant digits. The other turns a wattage into a kilowatt
 * output value that shows a "less than" text for tiny positive results.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.DCLink.UI.Backend.DCLinkPower;
using Cyravex.Plugin;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DCLinkPower
{
    public abstract class DcLinkPowerViewModelBase : BindableBase
    {
        /// <summary>
        /// Set once in the constructor; the base class never calls it itself, so it is there for
        /// derived view models.
        /// </summary>
        protected readonly PowerActionsController Controller;
        /// <summary>
        /// Static so the static GetValueWithSignificance can use it; one converter serves every
        /// instance.
        /// </summary>
        protected static readonly IUnitConverter _unitConverter = UnitConverterFactory.MakeUnitConverter();
        protected ISizerGlobalization SizerGlobalization;
        private const double Threshold = 0.000001; //0 < value < 1e-6 so that the output would be 0.000000 if we use normal rounding
        protected IUnitGroupInfo UnitGroupInfo { get; } = UnitGroupInfoFactory.MakeUnitGroupInfo();
        public string DeviceId { get; set; }

        protected ObservableCollection<AxisListItemViewModel> _axisList;

        public ObservableCollection<AxisListItemViewModel> AxisList
        {
            get
            {
                return _axisList;
            }
            set
            {
                // Prism's SetProperty raises PropertyChanged only when the new value differs from
                // the stored one.
                SetProperty(ref _axisList, value, "AxisList");
            }
        }

        private int _calculationProgress;
        public int CalculationProgress
        {
            get
            {
                return _calculationProgress;
            }
            set
            {
                SetProperty(ref _calculationProgress, value, "CalculationProgress");
            }
        }

        private bool _progressVisible;
        public bool ProgressVisible
        {
            get
            {
                return _progressVisible;
            }
            set
            {
                SetProperty(ref _progressVisible, value, "ProgressVisible");
            }
        }

        private bool _busyIndicatorIsVisible;
        public bool BusyIndicatorIsVisible
        {
            get
            {
                return _busyIndicatorIsVisible;
            }
            set
            {
                SetProperty(ref _busyIndicatorIsVisible, value, "BusyIndicatorIsVisible");
            }
        }

        protected DcLinkPowerViewModelBase(string dcLinkId, PowerActionsController controller, ISizerGlobalization sizerGlobalization)
        {
            DeviceId = dcLinkId;
            // Assigned through the property so the list starts empty rather than null and bound
            // views are notified.
            AxisList = new ObservableCollection<AxisListItemViewModel>();
            SizerGlobalization = sizerGlobalization;
            Controller = controller;
        }

        /// <summary>
        /// Empty hooks; derived view models override Initialize and Deinitialize to set up and tear
        /// down their own state.
        /// </summary>
        public virtual void Initialize()
        {
        }

        public virtual void Deinitialize()
        {
        }

        /// <summary>
        /// Rounds by formatting through SZDouble with the requested significant digits, then
        /// parsing that text back with the given culture or the invariant culture.
        /// </summary>
        protected double GetSignificance(double value, byte significantDigits, CultureInfo cultureInfo = null)
        {
            if (double.TryParse(new SZDouble(value, significantDigits).ToString(), NumberStyles.Any,
                                cultureInfo ?? CultureInfo.InvariantCulture, out double retVal))
                return retVal;

            // If the formatted text cannot be parsed, NaN is returned instead of throwing.
            return double.NaN;
        }

        protected bool _isErrorIconVisible;
        public bool IsErrorIconVisible
        {
            get
            {
                return _isErrorIconVisible;
            }
            set
            {
                // The property name is taken from the caller, so no name string is passed here.
                SetProperty(ref _isErrorIconVisible, value);
            }
        }

        private bool _isWarningIconVisible;
        public bool IsWarningIconVisible
        {
            get
            {
                return _isWarningIconVisible;
            }
            set
            {
                SetProperty(ref _isWarningIconVisible, value);
            }
        }
        
        public bool IsInfoButtonVisible => true;
        
        /// <summary>
        /// The text is looked up on every read in the current culture, so it follows a language
        /// change.
        /// </summary>
        public string InfoButtonToolTipMessage => SizerGlobalization.GetTranslatedText("ID_DcLink_ParaxialPowerInfo",SizerGlobalization.GetCurrentCulture(), true);

        protected static NumericOutputValue GetValueWithSignificance(double? value, CultureInfo cultureInfo)
        {
            // A null input stays null; any other value is converted from watts to kilowatts.
            double? normalizedValue = value == null ? default(double?) : _unitConverter.Convert((double)value, UnitId.Watt, UnitId.Kilowatt);

            // Only results strictly between 0 and Threshold count as tiny. Zero, negative values
            // and larger values pass through unchanged, and the comparisons use the significance
            // library's tolerance.
            if (normalizedValue != null && Siemens.Sizer.Significance.Compare.Double.IsLower((double)normalizedValue, Threshold) && Siemens.Sizer.Significance.Compare.Double.IsGreater((double)normalizedValue, 0))
            {
                // For example, 0.0005 W becomes 5e-7 kW, which is below Threshold, so the output
                // carries no number and the text "< 0.000001", formatted with the given culture's
                // decimal separator.
                string lowerThatThresholdString = $"< {Threshold.ToString("0.######", cultureInfo)}";
                return new NumericOutputValue((double?)null, UnitGroupId.None, lowerThatThresholdString);
            }

            // "ID_NotAvailable" is passed with the value, so a null value still has a fallback
            // text.
            return new NumericOutputValue(normalizedValue, UnitGroupId.None, "ID_NotAvailable");
        }
    }
}
