using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{


    /// <summary>
    /// Static engineering data and selection rules for the ET200SP electronic motor starter; table
    /// lookups return -1000, -1 or an empty string when the inputs fall outside the tables.
    /// </summary>
    public class DeviceDataET200SPStarter : BaseDeviceData
    {
        /// <summary>
        /// Multiplies the motor's starting factor in the RMS and switching-cycle formulas, so a
        /// starting factor of 6 is treated as 7.2 times rated current.
        /// </summary>
        public const double StartingFactorCatalogFactor = 1.2;

        /// <summary>
        /// Current factor recalculated from 3LD, for the reason that low derating (in comparison to the master table with 1.4 factor)
        /// </summary>
        public const double LoadGroupSumCurrentFactor = 1.125;


        /// <summary>
        /// Current at which the minimal ambient temperature decreases the limit across the current range.
        /// </summary>
        public static IList<double> CurrentsForMinTemperature { get; } = [1, 3, 5, 7, 9];


        /// <summary>
        /// Minimal temperature when the fan is not required for a horizontal mounting position and direct starting limits at the current ranges.
        /// </summary>
        public static IList<int> MinTemperaturesForFanHorizontalDirect { get; } = [45, 45, 40, 35, 30];

        /// <summary>
        /// Minimal temperature when the fan is not required for a vertical mounting position and direct starting limits at the current ranges.
        /// </summary>
        public static IList<int> MinTemperaturesForFanVerticalDirect { get; } = [40, 40, 35, 30, 25];
        /// <summary>
        /// Minimal temperature when the fan is not required for a horizontal mounting position and reversing starting start limits at the current ranges.
        /// </summary>
        public static IList<int> MinTemperaturesForFanHorizontalReverse { get; } = [45, 45, 37, 32, 25];
        /// <summary>
        /// Minimal temperature when the fan is not required for a vertical mounting position and reversing starting start limits at the current ranges.
        /// </summary>
        public static IList<int> MinTemperaturesForFanVerticalReverse { get; } = [40, 40, 32, 27, 20];


        /// <summary>
        /// Current at which the temperature decreases the limit across the current range.
        /// </summary>
        public static IList<double> CurrentsForMaxTemperature { get; } = [1, 3, 5, 7, 9, 10, 12];


        /// <summary>
        /// Maximum temperature for a horizontal mounting position and direct starting limits at the current ranges.
        /// </summary>
        public static IList<int> MaxTemperaturesForHorizontalDirect { get; } = [60, 60, 60, 60, 60, 50, 45];
        /// <summary>
        /// Maximum temperature for a vertical mounting position and direct starting limits at the current ranges.
        /// </summary>
        public static IList<int> MaxTemperaturesForVerticalDirect { get; } = [50, 50, 50, 50, 50, 50, 45];
        /// <summary>
        /// Maximum temperature for a horizontal mounting position and reversing starting start limits at the current ranges.
        /// </summary>
        public static IList<int> MaxTemperaturesForHorizontalReverse { get; } = [60, 60, 60, 60, 55, 50, 45];
        /// <summary>
        /// Maximum temperature for a vertical mounting position and reversing starting start limits at the current ranges.
        /// </summary>
        public static IList<int> MaxTemperaturesForVerticalReverse { get; } = [50, 50, 50, 50, 50, 50, 45];


        /// <summary>
        /// Maximum ambient temperature for a horizontal mounting position for altitude 0 to 2000m.
        /// </summary>
        public static readonly int MaximumAmbientTemperatureHorizontal2000 = 60;
        /// <summary>
        /// Maximum ambient temperature for a horizontal mounting position for altitude 2001 to 3000m.
        /// </summary>
        public static readonly int MaximumAmbientTemperatureHorizontal3000 = 54;
        /// <summary>
        /// Maximum ambient temperature for a horizontal mounting position for altitude 3001 to 4000m.
        /// </summary>
        public static readonly int MaximumAmbientTemperatureHorizontal4000 = 48;


        /// <summary>
        /// Maximum ambient temperature for a vertical mounting position for altitude 0 to 2000m.
        /// </summary>
        public static readonly int MaximumAmbientTemperatureVertical2000 = 50;
        /// <summary>
        /// Maximum ambient temperature for a vertical mounting position for altitude 2001 to 3000m.
        /// </summary>
        public static readonly int MaximumAmbientTemperatureVertical3000 = 45;
        /// <summary>
        /// Maximum ambient temperature for a vertical mounting position for altitude 3001 to 4000m.
        /// </summary>
        public static readonly int MaximumAmbientTemperatureVertical4000 = 40;


        /// <summary>
        /// Maximum current that the max temperature is applicable.
        /// </summary>
        public static readonly int MaximumCurrentForFanRequirement = 9;


        /// <summary>
        /// Maximum voltage for IEC according to manual.
        /// </summary>
        public static readonly int MaximumVoltageIec = 500;


        /// <summary>
        /// Maximum altitude allowed according to manual.
        /// </summary>
        public static readonly int MaximumAltitude = 4000;


        /// <summary>
        /// Maximum cable length according to manual.
        /// </summary>
        public static readonly int MaximumCableLength = 200;



        /// <summary>
        /// Temperature derating when infeeding loadgroups with max 32a.
        /// </summary>
        public static readonly int TemperatureDeratingWithInfeed32A = 10;


        /// <summary>
        /// According to the Technical specifications manual: "The permitted operating currents of the electronic motor starters are defined for control duty type S3 with relative duty factor: 100 s". 
        /// Ie = 1.05 Irms.
        /// </summary>
        public static readonly double FactorIrmsToIe = 1.05;


        /// <summary>
        /// Base unit order numbers are kept without dashes because the load-group checks compare
        /// against the undashed form.
        /// </summary>
        public static readonly string MlfbBuNewGroupStd = "3RK19080AP000AP0";
        public static readonly string MlfbBuContinueGroupStd = "3RK19080AP000DP0";
        public static readonly string MlfbBuNewGroupSafety = "3RK19080AP000GP0";
        public static readonly string MlfbBuContinueGroupSafety = "3RK19080AP000JP0";
        public static readonly string MlfbBuContinueGroupSafetyWithFDIInfeed = "3RK19080AP000KP0";

        public static readonly string MlfbFan = "3RW4928-8VB00";



        public DeviceDataET200SPStarter() : base(PmdProductGroup.PmdET200SPStarter)
        {
        }


        /// <summary>
        /// Up to 40 degrees, or when temperature dependence is off, the starter always reads the
        /// RatedCurrentAt40C value; only above 40 degrees is the base selection used.
        /// </summary>
        public override PmdName GetPmdNameForRatedCurrent(int temperature, bool useTemperatureDependendCurrent)
        {
            PmdName pmdName;
            if (useTemperatureDependendCurrent)
            {
                if (temperature <= 40)
                    pmdName = PmdName.RatedCurrentAt40C;
                else pmdName = base.GetPmdNameForRatedCurrent(temperature, useTemperatureDependendCurrent);
            }
            else pmdName = PmdName.RatedCurrentAt40C;
            return pmdName;
        }

        public double GetOverloadCurrentMax(string mlfb)
        {
            return GetNamedDoubleFromPmd(ProductGroup, mlfb, PmdName.OverloadCurrentMax);
        }

        /// <summary>
        /// Returns the rated current unchanged when any input is out of range or the mode is not
        /// ElectronicStandard, and -1 when the start time does not fit into the on-time of one
        /// cycle.
        /// </summary>
        public static double GetRmsMotorCurrent(double ratedMotorCurrent, MotorOperatingMode operatingMode,
            double actualMotorCurrent, double startingFactor, double timeStartup, int switchingCycles, double dutyCycle)
        {
            double rmsMotorCurrent = ratedMotorCurrent;

            if (ratedMotorCurrent > 0 && actualMotorCurrent > 0 &&
                operatingMode == MotorOperatingMode.Continuous && startingFactor >= 1 && timeStartup > 0 &&
                switchingCycles >= 1 && dutyCycle > 0 && dutyCycle < 100)
            {
                // timeMotor is the on-time per cycle minus the start time, so the start phase and
                // the running phase are not counted twice.
                if (CheckRmsMotorCurrentTimingConditionsFullfilled(ratedMotorCurrent, startingFactor, timeStartup,
                    switchingCycles, dutyCycle, out var timeMotor))
                {
                    var reciprocalCycleTime = 3600.0 / switchingCycles; //duration of 1 switching cycle
                    var startingFactorTimesCatalogFactor = StartingFactorCatalogFactor * startingFactor;

                    // Despite the name this is the starting current itself, not its square; it is
                    // squared in the next statement. Example: 2 A rated with factor 5 gives
                    // 2*1.2*5 = 12 A.
                    var startingCurrentSquare = ratedMotorCurrent * startingFactorTimesCatalogFactor;
                    // RMS over one cycle is sqrt((Istart^2*tstart + Iactual^2*tmotor)/cycleTime).
                    // Example: 12 A for 1 s and 2 A for 29 s in a 60 s cycle gives
                    // sqrt((144+116)/60), about 2.08 A.
                    rmsMotorCurrent = Math.Sqrt(1 / reciprocalCycleTime *
                                                (startingCurrentSquare * startingCurrentSquare * timeStartup +
                                                 actualMotorCurrent * actualMotorCurrent * timeMotor));
                }
                else
                {
                    rmsMotorCurrent = -1;
                }
            }

            return rmsMotorCurrent;
        }

        /// <summary>
        /// Returns -1 when the inputs are out of range; the actual current must not exceed the
        /// rated current and the duty cycle must be 1 to 100 percent.
        /// </summary>
        public static int GetMaximumSwitchingCycles(double ratedMotorCurrent, double actualMotorCurrent,
            double startingFactor, double timeStartup, int switchingCycles, double dutyCycle, double ratedET200Current)
        {
            int maximumSwitchingCycles = -1;

            if (ratedMotorCurrent > 0 && actualMotorCurrent > 0 && actualMotorCurrent <= ratedMotorCurrent &&
                startingFactor >= 1 && timeStartup > 0 && switchingCycles >= 1 && dutyCycle >= 1 && dutyCycle <= 100)
            {
                var reciprocalCycleTime = 3600.0 / switchingCycles; //duration of 1 switching cycle
                // The hold time is the off part of the cycle; a duty cycle of 100 gives zero.
                var holdTime = reciprocalCycleTime * (1.0 - dutyCycle / 100);
                var timeMotor = reciprocalCycleTime - holdTime - timeStartup;
                var startingFactorTimesCatalogFactor = StartingFactorCatalogFactor * startingFactor;

                // This value is the square of the starting current.
                var startingCurrentSquare = ratedMotorCurrent * startingFactorTimesCatalogFactor *
                                            (ratedMotorCurrent * startingFactorTimesCatalogFactor);
                var rmsMotorCurrentSquare = startingCurrentSquare * timeStartup +
                                            actualMotorCurrent * actualMotorCurrent *
                                            timeMotor; //sum of products of switching cycle time and phase current squared
                // Dividing by the square of 1.05 times the starter rating gives the I^2t of one
                // cycle in seconds at the permitted current, so 3600 divided by it gives the
                // cycles per hour.
                rmsMotorCurrentSquare =
                    rmsMotorCurrentSquare / Math.Pow(DeviceDataET200SPStarter.FactorIrmsToIe * ratedET200Current, 2);

                // A negative timeMotor, when the start time is longer than the on-time, is not
                // checked here and can give a negative or very large result.
                maximumSwitchingCycles = (int)Math.Round(3600 / rmsMotorCurrentSquare);
            }

            return maximumSwitchingCycles;
        }

        /// <summary>
        /// Cubic fit of altitude in metres; 0 m gives 1.1, and 2000 m gives about 0.9.
        /// </summary>
        public static double GetDeratingFactorAltitude(int altitude)
        {
            return -0.0000000000016667 * Math.Pow(altitude, 3) + 0.000000015 * Math.Pow(altitude, 2) -
                   0.00011333 * altitude + 1.1;
        }

        /// <summary>
        /// Returns -1000 when the current is above 12 A or the mounting position or start type is
        /// undefined; a current below 1 A uses the limit of the lowest current step.
        /// </summary>
        public static int GetMaximumTemperature(double current, MountingPosition mountingPosition,
            StartType startType, bool useInfeedSystem32A)
        {
            int maximumTemperature = -1000;

            if (current <= CurrentsForMaxTemperature.Last() && mountingPosition != MountingPosition.None &&
                startType != StartType.None)
            {
                IList<int> temperatureLimits;
                if (mountingPosition == MountingPosition.Horizontal)
                    temperatureLimits = (startType == StartType.Direct)
                        ? MaxTemperaturesForHorizontalDirect
                        : MaxTemperaturesForHorizontalReverse;
                else temperatureLimits = (startType == StartType.Direct)
                        ? MaxTemperaturesForVerticalDirect
                        : MaxTemperaturesForVerticalReverse;

                // Searches from the highest current step down and stops at the first step at or
                // below the current, so 8 A uses the 7 A limit.
                for (int i = CurrentsForMaxTemperature.Count - 1; maximumTemperature <= -1000 && i >= 0; i--)
                {
                    if (CurrentsForMaxTemperature[i] <= current || i == 0)
                        maximumTemperature = temperatureLimits[i];
                }

                // With the 32 A infeed the limit drops by 10 degrees, so 60 becomes 50.
                if (useInfeedSystem32A) maximumTemperature -= DeviceDataET200SPStarter.TemperatureDeratingWithInfeed32A;
            }
            return maximumTemperature;
        }

        /// <summary>
        /// Altitude bands go up to 2000, 3000 and 4000 m inclusive; above 4000 m, or with an
        /// undefined position, the result is -1000.
        /// </summary>
        public static int GetMaximumTemperature(int altitude, MountingPosition mountingPosition)
        {
            int maximumTemperature = -1000;
            if (altitude <= MaximumAltitude && mountingPosition != MountingPosition.None)
            {
                if (mountingPosition == MountingPosition.Horizontal)
                {
                    if (altitude <= 2000)
                    {
                        maximumTemperature = MaximumAmbientTemperatureHorizontal2000;
                    }
                    else if (altitude <= 3000)
                    {
                        maximumTemperature = MaximumAmbientTemperatureHorizontal3000;
                    }
                    else if (altitude <= 4000)
                    {
                        maximumTemperature = MaximumAmbientTemperatureHorizontal4000;
                    }
                }
                else
                {
                    if (altitude <= 2000)
                    {
                        maximumTemperature = MaximumAmbientTemperatureVertical2000;
                    }
                    else if (altitude <= 3000)
                    {
                        maximumTemperature = MaximumAmbientTemperatureVertical3000;
                    }
                    else if (altitude <= 4000)
                    {
                        maximumTemperature = MaximumAmbientTemperatureVertical4000;
                    }
                }
            }

            return maximumTemperature;
        }

        /// <summary>
        /// Returns the fan order number when the ambient temperature reaches the limit for the
        /// current step; otherwise it returns an empty string, including above 9 A.
        /// </summary>
        public static string GetFanMlfb(double current, int temperature, MountingPosition mountingPosition,
            StartType startType)
        {
            string mlfb = "";

            if (current <= MaximumCurrentForFanRequirement && mountingPosition != MountingPosition.None &&
                startType != StartType.None)
            {
                int minimumTemperature = -1000;

                IList<int> temperatureLimits;
                if (mountingPosition == MountingPosition.Horizontal)
                    temperatureLimits = (startType == StartType.Direct)
                        ? MinTemperaturesForFanHorizontalDirect
                        : MinTemperaturesForFanHorizontalReverse;
                else temperatureLimits = (startType == StartType.Direct)
                        ? MinTemperaturesForFanVerticalDirect
                        : MinTemperaturesForFanVerticalReverse;

                // The loop reads the max-temperature current table, which matches the
                // min-temperature table for its first five entries, so index i stays valid for
                // both.
                for (int i = CurrentsForMinTemperature.Count - 1; minimumTemperature <= -1000 && i >= 0; i--)
                {
                    if (CurrentsForMaxTemperature[i] <= current || i == 0)
                        minimumTemperature = temperatureLimits[i];
                }

                // If the current is below 1 A the limit of the lowest current step is used.
                if (temperature >= minimumTemperature) mlfb = MlfbFan;
            }

            return mlfb;
        }

        /// <summary>
        /// Dashes are removed before matching, so dashed and undashed order numbers both work; an
        /// unknown order number throws NotSupportedException.
        /// </summary>
        public static string GetInternalFuseMlfb(string starterMlfb)
        {
            ArgumentValidator.AssertNotNull(() => starterMlfb);

            //remove dashes
            starterMlfb = starterMlfb.Replace("-", "",StringComparison.InvariantCulture);

            switch (starterMlfb)
            {
                case "3RK13080AA000CP0":
                case "3RK13080BA000CP0":
                case "3RK13080CA000CP0":
                case "3RK13080DA000CP0":
                case "3RK13080AB000CP0":
                case "3RK13080BB000CP0":
                case "3RK13080CB000CP0":
                case "3RK13080DB000CP0":
                case "3RK13080AC000CP0":
                case "3RK13080BC000CP0":
                case "3RK13080CC000CP0":
                case "3RK13080DC000CP0":
                    return "3NW8001-1";
                case "3RK13080AD000CP0":
                case "3RK13080BD000CP0":
                case "3RK13080CD000CP0":
                case "3RK13080DD000CP0":
                case "3RK13080AE000CP0":
                case "3RK13080BE000CP0":
                case "3RK13080CE000CP0":
                case "3RK13080DE000CP0":
                    return "3NW8005-1";
                default:
                    throw new NotSupportedException("starterMlfb not found");
            }
        }


        /// <summary>
        /// Can return null only if GetInternalFuseMlfb returns an order number not handled here;
        /// the two names must match the strings returned there.
        /// </summary>
        public static FuseData GetInternalFuseData(string starterMlfb)
        {
            ArgumentValidator.AssertNotNull(() => starterMlfb);

            var internalFuseMlfb = GetInternalFuseMlfb(starterMlfb);
            FuseData fuseData = null;

            if (internalFuseMlfb == "3NW8001-1")
            {
                fuseData = GetFuseData3NW80011(internalFuseMlfb);
            }
            else if (internalFuseMlfb == "3NW8005-1")
            {
                fuseData = GetFuseData3NW80051(internalFuseMlfb);
            }

            return fuseData;
        }


        private static FuseData GetFuseData3NW80051(string internalFuseMlfb)
        {
            var fuseData = new FuseData
            {
                Ampere = 16,
                Mlfb = internalFuseMlfb,
                ShortCircuitTripCurrent = 180,
                I2t = 2450
            };
            return fuseData;
        }

        private static FuseData GetFuseData3NW80011(string internalFuseMlfb)
        {
            var fuseData = new FuseData
            {
                Ampere = 6,
                Mlfb = internalFuseMlfb,
                ShortCircuitTripCurrent = 65,
                I2t = 270
            };
            return fuseData;
        }

        /// <summary>
        /// Walks each rack's slots in order; a group starts at a new-group base unit and takes the
        /// continuing units that follow it.
        /// </summary>
        public static IReadOnlyList<ET200SPLoadGroup> GetLoadGroups(ICpdStation et200Station)
        {
            ArgumentValidator.AssertNotNull(() => et200Station);

            var loadGroups = new List<ET200SPLoadGroup>();

            foreach (var rack in et200Station.Racks)
            {
                var tmpSlots = new List<ICpdSlot>();

                for (var i = 0; i < rack.Slots.Count; i++)
                {
                    var slot = rack.Slots[i];

                    string baseUnitMlfb = slot.AccessorieMlfbs?.FirstOrDefault(
                        m => Regex.IsMatch(m, Constants.MotorStarterBaseUnitAccessory3RKRegex));

                    // A new-group base unit drops any open group, so an earlier group not yet
                    // closed is discarded.
                    if (DoesBaseUnitOpenNewLoadGroup(baseUnitMlfb))
                    {
                        tmpSlots.Clear();
                        tmpSlots.Add(slot);
                    }
                    else if (tmpSlots.Any() && DoesBaseUnitContinueLoadGroup(baseUnitMlfb))
                    {
                        tmpSlots.Add(slot);
                    }

                    var nextSlotNumber = i + 1;
                    var nextSlot = (nextSlotNumber < rack.Slots.Count) ? rack.Slots[nextSlotNumber] : null;
                    string nextBaseUnitMlfb = nextSlot?.AccessorieMlfbs?.FirstOrDefault(
                        m => Regex.IsMatch(m, Constants.MotorStarterBaseUnitAccessory3RKRegex));

                    // The group closes when the next slot has no 3RK base unit or opens a new
                    // group; the slot after the last member then becomes the extension slot.
                    if (tmpSlots.Any() &&
                        (nextBaseUnitMlfb == null || DoesBaseUnitOpenNewLoadGroup(nextBaseUnitMlfb)))
                    {
                        // The group can only be extended when the following slot exists and is
                        // empty.
                        var canBeExtended = nextSlot is { IsEmpty: true }; //expansion slot
                        var loadGroup = new ET200SPLoadGroup
                        {
                            ExtensionSlotNumber = nextSlotNumber,
                            IsExtensible = canBeExtended,
                            IsValid = true,
                            RackNumber = rack.RackNumber,
                            Slots = tmpSlots.ToList()
                        };
                        loadGroups.Add(loadGroup);
                        // Clears the list only after ToList copies it, so the stored group keeps
                        // its slots.
                        tmpSlots.Clear();
                    }
                }
            }

            return loadGroups;
        }

        /// <summary>
        /// Exact comparison against the undashed order number, so case matters here but not in the
        /// fail-safe checks below.
        /// </summary>
        public static Boolean DoesBaseUnitContinueLoadGroup(string baseUnit)
        {
            return new[]
            {
                MlfbBuContinueGroupSafety,
                MlfbBuContinueGroupSafetyWithFDIInfeed,
                MlfbBuContinueGroupStd,
                "3RK19080AP000DH0",
                "3RK19080AP000BH0",
                "3RK19080AP000BP0",
                "3RK19080AP000FP0"
            }.Contains(new Mlfb(baseUnit).MlfbStringWithoutDashes);
        }

        public static Boolean DoesBaseUnitOpenNewLoadGroup(string baseUnit)
        {
            return new[]
            {
                MlfbBuNewGroupStd,
                MlfbBuNewGroupSafety,
                "3RK19080AP000AH0",
                "3RK19080AP000CH0",
                "3RK19080AP000CP0",
                "3RK19080AP000EP0",
                "3RK19080AP000HP0",
            }.Contains(new Mlfb(baseUnit).MlfbStringWithoutDashes);
        }

        public static bool IsFailSafeBaseUnit(string baseUnit)
        {
            return new[]
            {
                MlfbBuNewGroupSafety,
                MlfbBuContinueGroupSafety,
                MlfbBuContinueGroupSafetyWithFDIInfeed,
                "3RK19080AP000HP0",
                "3RK19080AP000EP0",
                "3RK19080AP000FP0"
            }.Contains(new Mlfb(baseUnit).MlfbStringWithoutDashes, StringComparer.OrdinalIgnoreCase);
        }

        public static bool DoesBaseUnitForwardFDI(string baseUnit)
        {
            return new []
            {
                MlfbBuNewGroupSafety,
                MlfbBuContinueGroupSafety,
                "3RK19080AP000HP0",
                "3RK19080AP000KP0"
            }.Contains(new Mlfb(baseUnit).MlfbStringWithoutDashes, StringComparer.OrdinalIgnoreCase);
        }

        public static bool IsFailSafeBaseUnitWithoutFDIInfeeding(string baseUnit)
        {
            return new[]
            {
                "3RK19080AP000HP0",
                "3RK19080AP000JP0"
            }.Contains(new Mlfb(baseUnit).MlfbStringWithoutDashes, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns false when the start time exceeds the on-time of one cycle. The cycle time is
        /// rounded to 2 decimals, so 7 cycles per hour gives 514.29 s.
        /// </summary>
        public static Boolean CheckRmsMotorCurrentTimingConditionsFullfilled(double ratedMotorCurrent, double startingFactor, double timeStartup, int switchingCycles, double dutyCycle, out double timeMotor)
        {
            var reciprocalCycleTime = Math.Round(3600.0 / switchingCycles, 2);
              var holdTime = Math.Round(reciprocalCycleTime * (1 - dutyCycle / 100), 4);
              var timeMotorRaw = Math.Round(reciprocalCycleTime - holdTime, 4);
              timeMotorRaw = Math.Round(reciprocalCycleTime - holdTime, 4);
              timeMotor = timeMotorRaw - timeStartup;

              if (timeMotor >= 0 && timeMotorRaw >= 0)
                  return true;


              return false;
        }
    }
}
