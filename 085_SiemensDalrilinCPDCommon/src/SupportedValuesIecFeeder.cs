/*
 * Fixed tables of allowed choices and defaults for an IEC feeder: voltages, short-circuit ratings,
 * efficiency classes, overload settings and control voltages. Power and rated-current lists are
 * pulled from IecConstants for a given voltage and efficiency class. The minimum and maximum rated
 * current are computed from power and voltage using the extreme power-factor and efficiency
 * values. Overload protection choices and their default depend on the start type.
 */
using Cyravex.Plugin.Product;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using System;
using System.Collections.Generic;
using System.Linq;
using StartType = Cyravex.Plugin.Product.LoadFeeder.StartType;
namespace Siemens.Dalrilin.CPD.Common
{
    public static class SupportedValuesIecFeeder
    {
        public static IEnumerable<int> GetMainCircuitVoltages()
        {
            return new int[] { 400, 500, 690 };
        }
        /// <summary>
        /// Each fixed default in this class is a member of its list: 400 here, then 50000, Ie3,
        /// Class10 and 24.
        /// </summary>
        public static int GetDefaultMainCircuitVoltage()
        {
            return 400;
        }
        public static IEnumerable<double> GetPowers(int voltage, MotorEfficiencyClass motorEfficiencyClass)
        {
            // Distinct keeps each power once even if several pairs carry it; GetRatedCurrents does
            // the same for currents.
            return IecConstants.GetPowerCurrentPairsFromVoltage(voltage, motorEfficiencyClass).Select(pair => (double)pair.Power).Distinct();
        }
        public static double GetDefaultPower(int voltage, double current, MotorEfficiencyClass motorEfficiencyClass)
        {
            return IecConstants.GetDefaultPower(voltage, current, motorEfficiencyClass);
        }
        public static IEnumerable<double> GetRatedCurrents(int voltage, MotorEfficiencyClass motorEfficiencyClass)
        {
            return IecConstants.GetPowerCurrentPairsFromVoltage(voltage, motorEfficiencyClass).Select(pair => pair.Current).Distinct();
        }
        public static double GetDefaultRatedCurrent(int voltage, double power, MotorEfficiencyClass motorEfficiencyClass)
        {
            // The power is rounded to a whole number because the lookup takes an int, using
            // banker's rounding (7.5 becomes 8, 2.5 becomes 2). When no default current is found,
            // DefaultIfEmpty supplies 0, so Min returns 0 instead of throwing.
            return IecConstants.GetDefaultCurrents(voltage, (int)Math.Round(power), motorEfficiencyClass).DefaultIfEmpty().Min();
        }
        public static double GetMinimumRatedCurrent(int voltage, double power)
        {
            // Voltage 0 returns 0 at once; without this check the double division would give
            // infinity rather than a bound.
            if (voltage == 0)
            {
                return 0;
            }
            // The largest power factor and efficiency make the denominator largest, giving the
            // smallest plausible current; rounding up to two decimals keeps the bound from falling
            // below the computed value.
            return MathExtensions.RoundUp(power / (voltage * Constants.ChainingFactor * IecConstants.CosPhi.Maximum * IecConstants.EfficiencyFactor.Maximum), 2);
        }
        public static double GetMaximumRatedCurrent(int voltage, double power)
        {
            if (voltage == 0)
            {
                return 0;
            }
            // Mirror of the minimum: the smallest factors give the largest current, and rounding
            // down keeps the bound from exceeding it.
            return MathExtensions.RoundDown(power / (voltage * Constants.ChainingFactor * IecConstants.CosPhi.Minimum * IecConstants.EfficiencyFactor.Minimum), 2);
        }
        public static IEnumerable<int> GetShortCircuitCurrentRatings()
        {
            return new int[] { 20000, 36000, 50000, 70000, 80000, 100000, 150000 };
        }
        public static int GetDefaultShortCircuitCurrentRating()
        {
            return 50000;
        }
        public static IEnumerable<MotorEfficiencyClass> GetMotorEfficiencyClasses()
        {
            return new[] { MotorEfficiencyClass.Ie2, MotorEfficiencyClass.Ie3 };
        }
        public static MotorEfficiencyClass GetDefaultMotorEfficiencyClass()
        {
            return MotorEfficiencyClass.Ie3;
        }
        public static IEnumerable<CpdOverloadClass> GetOverloadClasses(CpdOverloadProtection overloadProtection)
        {
            var values = new[] { CpdOverloadClass.Class5, CpdOverloadClass.Class10, CpdOverloadClass.Class20, CpdOverloadClass.Class30, CpdOverloadClass.Class40 };
            if (overloadProtection == CpdOverloadProtection.ThermalOverloadRelay)
            {
                values = new[] { CpdOverloadClass.Class5, CpdOverloadClass.Class10, CpdOverloadClass.Class20, CpdOverloadClass.Class30, CpdOverloadClass.Class40 };
            }
            return values;
        }
        public static CpdOverloadClass GetDefaultOverloadClass()
        {
            return CpdOverloadClass.Class10;
        }
        public static StartType GetDefaultStartType()
        {
            return StartType.Direct;
        }
        public static IEnumerable<CpdOverloadProtection> GetOverloadProtections(StartType startType)
        {
            // VFD starts drop InMCB; every other start type gets all five protections.
            var values = new[] { CpdOverloadProtection.InMCB, CpdOverloadProtection.ThermalOverloadRelay, CpdOverloadProtection.ElectronicalOverloadRelay, CpdOverloadProtection.SimocodeProS, CpdOverloadProtection.SimocodeProV };
            if (startType == StartType.VFD)
            {
                values = new[] { CpdOverloadProtection.ThermalOverloadRelay, CpdOverloadProtection.ElectronicalOverloadRelay, CpdOverloadProtection.SimocodeProS, CpdOverloadProtection.SimocodeProV };
            }
            return values;
        }
        public static CpdOverloadProtection GetDefaultOverloadProtection(StartType startType)
        {
            // The default follows the same split, InMCB unless VFD, so it is always in the list
            // GetOverloadProtections returns for that start type.
            var defaultValue = CpdOverloadProtection.InMCB;
            if (startType == StartType.VFD)
            {
                defaultValue = CpdOverloadProtection.ThermalOverloadRelay;
            }
            return defaultValue;
        }
        public static IEnumerable<double> GetControlCircuitVoltages()
        {
            return new double[] { 12, 24, 48, 230 };
        }
        public static double GetDefaultControlCircuitVoltage()
        {
            return 24;
        }
    }
}
