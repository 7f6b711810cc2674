/*
 * Derives the rated current, in amperes, that a feeder's load draws for further sizing. Get reads
 * the load type of the feeder's associated load and hands off to one private method per group of
 * load types; each returns a double that Get passes back unchanged. Motor results are rounded to
 * two decimals. The power-supply and user-defined paths may raise the user's configured rating to
 * a device's minimum overload current, looked up by order-number prefix.
 */
#nullable enable
using System;
using System.Linq;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.Sts.AppContainer.API.Model;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;

namespace Siemens.Dalrilin.CPD.Product
{
    public static class GetRatedCurrent
    {
        public static double Get(ICpdFeeder feeder)
        {
            ArgumentValidator.AssertNotNull(feeder, nameof(feeder));

            double iI2;
            var load = feeder.AssociatedLoad;
            ArgumentValidator.AssertNotNull(load, nameof(load));

            // Any load type not listed below reaches the default branch and throws
            // NotSupportedException naming that type.
            switch (load.LoadType)
            {
                case CpdElectricalLoadType.MotorSinamicsControlled:
                case CpdElectricalLoadType.UserDefinedLoadVfd:
                    iI2 = GetRatedCurrentForSinamics(load);
                    break;

                case CpdElectricalLoadType.UserDefinedLoad:
                case CpdElectricalLoadType.UserDefinedLoadResistive:
                case CpdElectricalLoadType.UserDefinedLoadMotor:
                case CpdElectricalLoadType.UserDefinedLoadInductive:
                case CpdElectricalLoadType.UserDefinedLoadCapacitive:
                case CpdElectricalLoadType.UserDefinedLoadSoftstart:
                    iI2 = GetRatedCurrentForUserDefinedLoad(feeder, load);
                    break;

                case CpdElectricalLoadType.PowerSupply:
                    iI2 = GetRatedCurrentForPowerSupply(feeder);
                    break;

                case CpdElectricalLoadType.PowerSocket:
                case CpdElectricalLoadType.MotorDirectlySwitched:
                    iI2 = GetRatedCurrentForMotorDirect(feeder);
                    break;

                case CpdElectricalLoadType.MotorSoftStarted:
                    iI2 = GetRatedCurrentForMotorSoftStarted(feeder);
                    break;

                default:
                    throw new NotSupportedException("GetRatedCurrent: does not support load type" + load.LoadType.ToString());

            }

            return iI2;
        }

        /// <summary>
        /// Only current-limited soft starting is handled; otherwise it throws. The motor's rated
        /// current is scaled by its service factor. With more than one start per hour, the
        /// square-mean current over the start-and-run cycle is also computed, and the larger of the
        /// two, rounded to two decimals, is returned.
        /// </summary>
        private static double GetRatedCurrentForMotorSoftStarted(ICpdFeeder feeder)
        {
            var addFunctions = feeder.AssociatedLoad.StsSimulationState.AdditionalFunctions;
            var motorState = feeder.AssociatedLoad.StsSimulationState.MotorState;
            var appParameters = feeder.AssociatedLoad.StsSimulationState.ApplicationParameters;
            double ratedCurrMotorServiceFactored;
            double squareMeanMotorCur = 0;

            if (appParameters.IsCurrentLimiting == true)
            {
                ratedCurrMotorServiceFactored = motorState.RatedCurrent * GetStsServiceFactorAsDouble.Get(motorState.UsedServiceFactor);

                // With one start per hour or fewer the square mean stays 0, so Math.Max returns
                // the service-factored current.
                if (addFunctions.NumberOfStartsPerHour > 1)
                {
                    int numOfStartsPerHour = MathExtensions.RoundToInt(addFunctions.NumberOfStartsPerHour);
                    double realStartingTime = feeder.AssociatedLoad.StsAppContainer.GetNumericElementValue(Constants.SoftStarter_ElementId_RealStartingTime);
                    double startingFactor = appParameters.CurrentLimiting.RelativeStartingCurrentLimit;
                    // OnPeriod is a percentage, so 60 becomes a duty cycle of 0.6.
                    double motorDutyCycle = addFunctions.OnPeriod / 100;
                    squareMeanMotorCur = GetSquareMeanMotorCurrent.Get(
                        ratedCurrentMotor: ratedCurrMotorServiceFactored,
                        numOfStartsPerHour: numOfStartsPerHour,
                        startingFactor: startingFactor,
                        startingTime: realStartingTime,
                        factorMotorDutyCycle: motorDutyCycle);
                }
            }
            else
                throw new NotSupportedException("StartingCurrent cannot be retrieved when CurrentLimiting is disabled!");

            return Math.Round(Math.Max(ratedCurrMotorServiceFactored, squareMeanMotorCur), 2);//note: 2 decimal places are enough for an ampere value!
        }

        /// <summary>
        /// Only IEC feeders are supported; others throw. In continuous operation the load's own
        /// current is used, and in any other operating mode the highest thermal current of the load
        /// group is taken; the result is rounded to two decimals.
        /// </summary>
        private static double GetRatedCurrentForMotorDirect(ICpdFeeder feeder)
        {
            double maxThermalNomCurrent = 0;

            if (feeder is IFeederIec iecFeeder)
            {
                var load = iecFeeder.AssociatedLoad;
                //nominal current by user parameter
                if (load.OperatingMode == MotorOperatingMode.Continuous)
                {
                    maxThermalNomCurrent = load.Current.GetDouble(Unit.Ampere);
                }
                //nominal current by load
                else
                {

                    maxThermalNomCurrent = LoadGroupHelper.GetMaxThermalCurrent(load);
                }
            }
            else
            {
                throw new NotSupportedException("GetRatedCurrentForMotorDirect cannot be determined correctly");
            }
            return Math.Round(maxThermalNomCurrent, 2);
        }

        private static double GetRatedCurrentForPowerSupply(ICpdFeeder feeder)
        {
            // The user's configured rating is the result unless the short-circuit device's order
            // number starts with 3RV2, compared case-insensitively.
            double ratedCurrentOfSelected = feeder.UserDefinedConfig.RatedCurrentOfSelectedProtectionDevice;
            string mlfb = feeder.ShortCircuitProtectionDevice.OrderNumber;

            //3RV2 -> Ir = max(Ir_CB, Icont)
            if (mlfb.StartsWith("3RV2", StringComparison.InvariantCultureIgnoreCase))
            {
                // For 3RV2 the result is the larger of the device's minimum overload setting and
                // the load current; for example, a 6 A minimum with a 4.5 A load gives 6 A.
                ratedCurrentOfSelected = Math.Max(new DeviceData3RV().GetOverloadCurrentMin(mlfb), feeder.AssociatedLoad.Current.AsDouble());
            }

            //finally return value
            return ratedCurrentOfSelected;
        }

        /// <summary>
        /// Starts from the user's configured rating and replaces it only when a minimum overload
        /// current above zero is found for a 3RV2 or 3VA order number; other prefixes keep the
        /// configured rating.
        /// </summary>
        private static double GetRatedCurrentForUserDefinedLoad(ICpdFeeder feeder, ICpdElectricalLoad load)
        {
            double ratedCurrentOfSelected = feeder.UserDefinedConfig.RatedCurrentOfSelectedProtectionDevice;
            string mlfb = feeder.ShortCircuitProtectionDevice.OrderNumber;
            double minOverloadCurrent = 0;

            if (mlfb.StartsWith("3RV2", StringComparison.InvariantCultureIgnoreCase))
            {
                minOverloadCurrent = new DeviceData3RV().GetOverloadCurrentMin(mlfb);
            }
            else if (mlfb.StartsWith("3VA", StringComparison.InvariantCultureIgnoreCase))
            {
                minOverloadCurrent = new DeviceData3VA().GetOverloadCurrentMin(mlfb);
            }

            if (minOverloadCurrent > 0)
            {
                // Example: a 3VA minimum of 10 A and a 12 A load give 12 A.
                ratedCurrentOfSelected = Math.Max(minOverloadCurrent, load.Current.GetDouble(Unit.Ampere));
                //2298 and if Ter2 is used to determine CB
                if (!feeder.UserDefinedConfig.IsRatedCurrentDeterminedByLoad)
                {
                    // When the rating is not set by the load, the configured maximum rating of the
                    // short-circuit device takes the place of the load current in the comparison,
                    // so the load current plays no part.
                    ratedCurrentOfSelected = Math.Max(minOverloadCurrent, feeder.UserDefinedConfig.MaxRatedCurrentOfShortCircuitProtectionDevice);
                }
            }

            return ratedCurrentOfSelected;
        }

        /// <summary>
        /// Variable-speed loads use the cable-dimensioning current given by the Sinamics load data,
        /// with no rounding.
        /// </summary>
        private static double GetRatedCurrentForSinamics(ICpdElectricalLoad load)
        {
            var sinamicsCurrentForCableDimension = load.SinamicsLoad.CurrentForCabledimVfd;
            return sinamicsCurrentForCableDimension;
        }
    }
}
