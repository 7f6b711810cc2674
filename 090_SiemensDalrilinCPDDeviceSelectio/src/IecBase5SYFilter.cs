/*
 * Selects 5SY miniature circuit breakers for IEC feeders. SelectDevice checks the rated current,
 * sets the article-number search space on MlfbHandler and passes feeder arguments to
 * SelectProtectionDevice. SelectProtectionDevice rebuilds the shared FilterHandler criteria from
 * poles, tripping characteristic, temperature, voltage and short-circuit current, and calls
 * SelectMlfbs only when no failure reason was logged. CreateResult then wraps each returned
 * article number. Voltage and poles are pushed into the ResultComparer just before the search, so
 * the results can be sorted.
 */
using System.Collections.Generic;
using System.Globalization;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Base class for IEC MCBs 5SY.
    /// </summary>
    public class IecBase5SYFilter : Base5SYFilter
    {
        public override IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, CultureInfo culture, out DeviceFilterLog filterLog, out IList<string> mlfbResults)
        {
            // A null argument set or a rated current of zero or less is rejected before any state
            // is touched.
            if (inputArgs == null || inputArgs.RatedCurrent <= 0)
            {
                throw new System.ArgumentException("RatedCurrent is missing");
            }

            var result = new List<IDeviceFilterResult>();
            mlfbResults = new List<string>();
            // These are what the caller gets when the arguments are not feeder arguments: an empty
            // result list, no article numbers and a log with no search run.
            filterLog = new DeviceFilterLog(PmdProductGroup.Pmd5SY, culture);

            if (inputArgs is FeederDeviceFilterInputArgs args)
            {
                // A supplied search space replaces the one on the shared handler; without one, the
                // handler is filled from the 5SY pattern, so the search space is set on every
                // call.
                if (mlfbSearchSpace != null) { MlfbHandler.SearchSpace = mlfbSearchSpace; }
                else { MlfbHandler.Set(Services, "^5SY.....$"); }

                // The log produced by SelectProtectionDevice replaces the default one created
                // above.
                mlfbResults = this.SelectProtectionDevice(args, culture, out filterLog);
                if (mlfbResults != null)
                {
                    foreach (var mlfb in mlfbResults)
                    {
                        var filterResult = this.CreateResult(mlfb, inputArgs);
                        result.Add(filterResult);
                    }
                }
            }

            return result;
        }

        public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
        {
            // A null argument also lands here, and the message then shows no type name.
            if (inputArgs is not FeederDeviceFilterInputArgs args) { throw new System.ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}"); }

            return new Base5SYFilterResult(mlfb, args.TemperatureInsidePanel, args.Poles);
        }
        public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
        {
            // Unlike CreateResult, there is no type check here; any BaseInputArgs is passed on.
            return new IecFeederFilterResult(inputArgs);
        }

        protected virtual IList<string> SelectProtectionDevice(
            FeederDeviceFilterInputArgs inputArgs, CultureInfo culture, out DeviceFilterLog filterLog)
        {
            IList<string> mlfbs = new List<string>();
            filterLog = new DeviceFilterLog(PmdProductGroup.Pmd5SY, culture);

            if (inputArgs is not null && (int)inputArgs.Voltage > 0)
            {
                // The criteria list lives on the handler, so it is replaced before each build;
                // otherwise criteria from an earlier selection would still narrow this one.
                this.FilterHandler.Filters = new List<IFilterCriteria>();

                // add specific stuff depending on arguments
                if (inputArgs.TrippingClass is TrippingCharacteristicClass v)
                {
                    this.FilterHandler.AddEnum(PmdName.TrippingCharacteristic, PmdCompareCondition.Equal, v);
                }

                // Poles are matched twice, by their count and by their pole design.
                this.FilterHandler.AddInt(PmdName.NumberOfPoles, PmdCompareCondition.Equal, BaseDeviceData.GetNumberOfPoles(inputArgs.Poles));
                this.FilterHandler.AddEnum(PmdName.PoleDesign, PmdCompareCondition.Equal, inputArgs.Poles);

                var nameForTemperature = Base5SYFilter.m_DeviceData5SY.GetPmdNameForRatedCurrent(inputArgs.TemperatureInsidePanel, true);
                // A zero name means there is no rated-current column for this panel temperature.
                // The reason is logged and the filter below is still added, but the search at the
                // end is skipped.
                if (nameForTemperature == 0)
                {
                    filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, "5SY",
                                                       inputArgs.TemperatureInsidePanel);
                }
                this.FilterHandler.AddDouble(nameForTemperature, PmdCompareCondition.SmallestOfGreaterOrEqual, inputArgs.RatedCurrent);

                // Above the multi-phase maximum, no voltage or breaking-capacity criterion is
                // added; the logged reason alone stops the search.
                if ((int)inputArgs.Voltage > DeviceData5SY.MaximumVoltageMultiPhase)
                {
                    var effectiveVoltage = inputArgs.Voltage.EffectiveVoltage;
                    filterLog.FailureReasons.AddReason(ReasonNoResult.VoltageNotSupportedByProductGroup,
                                                        "5SY", effectiveVoltage, DeviceData5SY.MaximumVoltageMultiPhase);
                }
                else if (inputArgs.Poles == Poles.Two || inputArgs.Poles == Poles.Three)
                {
                    // Two- and three-pole devices are checked against the single-phase 230 V rating
                    // and the single-pole short-circuit current (kA), whatever voltage was entered.
                    this.FilterHandler.AddInt(PmdName.VoltageOnePhaseAC, PmdCompareCondition.GreaterOrEqual, 230);
                    // The current is divided by 1000 and rounded up, so 4200 gives 4.2 and then 5.
                    this.FilterHandler.AddInt(PmdName.ShortCircuitBreakingCapacityIcnEn60898,
                                               PmdCompareCondition.SmallestOfGreaterOrEqual, (int)System.Math.Ceiling(inputArgs.Ikmax1Pole / 1000));
                }
                else
                {
                    this.FilterHandler.AddInt(PmdName.VoltageMultiPhaseAC, PmdCompareCondition.GreaterOrEqual, (int)inputArgs.Voltage);
                    // The three-pole current uses the same conversion: 6000 gives 6 and 6001 gives
                    // 7.
                    this.FilterHandler.AddInt(PmdName.ShortCircuitBreakingCapacityIcnEn60898,
                                               PmdCompareCondition.SmallestOfGreaterOrEqual, (int)System.Math.Ceiling(inputArgs.Ikmax3Pole / 1000));
                }

                //Ambient temperature of electrical control cabinet
                this.FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel);

                // If the comparer set on this filter is not a ResultComparer5SY, these casts throw
                // InvalidCastException.
                if (!filterLog.FailureReasons.HasFailureReason)
                {
                    // Voltage and Poles are required for sorting
                    ((ResultComparer5SY)this.ResultComparer).Voltage = (int)inputArgs.Voltage;
                    ((ResultComparer5SY)this.ResultComparer).Poles = inputArgs.Poles;

                    mlfbs = this.SelectMlfbs(ref filterLog, culture);
                }
            }

            // The list is empty when the arguments are null, the voltage is zero or less, or a
            // failure reason was logged.
            return mlfbs;
        }
    }
}
