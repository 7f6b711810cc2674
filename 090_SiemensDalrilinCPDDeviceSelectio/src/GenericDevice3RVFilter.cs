namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    using System.Collections.Generic;
    using System.Globalization;

    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.PmdDataLib.Common;

    /// <summary>
    /// Generic 3RV device filter.
    /// </summary>
    public class GenericDevice3RVFilter : IecBase3RVFilter
    {
        /// <summary>
        /// Selects protection device.
        /// </summary>
        /// <param name="inputArgs">Device selector input parameters</param>
        /// <param name="culture">Egdetail for culture, inside of the feeder is choosen</param>
        /// <param name="filterLog">Log with info, if there is restriction is the selection algorithm</param>
        /// <returns>Returns a list of siriusproduct protection devices</returns>
        protected override IList<string> SelectProtectionDevice(FeederDeviceFilterInputArgs inputArgs, CultureInfo culture, out DeviceFilterLog filterLog)
        {
            IList<string> result = new List<string>();

            // Report all filter or failure reasons if something goes wrong.
            filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3RV);

            if (inputArgs != null)
            {
                // Init filter handler (needed, if you want to run filtering several times without all filters being reset)
                FilterHandler.Filters = new List<IFilterCriteria>();
                
                switch (inputArgs.ProtectionDeviceType)
                {
                    case ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23:
                        {
                            FilterHandler.AddBool(PmdName.Common_IsFuseLess, PmdCompareCondition.Equal, true);
                            break;
                        }

                    case ShortCircuitProtectionDeviceType.Fuse_gG:
                        {
                            FilterHandler.AddBool(PmdName.Common_HasInternalFuse, PmdCompareCondition.Equal, true);
                            break;
                        }

                    case ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20:
                        {
                            FilterHandler.AddEnum(PmdName.Application, PmdCompareCondition.Equal, Application3RV.MotorProtection);
                            break;
                        }
                }

                // The rated voltage must be at least the effective voltage for the chosen pole
                // count.
                FilterHandler.AddInt(PmdName.Voltage, PmdCompareCondition.GreaterOrEqual, inputArgs.Voltage.GetEffectiveVoltage(inputArgs.Poles));

                var voltage = (int)inputArgs.Voltage;

                // Check breaking capacity
                var pmdMapBreakingCapacity = m_DeviceData3RV.GetPmdNamesForBreakingCapacityIec(voltage, inputArgs.Poles);
                // Without breaking capacity columns for this voltage, or with a voltage of zero or
                // less, a failure reason is logged and no MLFBs are selected.
                if (pmdMapBreakingCapacity.Count > 0 && voltage > 0)
                {
                    // Ikmax3Pole is rounded up to the next integer before the compare, for example
                    // 15.2 becomes 16.
                    FilterHandler.AddInt(pmdMapBreakingCapacity, PmdCompareCondition.GreaterOrEqual, (int)System.Math.Ceiling(inputArgs.Ikmax3Pole));
                }
                else
                {
                    filterLog.FailureReasons.AddReason(ReasonNoResult.VoltageNotSupportedByProductGroup, "3RV", inputArgs.Voltage);
                }

                // If no value has been selected for temperature inside panel, not further filter criteria is set and no result is expected.
                var pmdName = m_DeviceData3RV.GetPmdNameForRatedCurrent(inputArgs.TemperatureInsidePanel, true);
                // A default PmdName means the panel temperature is not supported, which is logged
                // as a failure.
                if (pmdName != default(PmdName))
                {
                    // Used fora motor starter protectors, devices which need a lower and upper rated current filter.
                    if (BaseDeviceData.IsMotorStarterProtector(inputArgs.ProtectionDeviceType))
                    {
                        FilterHandler.AddDouble(PmdName.OverloadCurrentMin, PmdCompareCondition.SmallerOrEqual, inputArgs.RatedCurrent);

                        FilterHandler.AddDouble(PmdName.OverloadCurrentMax, PmdCompareCondition.GreaterOrEqual, inputArgs.RatedCurrent);

                        // Motor starter protectors need the rated current inside their lower and
                        // upper limits, plus a custom check that uses the current and the panel
                        // temperature.
                        FilterHandler.AddFilter(pmdName, PmdCompareCondition.Custom, new List<object> { inputArgs.RatedCurrent, inputArgs.TemperatureInsidePanel }, DoRatedCurrentFilter);
                    }
                    else
                    {
                        // Other devices keep only the smallest rated current that is greater than
                        // or equal to the requested current.
                        FilterHandler.AddDouble(pmdName, PmdCompareCondition.SmallestOfGreaterOrEqual, inputArgs.RatedCurrent);
                    }
                }
                else
                {
                    filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, "3RV", inputArgs.TemperatureInsidePanel);
                }

                // Only two-pole requests pass, and any other pole count blocks selection through a
                // failure reason.
                if (inputArgs.Poles != Poles.Two)
                {
                    filterLog.FailureReasons.AddReason(ReasonNoResult.PoleCountNotAvailableInProductGroup, "3RV", inputArgs.Poles);
                }

                FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel);
                // The filters are applied only when no failure reason was logged above, and
                // otherwise an empty list is returned.
                if (!filterLog.FailureReasons.HasFailureReason)
                {
                    result = SelectMlfbs(ref filterLog, culture);
                }
            }

            return result;
        }
    }
}
