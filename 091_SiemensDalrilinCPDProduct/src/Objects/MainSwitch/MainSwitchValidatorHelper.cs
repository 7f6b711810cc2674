/*
 * Decides whether a stored main switch selection still fits its infeed, and brings main switch
 * current and breaking capacity values up to date. MainSwitchNotValid chooses the IEC or UL
 * variant of four checks by the infeed model's type: voltage, short-circuit capacity, rated
 * current and panel temperature. It stops at the first check that reports a problem. The
 * Is…Changed helpers both test and correct. When they return true they have already written the
 * new value into the model, in memory only; nothing here writes to the graph.
 */
using System;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch
{
    internal static class MainSwitchValidatorHelper
    {
        public static bool MainSwitchNotValid(IMainSwitch mainSwitch, InfeedBaseModel infeedModel, ICpdDataProvider cpdDataProvider, ICpdMainCircuitEnvironments mainCircuitEnvironments)
        {
            if (infeedModel is InfeedIecModel infeedIecModel)
            {
                // Because of ||, later checks, including the environment temperature lookup, run
                // only if the earlier ones report no problem.
                return IsVoltageChanged(infeedIecModel) ||
                       IsMainSwitchIkmaxNotValid(infeedIecModel) ||
                       IsMainSwitchRatedCurrentNotValid(infeedIecModel, cpdDataProvider) ||
                       IsTemperatureChanged(mainSwitch, infeedIecModel, mainCircuitEnvironments.Iec);
            }
            if (infeedModel is InfeedUlModel infeedUlModel)
            {
                return IsVoltageChanged(infeedUlModel) ||
                       IsMainSwitchIkmaxNotValid(infeedUlModel) ||
                       IsMainSwitchRatedCurrentNotValid(infeedUlModel, cpdDataProvider) ||
                       IsTemperatureChanged(mainSwitch, infeedUlModel, mainCircuitEnvironments.Ul);
            }

            // An infeed of any other type, or a null infeed, counts as not valid.
            return true;
        }

        public static bool IsBreakingCapacityChanged(IMainSwitch mainSwitch, ValueWithUnit infeedSettingsIkMax)
        {
            // Example: a breaking capacity of 50 kA against IkMax 65 kA fails this test, so the
            // switch is raised to 65 kA and true is returned. At 70 kA the method returns false
            // and changes nothing.
            if (mainSwitch?.BreakingCapacity >= infeedSettingsIkMax)
            {
                return false;
            }

            if (mainSwitch != null) mainSwitch.BreakingCapacity = infeedSettingsIkMax;
            return true;
        }

        public static bool IsMainSwitchRatedCurrentChanged(MainSwitchModel mainSwitchModel)
        {
            // Automatic mode demands equality; manual mode only needs the rating to cover the
            // total. Example: manual mode with rating 250 A and total 200 A returns false.
            // Automatic mode with the same values resets the rating to 200 A and returns true.
            // Manual mode at 160 A is also raised to 200 A.
            if (mainSwitchModel.CalculateMainSwitchRatedCurrentAutomatically ?
                    mainSwitchModel.MainSwitchRatedCurrent == mainSwitchModel.FeedersTotalCurrent :
                    mainSwitchModel.MainSwitchRatedCurrent >= mainSwitchModel.FeedersTotalCurrent)
            {
                return false;
            }
            mainSwitchModel.MainSwitchRatedCurrent = mainSwitchModel.FeedersTotalCurrent;
            return true;
        }

        public static bool IsInfeedResultingCurrentChanged(MainSwitchModel mainSwitchModel, ValueWithUnit calculatedResultingCurrent)
        {
            // Manual feeder totals are never overwritten. In automatic mode, a calculated current
            // that differs from the stored total replaces it.
            if (!mainSwitchModel.CalculateFeedersTotalCurrentAutomatically ||
                mainSwitchModel.FeedersTotalCurrent == calculatedResultingCurrent)
            {
                return false;
            }
            mainSwitchModel.FeedersTotalCurrent = calculatedResultingCurrent;
            return true;
        }

        private static bool IsVoltageChanged(InfeedIecModel infeedIecModel)
        {
            if (infeedIecModel?.MainSwitch is MainSwitchIecModel mainSwitchIecModel)
            {
                // IEC compares against the minimum of the nominal voltage range; the UL variant
                // takes its number from CableDataUl.GetVoltage.
                var infeedVoltage = infeedIecModel.InfeedSettings.ElectricalNet.NominalVoltage.Minimum.AsDouble();
                return IsVoltageChangedBase(mainSwitchIecModel, infeedVoltage);
            }
            // A null infeed, or a main switch that is not the matching model type, is treated as
            // changed.
            return true;
        }

        private static bool IsVoltageChanged(InfeedUlModel infeedUlModel)
        {
            if (infeedUlModel?.MainSwitch is MainSwitchUlModel mainSwitchUlModel)
            {
                var infeedVoltage = CableDataUl.GetVoltage(infeedUlModel.InfeedSettings.ElectricalNet.NominalVoltage);
                return IsVoltageChangedBase(mainSwitchUlModel, infeedVoltage);
            }
            return true;
        }

        private static bool IsTemperatureChanged(IMainSwitch mainSwitch, InfeedIecModel infeedIecModel, ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec)
        {
            var msTemperature = mainCircuitEnvironmentIec.GetDefaultOrHighestTemperatureForInfeed(infeedIecModel);
            // Compares the mainSwitch argument, not infeedIecModel.MainSwitch. Any difference at
            // all counts as changed.
            return Math.Abs(mainSwitch.SelectedMainSwitchDeviceProperties.TemperatureInsidePanel - msTemperature) > 0;
        }

        private static bool IsTemperatureChanged(IMainSwitch mainSwitch, InfeedUlModel infeedUlModel, ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl)
        {
            var msTemperature = mainCircuitEnvironmentUl.GetDefaultOrHighestTemperatureForInfeed(infeedUlModel);
            return Math.Abs(mainSwitch.SelectedMainSwitchDeviceProperties.TemperatureInsidePanel - msTemperature) > 0;
        }

        private static bool IsMainSwitchIkmaxNotValid(InfeedIecModel infeedIecModel)
        {
            if (infeedIecModel?.MainSwitch is MainSwitchIecModel mainSwitchIecModel)
            {
                // Either side can become null through ?.; the lifted < then yields false, so
                // missing data does not mark the switch invalid.
                var shortCircuitCapacity = infeedIecModel.InfeedSettings?.IkMax.AsDouble();
                var mainSwitchShortCircuitCapacity
                    = mainSwitchIecModel.SelectedMainSwitchDeviceProperties?.ShortCircuitOrBreakingCapacity;

                return IsMainSwitchIkmaxNotValidBase(shortCircuitCapacity, mainSwitchShortCircuitCapacity);
            }
            return true;
        }

        private static bool IsMainSwitchIkmaxNotValid(InfeedUlModel infeedUlModel)
        {
            if (infeedUlModel?.MainSwitch is MainSwitchUlModel mainSwitchUlModel)
            {
                var shortCircuitCapacity = infeedUlModel.InfeedSettings?.IkMax.AsDouble();
                var mainSwitchShortCircuitCapacity = mainSwitchUlModel.SelectedMainSwitchDeviceProperties?.ShortCircuitOrBreakingCapacity;

                return IsMainSwitchIkmaxNotValidBase(shortCircuitCapacity, mainSwitchShortCircuitCapacity);
            }
            return true;
        }

        private static bool IsMainSwitchRatedCurrentNotValid(InfeedIecModel infeedIecModel, ICpdDataProvider cpdDataProvider)
        {
            if (infeedIecModel?.MainSwitch is MainSwitchIecModel mainSwitchIecModel)
            {
                // A null data provider passes null as the calculated current, which the base check
                // treats as not positive.
                return IsMainSwitchRatedCurrentNotValidBase(mainSwitchIecModel.CalculateFeedersTotalCurrentAutomatically,
                                                            mainSwitchIecModel.FeedersTotalCurrent,
                                                            cpdDataProvider?.GetInfeedResultingCurrent(infeedIecModel));
            }
            return true;
        }

        private static bool IsMainSwitchRatedCurrentNotValid(InfeedUlModel infeedUlModel, ICpdDataProvider cpdDataProvider)
        {
            if (infeedUlModel?.MainSwitch is MainSwitchUlModel mainSwitchUlModel)
            {
                // Unlike IEC, the UL resulting current also depends on the main switch type.
                return IsMainSwitchRatedCurrentNotValidBase(mainSwitchUlModel.CalculateFeedersTotalCurrentAutomatically,
                    mainSwitchUlModel.FeedersTotalCurrent,
                    cpdDataProvider?.GetInfeedResultingCurrent(infeedUlModel, mainSwitchUlModel.SwitchTypeMain));
            }
            return true;
        }

        private static bool IsVoltageChangedBase(IMainSwitch mainSwitch, double infeedVoltage)
        {
            // Exact comparison: 400 against 400 gives false, and 400 against 415 gives true.
            return Math.Abs(mainSwitch.SelectedMainSwitchDeviceProperties.Voltage - infeedVoltage) > 0;
        }

        private static bool IsMainSwitchIkmaxNotValidBase(double? shortCircuitCapacity, double? mainSwitchShortCircuitCapacity)
        {
            // Example: a device capacity of 50 against an infeed value of 65 is invalid; 65
            // against 65 is not.
            return (mainSwitchShortCircuitCapacity < shortCircuitCapacity);
        }

        private static bool IsMainSwitchRatedCurrentNotValidBase(bool calculateFeedersTotalCurrentAutomatically, ValueWithUnit feedersTotalCurrent, ValueWithUnit calculatedResultingCurrent)
        {
            // Manual mode always passes this check. In automatic mode the stored total must equal
            // the calculated current, and the calculated value must be above zero. A null or 0 A
            // result gives !(false), which means invalid.
            return calculateFeedersTotalCurrentAutomatically &&
                   (feedersTotalCurrent != calculatedResultingCurrent ||
                    !(calculatedResultingCurrent?.AsDouble() > 0));
        }
    }
}
