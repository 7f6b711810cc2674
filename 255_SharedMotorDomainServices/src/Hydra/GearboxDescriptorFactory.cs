/*
 * Converts one HydraGearBoxData record into the GearboxDescriptor that HydraCalculator hands to
 * the Hydra API. Create builds the whole descriptor in one object initializer and passes each
 * field through a helper. The helpers turn enums, letter codes, nullable numbers and flags into
 * the integer or double codes the descriptor holds. They treat unknown input differently: the
 * string-code helpers and the output-side helper fall back to a default code, and the nullable
 * helpers yield 0 or null. The enum helpers for mounting position, ventilation, motor solution and
 * gearbox type throw ArgumentException instead. The class holds no state, so each record is
 * converted independently.
 */
using System;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor.Hydra;
using Siemens.Sizer.Significance;
using HydraForSizerApi;

namespace Shared.Motor.DomainServices.Hydra
{
    public class GearboxDescriptorFactory : IGearboxDescriptorFactory
    {
        /// <summary>
        /// If a helper throws, Create returns nothing, so an ArgumentException from the
        /// mounting-position, ventilation, motor-solution or gearbox-type mapping rejects the whole
        /// record. GearboxStage, GearboxSize and GearboxOil are copied unchanged.
        /// </summary>
        public GearboxDescriptor Create(HydraGearBoxData gearBoxData)
        {
            if (gearBoxData == null)
            {
                throw new ArgumentNullException(nameof(gearBoxData));
            }

            // The ratio numerator and denominator only go through an explicit cast to long; they
            // are not reduced, and a denominator of 0 is passed on as it is.
            return new GearboxDescriptor
            {
                GearboxType = GetGearBoxType(gearBoxData.GearboxType),
                GearboxStage = gearBoxData.GearboxStage,
                GearboxSize = gearBoxData.GearboxSize,
                GearboxTransmissionNum = (long)gearBoxData.RatioNumerator,
                GearboxTransmissionDen = (long)gearBoxData.RatioDenominator,
                MotorVentilation = GetMotorVentilation(gearBoxData.MotorVentilation),
                MountingPosition = GetMountingPosition(gearBoxData.MountingPosition),
                GearboxOil = gearBoxData.GearboxOil,
                GearboxAdapterType = GetGearboxAdapterType(gearBoxData.GearboxAdapterType),
                AdapterLagerVerst = GetAdapterReinforcedBearing(gearBoxData.AdapterReinforcedBearing),
                GearboxBearingType = GetReinforcedBearing(gearBoxData.GearboxReinforcedBearing),
                MotorType = GetMotorType(gearBoxData.MotorSolution),
                GearboxOutputShaftDiameter = SZDoubleToDouble(gearBoxData.GearboxOutputShaftDiameter),
                GearboxOutputShaftLength = SZDoubleToDouble(gearBoxData.GearboxOutputShaftLength),
                GearboxOutputShaftType = GetGearboxOutputShaftType(gearBoxData.GearboxOutputShaftType),
                GearboxOutputSide = GetGearboxOutputSide(gearBoxData.GearboxOutputSide),
                GearboxMountingType = GetGearboxMountingType(gearBoxData.MountingType),
                OutputShaftSealing = GetOutputShaftsealing(gearBoxData.GearboxOutputShaftSealing),
                MotorFrameSize = GetShaftHeight(gearBoxData.ShaftHeight),
                MotorEstimatedPower = GetPower(gearBoxData.RatedPower)
            };
        }

        /// <summary>
        /// Returns null when no rated power is given; otherwise it returns the SZDouble converted
        /// by explicit cast to double, without scaling.
        /// </summary>
        private double? GetPower(SZDouble? ratedPower)
        {
            if (!ratedPower.HasValue)
            {
                return null;
            }

            return (double)ratedPower.Value;
        }

        /// <summary>
        /// Unlike GetPower, this scales the converted value by 1000, so 0.1 becomes 100. A missing
        /// shaft height gives null, not 0.
        /// </summary>
        internal double? GetShaftHeight(SZDouble? shaftHeight)
        {
            if (!shaftHeight.HasValue)
            {
                return null;
            }

            return ((double)shaftHeight.Value) * 1000d;
        }

        /// <summary>
        /// A missing sealing code becomes 0.
        /// </summary>
        internal int GetOutputShaftsealing(int? outputShaftSealing)
        {
            return (outputShaftSealing ?? default);
        }

        /// <summary>
        /// Maps the mounting-type letter to codes 1 to 5. An unknown letter, an empty string or
        /// null falls to the default and gets 1, the same code as "F".
        /// </summary>
        internal int GetGearboxMountingType(string value)
        {
            switch (value)
            {
                case "F":
                    return 1;
                case "B":
                    return 2;
                case "P":
                    return 3;
                case "Z":
                    return 4;
                case "D":
                    return 5;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Side A gives 1 and side B gives 2. Any other enum value is treated like A rather than
        /// rejected.
        /// </summary>
        internal int GetGearboxOutputSide(OutputSide value)
        {
            switch (value)
            {
                case OutputSide.A:
                    return 1;
                case OutputSide.B:
                    return 2;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Both "P" and "V" give 1, and "W", "H", "U", "M", "R", "C" give 2 to 7 in that order.
        /// Null or an unlisted letter also gives 1.
        /// </summary>
        internal int GetGearboxOutputShaftType(string value)
        {
            switch (value)
            {
                case "P":
                case "V":
                    return 1;
                case "W":
                    return 2;
                case "H":
                    return 3;
                case "U":
                    return 4;
                case "M":
                    return 5;
                case "R":
                    return 6;
                case "C":
                    return 7;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Returns 0 for a missing value, so a missing shaft diameter or length cannot be told
        /// apart from a real 0. Otherwise it returns the SZDouble's Value without scaling.
        /// </summary>
        internal double SZDoubleToDouble(SZDouble? value)
        {
            if (!value.HasValue)
            {
                return 0;
            }
            return value.GetValueOrDefault().Value;
        }

        /// <summary>
        /// The own standard motors (mains motor at converter, converter-duty motor), Alien and the
        /// invalid marker map to 0. Other solutions map to 1 only if they are treated as servo;
        /// anything else throws.
        /// </summary>
        internal int GetMotorType(Shared.Common.DomainModel.Commons.Enums.MotorSolution motorSolution)
        {
            switch (motorSolution)
            {
                case Shared.Common.DomainModel.Commons.Enums.MotorSolution.MotorSolutionInvalid:
                case Shared.Common.DomainModel.Commons.Enums.MotorSolution.MainsMotorAtConverter:
                case Shared.Common.DomainModel.Commons.Enums.MotorSolution.ConverterDutyMotor:
                case Shared.Common.DomainModel.Commons.Enums.MotorSolution.Alien:
                    return 0;
                default:
                    if (motorSolution.IsTreatedAsServo())
                    {
                        return 1;
                    }
                    else
                    {
                        throw new ArgumentException("Invalid motor solution: " + motorSolution);
                    }
            }
        }

        /// <summary>
        /// True gives 1 and false gives 0. HydraDataBuilder passes false whenever no adapter info
        /// exists.
        /// </summary>
        internal int GetAdapterReinforcedBearing(bool isReinforced)
        {
            return isReinforced ? 1 : 0;
        }

        /// <summary>
        /// A missing reinforced-bearing value becomes 0.
        /// </summary>
        internal int GetReinforcedBearing(int? value)
        {
            return value ?? default;
        }

        /// <summary>
        /// K2 to K5 map to 1 to 4, K8 to 5, KS to 7 and KU to 8. Null, which HydraDataBuilder
        /// passes when there is no adapter info, and any other code give 0.
        /// </summary>
        internal int GetGearboxAdapterType(string value)
        {
            switch (value)
            {
                case "K2":
                    return 1;
                case "K3":
                    return 2;
                case "K4":
                    return 3;
                case "K5":
                    return 4;
                case "K8":
                    return 5;
                case "KS":
                    return 7;
                case "KU":
                    return 8;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// M1 to M6 map to 1 to 6. Any other value throws, so a real position must be chosen before
        /// Create runs.
        /// </summary>
        internal int GetMountingPosition(MountingPositions mountingPosition)
        {
            switch (mountingPosition)
            {
                case MountingPositions.M1:
                    return 1;
                case MountingPositions.M2:
                    return 2;
                case MountingPositions.M3:
                    return 3;
                case MountingPositions.M4:
                    return 4;
                case MountingPositions.M5:
                    return 5;
                case MountingPositions.M6:
                    return 6;
                default:
                    throw new ArgumentException("invalid mounting position: " + mountingPosition);
            }
        }

        /// <summary>
        /// OtherCooling gives 1 and Ventilated gives 0.
        /// HydraCalculator.GetMotorVentilationFromCoolingMethod only ever returns these two values
        /// or throws.
        /// </summary>
        internal int GetMotorVentilation(HydraMotorVentilation hydraMotorVentilation)
        {
            switch (hydraMotorVentilation)
            {
                case HydraMotorVentilation.OtherCooling:
                    return 1;
                case HydraMotorVentilation.Ventilated:
                    return 0;
                default:
                    throw new ArgumentException("invalid motor ventilation: " + hydraMotorVentilation);
            }
        }

        /// <summary>
        /// The engine's codes are the catalogue's gearbox type numbers (237 GearboxTypeDb); UNKNOWN and the
        /// planetary kinds are rejected along with any unlisted value.
        /// </summary>
        internal int GetGearBoxType(GearboxType gearboxType)
        {
            switch (gearboxType)
            {
                case GearboxType.Helical:
                    return 1;
                case GearboxType.ParallelShaft:
                    return 2;
                case GearboxType.BevelHelical:
                    return 3;
                case GearboxType.HelicalWorm:
                    return 4;
                case GearboxType.Worm:
                    return 5;
                case GearboxType.ElectrifiedMonorail:
                    return 6;
                case GearboxType.CoolingTower:
                    return 7;
                case GearboxType.UNKNOWN:
                default:
                    throw new ArgumentException("invalid gearbox type: " + gearboxType);
            }
        }
    }
}
