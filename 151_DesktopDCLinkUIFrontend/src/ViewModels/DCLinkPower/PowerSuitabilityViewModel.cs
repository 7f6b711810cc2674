/*
 * Shows the DC link power suitability results as a list of rows. Initialize subscribes to the
 * controller's state-change event, and every notification runs Refresh. While the controller
 * reports a computation in progress, Refresh keeps the existing rows and only flags them pending.
 * Otherwise it rebuilds the collection with four rows (mean and max power, mean and max
 * regenerative power), each with an icon chosen from its validation result. GetValue turns each
 * nullable value into display text. Initialize and Deinitialize must be called in pairs so the
 * handler is attached once and removed again.
 */
using System;
using Desktop.Common.UI.Frontend;
using Desktop.DCLink.UI.Backend.DCLinkPower;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Commons.NumericValue;

using ISizerGlobalization = Shared.Common.Infrastructure.Globalization.ISizerGlobalization;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DCLinkPower
{
    public class PowerSuitabilityViewModel : SuitabilityViewModelBase
    {
        /// <summary>
        /// Source of the busy flag, the computed power values and their validation results, all
        /// read by Refresh.
        /// </summary>
        private readonly PowerSuitabilityController _controller;
        private readonly IUnitConverter _unitConverter = UnitConverterFactory.MakeUnitConverter();
        /// <summary>
        /// Positive converted values below this are shown as a "&lt; 0.000001" label instead of a
        /// number. The "0.######" format keeps six decimals, so the label prints exactly this value
        /// in the current culture's notation.
        /// </summary>
        private const double Threshold = 0.000001;

        public PowerSuitabilityViewModel(ISizerDesktopGlobalization globalization, PowerSuitabilityController controller) : base(globalization)
        {
            _controller = controller;
            // Globalization is used by Refresh to build icons and by GetValue to get the current
            // culture.
            Globalization = globalization;
        }

        public override void Initialize()
        {
            base.Initialize();
            // The handler is attached before the controller initializes, so a state change raised
            // during the controller's own initialization already reaches Refresh.
            _controller.DcLinkPowerSuitabilityStateChanged += _controller_SuitabilityStateChanged;
            _controller.Initialize();
        }

        public override void Deinitialize()
        {
            base.Deinitialize();
            // Detaching stops the controller from keeping this view model alive and from calling
            // Refresh after teardown.
            _controller.DcLinkPowerSuitabilityStateChanged -= _controller_SuitabilityStateChanged;
            _controller.Deinitialize();
        }

        private void _controller_SuitabilityStateChanged(object? sender, EventArgs e)
        {
            Refresh();
        }

        public void Refresh()
        {
            //when there's a computing in progress show busy indicator
            if (_controller.DcLinkPowerSuitabilityBusyIndicatorVisible)
            {
                // In the busy branch the old rows and values stay visible and are only marked
                // pending; no collection change notification is raised here.
                BusyIndicatorIsVisible = true;

                foreach (var suitabilityDetail in SuitabiltyCollection)
                {
                    suitabilityDetail.IsPending = true;
                }
            }
            else
            {
                BusyIndicatorIsVisible = false;

                // Rebuilds the collection inherited from the base class from scratch, so the row
                // order is always mean, max, mean regenerative, max regenerative.
                _suitabiltyCollection.Clear();

                // GetTotalPowers returns a pair: Item1 fills the mean row and Item2 the max row.
                // If the values object is null, the ?. chain yields null and GetValue returns an
                // empty string. A missing validation object falls back to __Uninitialized__ for
                // the icon.
                _suitabiltyCollection.Add(new SuitabilityDetailModel(
                    "ID_Printing_DcLink_MeanPower",
                    GetValue(_controller.DcLinkPowerSuitabilityValues?.GetTotalPowers().Item1),
                    null,
                    "ID_Power_kW",
                    new ImageProvider(Globalization).GetDimensioningIcon4Result(
                        _controller.DcLinkPowerSuitabilityValuesValidation?.ContinuousPowerValid ?? ValidationResult.__Uninitialized__),
                    false,
                    true));

                _suitabiltyCollection.Add(new SuitabilityDetailModel(
                    "ID_Printing_DcLink_MaxPower",
                    GetValue(_controller.DcLinkPowerSuitabilityValues?.GetTotalPowers().Item2),
                    null,
                    "ID_Power_kW",
                    new ImageProvider(Globalization).GetDimensioningIcon4Result(
                        _controller.DcLinkPowerSuitabilityValuesValidation?.MaxPowerValid ?? ValidationResult.__Uninitialized__),
                    false,
                    true));

                _suitabiltyCollection.Add(new SuitabilityDetailModel(
                    "ID_Printing_DcLink_MeanRegPower",
                    GetValue(_controller.DcLinkPowerSuitabilityValues?.RegenerativeContinuousPower),
                    null,
                    "ID_Power_kW",
                    new ImageProvider(Globalization).GetDimensioningIcon4Result(
                        _controller.DcLinkPowerSuitabilityValuesValidation?.RegenerativeContinuousPowerValid ?? ValidationResult.__Uninitialized__),
                    false,
                    true));

                _suitabiltyCollection.Add(new SuitabilityDetailModel(
                    "ID_Printing_DcLink_MaxRegPower",
                    GetValue(_controller.DcLinkPowerSuitabilityValues?.RegenerativeMaxPower),
                    null,
                    "ID_Power_kW",
                    new ImageProvider(Globalization).GetDimensioningIcon4Result(
                        _controller.DcLinkPowerSuitabilityValuesValidation?.RegenerativeMaxPowerValid ?? ValidationResult.__Uninitialized__),
                    false,
                    true));

                // Raised once, after all four rows have been added, so bindings re-read the
                // complete list.
                OnPropertyChanged(nameof(SuitabiltyCollection));
            }
        }

        /// <summary>
        /// Returns an empty string for null. Otherwise it converts between the two kilowatt unit
        /// ids. If the result is above 0 but below Threshold (by the Significance comparisons), it
        /// returns the "&lt; threshold" label. Any other value, including 0 and negatives, is
        /// formatted by NumericOutputValue, and Item1 of its output is used. For example, 0.0000004
        /// gives "&lt; 0.000001", while 0 is formatted normally.
        /// </summary>
        private string GetValue(double? value)
        {
            var returnValue = string.Empty;
            if (!value.HasValue)
            {
                return returnValue;
            }

            var valueInNoBaseUnit = _unitConverter.Convert(value.Value, UnitId.KilowattNoSILSign,
                UnitId.KilowattSILSign);

            var check1 = Siemens.Sizer.Significance.Compare.Double.IsLower(valueInNoBaseUnit, Threshold);
            var check2 = Siemens.Sizer.Significance.Compare.Double.IsGreater(valueInNoBaseUnit, 0);

            if (check1 && check2)
            {
                returnValue = string.Format(((ISizerGlobalization)Globalization).GetCurrentCulture(),
                    "< {0:0.######}", Threshold);
            }
            else
            {
                returnValue = new NumericOutputValue((double?)valueInNoBaseUnit, UnitGroupId.None).ToString(((ISizerGlobalization)Globalization).GetCurrentCulture()).Item1;
            }

            return returnValue;
        }
    }
}
