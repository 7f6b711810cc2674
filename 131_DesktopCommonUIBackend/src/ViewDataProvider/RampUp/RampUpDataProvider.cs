/*
 * Turns the latest ramp-up result into display values with units. Update stores the result and the
 * geared flag; every property builds a new NumericOutputValue from that stored result on each
 * read, so values follow the most recent Update. Times and powers fall back to a translated
 * not-available text when missing or when the result's error info asks to hide them, while speed
 * and inertias fall back to a default value only when no result exists.
 */
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.UI.Backend.ViewDataProvider.RampUp
{
    public class RampUpDataProvider : IRampUpDataProvider
    {
        public ISizerGlobalization Globalization { get; }
        /// <summary>
        /// Created once per instance; it picks the display unit for a value instead of a fixed
        /// unit.
        /// </summary>
        private IUnitGlobalization? UnitGlobalization { get; } = Infrastructure.Globalization.UnitGlobalizationFactory.MakeUnitGlobalization();
        /// <summary>
        /// Null until the first Update; every property checks it before reading.
        /// </summary>
        private RampUpResult _rampUpResult;
        private readonly SZDouble? _emptyValue;
        /// <summary>
        /// False when no result exists, so hiding applies only when a result's error info requests
        /// it.
        /// </summary>
        private bool HideCalculatedTimeAndPower => _rampUpResult?.RampUpResultErrorInfo.HideCalculatedTimeAndPower ?? false;

        public RampUpDataProvider(ISizerGlobalization globalization)
        {
            Globalization = globalization;
        }

        /// <summary>
        /// Raises no event; callers must re-read the properties to see the new values.
        /// </summary>
        public void Update(RampUpResult rampUpResult, bool motorIsNonGeared)
        {
            _rampUpResult = rampUpResult;
            MotorIsNonGeared = motorIsNonGeared;
        }

        /// <summary>
        /// Translated on every read, so the text follows the current language.
        /// </summary>
        private string NotAvailable => Globalization.GetTranslatedText("ID_NotAvailable", true);

        /// <summary>
        /// Shown only when a result exists, the time has a value and hiding is off; the unit is
        /// chosen from the value itself, while the fallback carries seconds and the not-available
        /// text.
        /// </summary>
        public NumericOutputValue RampUpTime => _rampUpResult?.TotalRampUpTime.HasValue == true && !HideCalculatedTimeAndPower
            ? new NumericOutputValue(
                new SZDouble(_rampUpResult.TotalRampUpTime!.Value),
                UnitGroupId.TIME,
                string.Empty,
                UnitGlobalization.GetOptimalUnitForOneValue(_rampUpResult.TotalRampUpTime!.Value, UnitGroupId.TIME))
            : new NumericOutputValue(_emptyValue, UnitGroupId.TIME, NotAvailable, UnitId.s);

        public NumericOutputValue RampDownTime => _rampUpResult?.TotalRampDownTime.HasValue == true && !HideCalculatedTimeAndPower
            ? new NumericOutputValue(
                new SZDouble(_rampUpResult.TotalRampDownTime!.Value),
                UnitGroupId.TIME,
                string.Empty,
                UnitGlobalization.GetOptimalUnitForOneValue(_rampUpResult.TotalRampDownTime!.Value, UnitGroupId.TIME))
            : new NumericOutputValue(_emptyValue, UnitGroupId.TIME, NotAvailable, UnitId.s);

        /// <summary>
        /// Speed is always shown in rev_per_min and ignores the hide flag, unlike times and powers.
        /// </summary>
        public NumericOutputValue MaxMotorSpeed => _rampUpResult is not null ? new NumericOutputValue(
            new SZDouble(_rampUpResult.MaxRampUpSpeed),
            UnitGroupId.SPEED,
            string.Empty,
            UnitId.rev_per_min) : new NumericOutputValue();

        /// <summary>
        /// Both inertia properties pass the same internal and external pair to
        /// GetOptimalUnitForValues, so they get the unit chosen for the pair.
        /// </summary>
        public NumericOutputValue MotorInertia => _rampUpResult is not null ? new NumericOutputValue(
            new SZDouble(_rampUpResult.InternalInertia),
            UnitGroupId.INERTIA,
            string.Empty,
            UnitGlobalization.GetOptimalUnitForValues(_rampUpResult.InternalInertia, _rampUpResult.ExternalInertia, UnitGroupId.INERTIA)) : new NumericOutputValue();

        /// <summary>
        /// Same unit rule as MotorInertia, showing the external value.
        /// </summary>
        public NumericOutputValue LoadInertiaAtMotorShaft => _rampUpResult is not null ? new NumericOutputValue(
            new SZDouble(_rampUpResult.ExternalInertia),
            UnitGroupId.INERTIA,
            string.Empty,
            UnitGlobalization.GetOptimalUnitForValues(_rampUpResult.InternalInertia, _rampUpResult.ExternalInertia, UnitGroupId.INERTIA)) : new NumericOutputValue();

        /// <summary>
        /// Same conditions as the times; the fallback unit is kW.
        /// </summary>
        public NumericOutputValue MaxPowerRampUp => _rampUpResult?.MaxPowerRampUp.HasValue == true && !HideCalculatedTimeAndPower
            ? new NumericOutputValue(
                new SZDouble(_rampUpResult.MaxPowerRampUp!.Value),
                UnitGroupId.POWER,
                string.Empty,
                UnitGlobalization.GetOptimalUnitForOneValue(_rampUpResult.MaxPowerRampUp!.Value, UnitGroupId.POWER))
            : new NumericOutputValue(_emptyValue, UnitGroupId.POWER, NotAvailable, UnitId.kW);

        public NumericOutputValue MaxPowerRampDown => _rampUpResult?.MaxPowerRampDown.HasValue == true && !HideCalculatedTimeAndPower
            ? new NumericOutputValue(
                new SZDouble(_rampUpResult.MaxPowerRampDown!.Value),
                UnitGroupId.POWER,
                string.Empty,
                UnitGlobalization.GetOptimalUnitForOneValue(_rampUpResult.MaxPowerRampDown!.Value, UnitGroupId.POWER))
            : new NumericOutputValue(_emptyValue, UnitGroupId.POWER, NotAvailable, UnitId.kW);

        /// <summary>
        /// Infeed powers follow the same has-value and hide rules as the motor-side powers.
        /// </summary>
        public NumericOutputValue MaxInfeedPowerRampUp =>
            _rampUpResult?.MaxInfeedPowerRampUp.HasValue == true && !HideCalculatedTimeAndPower
                ? new NumericOutputValue(
                    new SZDouble(_rampUpResult.MaxInfeedPowerRampUp!.Value),
                    UnitGroupId.POWER,
                    string.Empty,
                    UnitGlobalization.GetOptimalUnitForOneValue(_rampUpResult.MaxInfeedPowerRampUp!.Value, UnitGroupId.POWER))
                : new NumericOutputValue(_emptyValue, UnitGroupId.POWER, NotAvailable, UnitId.kW);

        public NumericOutputValue MaxInfeedPowerRampDown =>
            _rampUpResult?.MaxInfeedPowerRampDown.HasValue == true && !HideCalculatedTimeAndPower
                ? new NumericOutputValue(
                    new SZDouble(_rampUpResult.MaxInfeedPowerRampDown!.Value),
                    UnitGroupId.POWER,
                    string.Empty,
                    UnitGlobalization.GetOptimalUnitForOneValue(_rampUpResult.MaxInfeedPowerRampDown!.Value, UnitGroupId.POWER))
                : new NumericOutputValue(_emptyValue, UnitGroupId.POWER, NotAvailable, UnitId.kW);

        /// <summary>
        /// Set only by Update, so it reads false until the first Update.
        /// </summary>
        public bool MotorIsNonGeared { get; private set; }
    }
}
