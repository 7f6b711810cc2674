/*
 * Selects ET200SP starter devices for hybrid starter inputs. SelectDevice checks the rated
 * current, sets the MLFB search space, and calls SelectET200SPStarter. That method records range
 * failures, builds the PMD filter list, and runs SelectMlfbs only if no failure reason was
 * recorded. CreateResult then turns each remaining MLFB into a result. ET200SPResultComparer puts
 * larger maximum overload currents first and uses the base comparison on ties. One static device
 * data object serves the comparer and the filter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public abstract class ET200SPStarterFilter : BaseDeviceFilter
    {
        public class ET200SPResultComparer : BaseDeviceFilterResultComparer
        {
            public override int Compare(string x, string y)
            {
                if (x == null)
                    throw new ArgumentNullException(nameof(x));

                if (y == null)
                    throw new ArgumentNullException(nameof(y));

                // Both MLFBs are looked up in the shared static device data. This comparer
                // therefore needs no filter instance.
                double imaxX = m_DeviceDataET200SPStarter.GetOverloadCurrentMax(x);
                double imaxY = m_DeviceDataET200SPStarter.GetOverloadCurrentMax(y);
                int result = 0;

                // The order is descending: for x = 8 A and y = 12 A the result is 1, so x sorts
                // after y.
                if (imaxY > imaxX)
                {
                    result = 1;
                }
                else if (imaxY < imaxX)
                {
                    result = -1;
                }

                if (result == 0)
                {
                    result = base.Compare(x, y);
                }

                return result;
            }
        }

        protected ET200SPStarterFilter()
        {
            ProductGroup = PmdProductGroup.PmdET200SPStarter;
            
            ResultComparer = new ET200SPResultComparer();
        }

        /// <summary>
        /// A single static instance is shared by every filter and comparer of this family.
        /// </summary>
        protected static readonly DeviceDataET200SPStarter m_DeviceDataET200SPStarter = new DeviceDataET200SPStarter();
    }

    public class IecET200SPStarterFilter : ET200SPStarterFilter
    {
        public static string ET200SPName { get; } = PmdProductGroup.PmdET200SPStarter.GetDescription();

        public override IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, CultureInfo culture, out DeviceFilterLog filterLog, out IList<string> mlfbResults)
        {
            // Select Device for ET200SP Starter
            if (inputArgs == null || inputArgs.RatedCurrent <= 0)
            {
                throw new ArgumentException("RatedCurrent is missing");
            }
            var results = new List<IDeviceFilterResult>();
            mlfbResults = new List<string>();
            // This log is kept only for non-hybrid inputs. For those, the method returns an empty
            // results list and an empty MLFB list without error.
            filterLog = new DeviceFilterLog(PmdProductGroup.PmdET200SPStarter);

            HybridStarterFilterInputArgs hybridStarterInputArgs = inputArgs as HybridStarterFilterInputArgs;
            if (hybridStarterInputArgs != null)
            {
                // Set MLFB Search space
                if (mlfbSearchSpace != null)
                {
                    // A supplied search space is used as given. Otherwise the MLFBs matching the
                    // pattern, which begin with 3RK1308, are loaded from the services.
                    MlfbHandler.SearchSpace = mlfbSearchSpace;
                }
                else
                {
                    MlfbHandler.Set(Services, "^3RK1308.*");
                }

                // SELECT
                mlfbResults = SelectET200SPStarter(hybridStarterInputArgs, culture, out filterLog);

                if (mlfbResults != null)
                {
                    foreach (string mlfbResult in mlfbResults)
                    {
                        IDeviceFilterResult result = CreateResult(mlfbResult, inputArgs);
                        results.Add(result);
                    }
                }
            }
            return results;
        }

        public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
        {
            var iecFeederInputArgs = inputArgs as HybridStarterFilterInputArgs;
            if (iecFeederInputArgs == null)
            {
                throw new ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}");
            }

            BaseET200SPStarterFilterResult result = new BaseET200SPStarterFilterResult(mlfb, (int)iecFeederInputArgs.Voltage, iecFeederInputArgs.TemperatureInsidePanel, iecFeederInputArgs.FailSafe);
            // Non-periodic modes keep 1. Periodic mode derives the value from the currents,
            // starting factor, startup time, cycles per hour, on-time percentage and the device
            // rated current.
            result.MaximalSwitchingsPerHour = 1;

            if (iecFeederInputArgs.OperatingMode == MotorOperatingMode.Periodic)
            {
                result.MaximalSwitchingsPerHour = DeviceDataET200SPStarter.GetMaximumSwitchingCycles(iecFeederInputArgs.RatedCurrent, iecFeederInputArgs.CurrentInRunningApp, 
                    iecFeederInputArgs.MotorStartingFactor, iecFeederInputArgs.MotorStartupTime, iecFeederInputArgs.SwitchCyclesPerHour, iecFeederInputArgs.MotorOnPerCycleInPercent, result.RatedCurrent);
            }

            result.RmsMotorCurrent = iecFeederInputArgs.RmsMotorCurrent;

            // The fan MLFB depends on thermal current, panel temperature, mounting position and
            // start type.
            result.MlfbFan = DeviceDataET200SPStarter.GetFanMlfb(iecFeederInputArgs.MaxThermalCurrent, iecFeederInputArgs.TemperatureInsidePanel, iecFeederInputArgs.MountingPosition, iecFeederInputArgs.StartType);
            return result;
        }

        public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
        {
            return new IecFeederFilterResult(inputArgs);
        }

        private IList<string> SelectET200SPStarter(HybridStarterFilterInputArgs inputArgs, CultureInfo culture, out DeviceFilterLog filterLog)
        {
            IList<string> mlfbs = new List<string>();
            // The log carries the culture. A null inputArgs returns this empty log and an empty
            // list.
            filterLog = new DeviceFilterLog(PmdProductGroup.PmdET200SPStarter, culture);

            if (inputArgs != null)
            {
                // Check IEC Range
                if (inputArgs.CableLength > DeviceDataET200SPStarter.MaximumCableLength)
                    filterLog.FailureReasons.AddReason(ReasonNoResult.CableLengthNotSupported, ET200SPName, inputArgs.CableLength, DeviceDataET200SPStarter.MaximumCableLength);
                if ((int)inputArgs.Voltage <= 0 || (int)inputArgs.Voltage > DeviceDataET200SPStarter.MaximumVoltageIec)
                    filterLog.FailureReasons.AddReason(ReasonNoResult.VoltageNotSupportedByProductGroup, ET200SPName, inputArgs.Voltage.EffectiveVoltage, DeviceDataET200SPStarter.MaximumVoltageIec);
                if (inputArgs.InstallationAltitude > DeviceDataET200SPStarter.MaximumAltitude)
                    filterLog.FailureReasons.AddReason(ReasonNoResult.AltitudeNotSupportedByProductGroup, ET200SPName, inputArgs.InstallationAltitude, DeviceDataET200SPStarter.MaximumAltitude);
                // Temperature is checked only when the earlier checks passed, because its limit is
                // derived from altitude and mounting position. A limit of -1000 or below is
                // reported without a value.
                if (!filterLog.FailureReasons.HasFailureReason)
                {
                    int maximumTemperature = DeviceDataET200SPStarter.GetMaximumTemperature(inputArgs.InstallationAltitude, inputArgs.MountingPosition);
                    if (inputArgs.TemperatureInsidePanel > maximumTemperature)
                        filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, ET200SPName, inputArgs.TemperatureInsidePanel, maximumTemperature > -1000 ? maximumTemperature : (int?)null);
                }

                // The filter list is replaced on every call, so no criteria remain from an earlier
                // search.
                FilterHandler.Filters = new List<IFilterCriteria>();

                // Mandatory filters
                FilterHandler.AddDouble(PmdName.OverloadCurrentMin, PmdCompareCondition.SmallerOrEqual, inputArgs.MaxThermalCurrent);
                FilterHandler.AddDouble(PmdName.OverloadCurrentMax, PmdCompareCondition.GreaterOrEqual, inputArgs.MaxThermalCurrent);

                // Derating can add failure reasons, so it runs after the range checks and before
                // the rated current filter is decided.
                double deratedCurrent = GetDeratedCurrentForSelection(inputArgs, filterLog);
                var pmdNameForRatedCurrentIec = ET200SPStarterFilter.m_DeviceDataET200SPStarter.GetPmdNameForRatedCurrent(inputArgs.TemperatureInsidePanel, true);

                // The rated current filter is skipped when a failure is already recorded or no PMD
                // name exists for the panel temperature.
                if (!filterLog.FailureReasons.HasFailureReason && pmdNameForRatedCurrentIec != PmdName.None)
                {
                    FilterHandler.AddDouble(pmdNameForRatedCurrentIec, PmdCompareCondition.GreaterOrEqual, deratedCurrent);
                }

                if (inputArgs.FailSafe)
                {
                    FilterHandler.AddString(PmdName.SafetyIntegrityLevel, PmdCompareCondition.Equal, "SIL 3");
                }
                else
                {
                    FilterHandler.AddString(PmdName.SafetyIntegrityLevel, PmdCompareCondition.EmptyOrNoDataOrEqual,"");
                }

                // Reversing selects reverse starters, and every other start type selects direct
                // starters.
                var productStarter = inputArgs.StartType == StartType.Reversing ? ProductDesignationStarter.ReverseStarter : ProductDesignationStarter.DirectStarter;
                FilterHandler.AddEnum(PmdName.ProductDesignation, PmdCompareCondition.Equal, productStarter);
                var bcsPmdNames = ET200SPStarterFilter.m_DeviceDataET200SPStarter.GetPmdNamesForBreakingCapacityIec((int)inputArgs.Voltage, Poles.One);

                // When the voltage has no breaking capacity names, a voltage failure is recorded,
                // and that failure also prevents selection below.
                if (bcsPmdNames.Count <= 0)
                {
                    filterLog.FailureReasons.AddReason(ReasonNoResult.VoltageNotSupportedByProductGroup, ET200SPName, inputArgs.Voltage);
                }
                else
                {
                    // Ikmax3Pole is rounded up to an integer, for example 2.2 becomes 3, to compare
                    // with the breaking capacity values.
                    FilterHandler.AddInt(bcsPmdNames, PmdCompareCondition.GreaterOrEqual, (int)Math.Ceiling(inputArgs.Ikmax3Pole));
                }
                // The voltage must lie between the device minimum and maximum voltage.
                FilterHandler.AddInt(PmdName.VoltageMin, PmdCompareCondition.SmallerOrEqual, (int)inputArgs.Voltage);
                FilterHandler.AddInt(PmdName.VoltageMax, PmdCompareCondition.GreaterOrEqual, (int)inputArgs.Voltage);
                // The maximum starting current must cover the rated current times the starting
                // factor, for example 10 A x 2 = 20 A.
                FilterHandler.AddDouble(PmdName.MaximumStartingAmpacity, PmdCompareCondition.GreaterOrEqual, inputArgs.RatedCurrent*inputArgs.MotorStartingFactor);
                FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel);

                // The filters are always built, but selection runs only when no failure reason
                // exists; otherwise the empty list is returned.
                if (!filterLog.FailureReasons.HasFailureReason)
                {
                    mlfbs = SelectMlfbs(ref filterLog, culture);
                }
            }
            return mlfbs;
        }

        /// <summary>
        /// Starts from MaxThermalCurrent. It records NoRmsCurrentCalculated when the RMS current is
        /// 0 or less, and RmsToHigh when it exceeds FactorIrmsToIe times the larger of rated and
        /// running current.
        /// </summary>
        private static double GetDeratedCurrentForSelection(HybridStarterFilterInputArgs inputArgs, DeviceFilterLog filterLog)
        {
            double deratedCurrent = inputArgs.MaxThermalCurrent;

            if (inputArgs.RmsMotorCurrent <= 0)
            {
                filterLog.FailureReasons.AddReason(ReasonNoResult.NoRmsCurrentCalculated, ET200SPName);
            }

            var currentForSelection = Math.Max(inputArgs.RatedCurrent, inputArgs.CurrentInRunningApp);

            if (inputArgs.RmsMotorCurrent > DeviceDataET200SPStarter.FactorIrmsToIe * currentForSelection)
            {
                filterLog.FailureReasons.AddReason(ReasonNoResult.RmsToHigh, ET200SPName, inputArgs.RmsMotorCurrent);
            }

            // Derating for installation altitudes above 1000 meters
            if (!filterLog.FailureReasons.HasFailureReason && inputArgs.InstallationAltitude > 1000)
            {
                deratedCurrent /= DeviceDataET200SPStarter.GetDeratingFactorAltitude(inputArgs.InstallationAltitude);
            }

            return deratedCurrent;
        }

    }
}
