/*
 * Converts database entity records for motors, mechanical brakes and gearboxes, plus several
 * database enums, into the domain objects used by the sizing logic, through overloads of the
 * ToSizerObject extension method on a partial static class. Each entity overload reads one record
 * and passes its columns positionally into a domain constructor. Numeric columns become SZDouble
 * or nullable SZDouble, and enum columns go through ToSizerEnum or one of the enum overloads here.
 * The gearbox general conversion uses the GearboxTypeDb overload for its type id. The brake
 * conversion walks the brake's motor–brake combinations to build its matching list. The brake and
 * gearbox overloads return null for a null record, and each enum switch sends unlisted values to a
 * fixed fallback member.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Entities.System;
using Shared.Database.Infrastructure.Enums;
using Shared.Database.Infrastructure.Enums.Extensions;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;

namespace Shared.Database.Infrastructure.Adapters.Common
{
    public static partial class ConverterExtensionMethods
    {
        /// <summary>
        /// Maps a stored motor operational row into MotorOperationalData without a null check, so a
        /// null row fails at the first member access. Values the table does not hold are fixed
        /// here: the overload check is NoCheck, and the ToL limits, cooling figures, cos phi,
        /// reference frequency and brake are default or null. IsSelectedWithAutomaticFunction is
        /// false, and null order number, short options and extension texts become empty strings.
        /// </summary>
        public static MotorOperationalData ToSizerObject(this StdMotorOperationalDb data)
        {
            // The arguments are purely positional, and the trailing comments name the matching
            // constructor parameter. Many neighbours share the SZDouble type, so swapping two of
            // them still compiles but silently mixes up the values. The final interpolation object
            // reuses the rated and maximum torque and current as two points. For example, rated 10
            // Nm at 5 A and max 30 Nm at 15 A form a straight line that passes 10 A at 20 Nm.
            // MaxTorque is nullable, so that second x-value may be absent.
            return new MotorOperationalData
                (
                    data.FreqConvSeriesId,                          // FrequencyConverterSeriesId
                    data.Connection.ToSizerEnum(),                  // Connection
                    (SZDouble)data.Frequency,                       // Frequency
                    data.OptimizedFor?.ToSizerEnum(),               // OptimizedFor
                    (SZDouble?)data.PulseFrequency,                 // MinimalPulseFrequency
                    data.EfficiencyClassEu?.ToSizerEnum(),          // EfficiencyClassEu
                    data.EfficiencyClassUs?.ToSizerEnum(),          // EfficiencyClassUs
                    data.EfficiencyClassChina?.ToSizerEnum(),       // EfficiencyClassChina
                    data.IsPulseEdgeModulation,                     // IsPem
                    (SZDouble)data.ReferenceVoltage,                // ReferenceVoltage
                    (SZDouble?)data.WindingVoltage,                 // WindingVoltage
                    data.TemperatureClassUtilization.ToSizerEnum(), // UtilizationTemperatureClass
                    data.OperationalOrderNumber ?? string.Empty,    // MotorOrderNumber
                    data.OperationalShortOptions ?? string.Empty,   // ShortOptions
                    data.OperationalExtensionTexts ?? string.Empty, // OrderNumberExtension
                    data.Ident,                                     // Ident
                    OverloadCheckMethod.NoCheck,                    // OverloadCheckType
                    default,                                        // ToLMaxPartialLoadOperation
                    default,                                        // ToLMaxPulseFrequencyLessEqualT2MaxLoopDuration
                    default,                                        // ToLMaxPulseFrequencyGreaterThanT2MaxLoopDuration
                    (SZDouble)data.MinVoltage,                      // MinimalVoltage
                    (SZDouble)data.MaxVoltage,                      // MaximalVoltage
                    (SZDouble?)data.ReferenceVoltage4RatedCurrent,  // ReferenceMachineVoltage4RatedCurrent
                    (SZDouble)data.MaxDcLinkVoltage,                // MaximalDcLinkVoltage
                    (SZDouble)data.RatedPower,                      // RatedPower
                    (SZDouble?)data.CatalogPower,                   // CatalogPower
                    (SZDouble)data.RatedTorque,                     // RatedTorque
                    (SZDouble?)data.MaxTorque,                      // MaximumTorque
                    null,                                           // SetTorque
                    (SZDouble)data.RatedSpeed,                      // RatedSpeed
                    (SZDouble)data.MaxSpeed,                        // MaxSpeed
                    (SZDouble)data.RatedCurrent,                    // RatedCurrent
                    (SZDouble)data.MaxCurrent,                      // MaximumCurrent
                    null,                                           // ReferenceCoolingLiquidFlow
                    (SZDouble?)data.MagnetizingCurrent,             // MagnetizingCurrent
                    null,                                           // MooringTorque
                    (SZDouble?)data.RatedFrequency,                 // RatedFrequency
                    (SZDouble)data.Efficiency,                      // Efficiency
                    (SZDouble)data.MaxCurveFactorY,                 // MaxCurveFactorY
                    false,                                          // IsSelectedWithAutomaticFunction
                    default,                                        // RatedCosPhi
                    default,                                        // RatedReferenceFrequency
                    data.InverterMounting?.ToSizerEnum(),           // Mounting
                    data.SpeedRange?.ToSizerEnum(),                 // SpeedRange
                    data.IsDaisyChain,                              // IsDaisyChain
                    default,                                        // ReferenceCoolingAirConsumptionSampleCalculation
                    default,                                        // ReferenceCoolingAirFlowRate
                    default,                                        // ReferenceCoolingAirVolumeSampleCalculation
                    default, // Brake
                    new MotorCurrentInterpolationData(
                                                        // x-data
                                                        (SZDouble)data.RatedTorque,     // RatedTorque,
                                                        // y-data
                                                        (SZDouble)data.RatedCurrent,    // RatedCurrent
                                                        (SZDouble?)data.MaxTorque,      // Intersection point for LM curve
                                                        (SZDouble)data.MaxCurrent,      // MaximalCurrent,
                                                        CurrentInterpolationType.Linear  // CurrentInterpolationType
                                                     )
                );
        }

        /// <summary>
        /// Builds brake product data from a catalog brake row and its motor–brake combination rows.
        /// A null row yields null, so callers must handle a missing brake.
        /// </summary>
        public static MechanicalBrakeProductData ToSizerObject(this MechanicalBrakeDb data)
        {
            // Guards the later member accesses on data, each of which would otherwise throw.
            if (data == null)
            {
                return null;
            }

            // The supply voltage setup is handed over as its database string through ToDbString,
            // not as an enum. The two working-capacity totals are wrapped with new SZDouble, while
            // the other numbers use casts. The speed derating curve is converted by ToSizerCurve.
            var brakeData = new MechanicalBrakeCatalogData
                (
                    data.BrakeId,                                  // BrakeId
                    data.OrderNumber,                              // OrderNumber
                    data.ShortOptions,                             // ShortOptions
                    data.MergeOrderNumber,                         // MergeOrderNumber
                    data.Name,                                     // Name
                    data.FrictionLiningWearResistant,              // IsFrictionLiningWearResistant
                    data.SupplyVoltageSetup.ToDbString(),          // SupplyVoltageSetupDb
                    (SZDouble?)data.HoldingTorque,                 // HoldingTorque
                    (SZDouble)data.BrakingTorque,                  // BrakingTorque
                    (SZDouble?)data.BrakingTorqueMax,              // BrakingTorqueMax
                    (SZDouble)data.Inertia,                        // Inertia
                    (SZDouble)data.BrakeApplicationTime1,          // BrakeApplicationTime1
                    (SZDouble)data.BrakeApplicationTime2,          // BrakeApplicationTime2
                    (SZDouble)data.BrakeReleaseTime,               // BrakeReleaseTime
                    (SZDouble?)data.MaxSpeed,                      // MaxSpeed
                    (SZDouble?)data.WorkingCapacityTillAirGapReadjustment,  // WorkingCapacityTillToleranceField
                    new SZDouble(data.WorkingCapacityTillReplacement),// WorkingCapacityTillReplacement
                    new SZDouble(data.WorkingCapacityPerBrakingOperation),// WorkingCapacityPerBrakingOperation
                    data.DeratingCurveForSpeed.ToSizerCurve()      // DeratingCurveForSpeed
                );

            // Collects one matching entry per combination row, so an empty combination set
            // produces an empty list rather than null.
            var brakeMatching = new List<MechanicalBrakeMatchingData>();
            // Each entry keeps the motor order number, the short options, with null turned into an
            // empty string, and whether this brake is the default for that motor.
            foreach (MotorBrakeCombinationDb mbc in data.MotorBrakeCombinations)
            {
                brakeMatching.Add
                (
                    new MechanicalBrakeMatchingData(mbc.OrderNumber, mbc.ShortOptions ?? string.Empty, mbc.IsDefaultBrake)
                );
            }
            // Pairs the catalog data with the matching list in one product object.
            return new MechanicalBrakeProductData(brakeData, brakeMatching);
        }

        /// <summary>
        /// Maps gearbox general columns into GearBoxGeneralData and returns null when the row is
        /// null.
        /// </summary>
        public static GearBoxGeneralData ToSizerObject(this GearboxGeneralDb generalDb)
        {
            if (generalDb is not null)
            {
                // TypeId goes through the GearboxTypeDb overload below, so an unmapped type
                // arrives as GearboxType.UNKNOWN. Shaft length and diameter are built with new
                // SZDouble. The output type, altitude and temperature stay nullable, and null
                // short options become an empty string.
                return new GearBoxGeneralData
                                (
                                    generalDb.OrderNumber,                                  // OrderNumber
                                    generalDb.ShortOptions ?? string.Empty,                 // ShortOptions
                                    generalDb.GearboxId,                                    // GearBoxId
                                    generalDb.SeriesId,                                     // GearBoxSeriesId
                                    generalDb.SeriesDescription,                            // GearBoxSeriesDescription
                                    generalDb.Type,                                         // GearBoxType
                                    generalDb.TypeShort,                                    // GearBoxTypeShort
                                    generalDb.TypeId.ToSizerObject(),                       // GearBoxTypeId
                                    (SZDouble)generalDb.SizeIndex,                          // SizeIndex
                                    generalDb.AccordingToVdiNorm,                           // IsStandardVdmNorm
                                    new SZDouble(generalDb.ShaftLength),                    // ShaftLength
                                    new SZDouble(generalDb.ShaftDiameter),                  // ShaftDiameter
                                    generalDb.OutputType?.ToSizerEnum(),                    // OutputType
                                    generalDb.ExplosionProtectionGas.ToSizerEnum(),         // ExplosionProtectionGas
                                    generalDb.ExplosionProtectionDust.ToSizerEnum(),   // ExplosionProtectionDust
                                    (SZDouble?)generalDb.MaxAltitude,                  // MaxAltitude
                                    (SZDouble?)generalDb.MaxTemperature                // MaxTemperature
                                );
            }

            // Reached only for a null row.
            return null;
        }

        /// <summary>
        /// Translates the eleven listed database gearbox types one to one into the domain enum.
        /// </summary>
        public static GearboxType ToSizerObject(this GearboxTypeDb gerBoxType)
        {
            // Adding a member to GearboxTypeDb without a case here makes it fall through to
            // UNKNOWN instead of failing.
            switch (gerBoxType)
            {
                case GearboxTypeDb.Helical:
                    return GearboxType.Helical;
                case GearboxTypeDb.ParallelShaft:
                    return GearboxType.ParallelShaft;
                case GearboxTypeDb.BevelHelical:
                    return GearboxType.BevelHelical;
                case GearboxTypeDb.HelicalWorm:
                    return GearboxType.HelicalWorm;
                case GearboxTypeDb.Worm:
                    return GearboxType.Worm;
                case GearboxTypeDb.ElectrifiedMonorail:
                    return GearboxType.ElectrifiedMonorail;
                case GearboxTypeDb.CoolingTower:
                    return GearboxType.CoolingTower;
                case GearboxTypeDb.Planetary:
                    return GearboxType.Planetary;
                case GearboxTypeDb.PrecisionPlanetary:
                    return GearboxType.PrecisionPlanetary;
                case GearboxTypeDb.RightAnglePlanetary:
                    return GearboxType.RightAnglePlanetary;
                case GearboxTypeDb.PrecisionRightAnglePlanetary:
                    return GearboxType.PrecisionRightAnglePlanetary;











                // Any value without a case, including an undefined numeric value cast to the enum,
                // becomes UNKNOWN.
                default:
                    return GearboxType.UNKNOWN;
            }
        }

        /// <summary>
        /// Maps a stage type. Only Planetary and Crown are listed, and everything else is reported
        /// as Planetary.
        /// </summary>
        public static GearboxStageType ToSizerObject(this GearboxStageTypeDb gerBoxType)
        {
            // Because the fallback equals a real member, an unexpected stage value cannot be told
            // apart from a genuine planetary stage afterwards.
            switch (gerBoxType)
            {
                case GearboxStageTypeDb.Planetary:
                    return GearboxStageType.Planetary;
                case GearboxStageTypeDb.Crown:
                    return GearboxStageType.Crown;


                // Unlisted values fall back to Planetary rather than to a distinct unknown value.
                default:
                    return GearboxStageType.Planetary;
            }
        }

        /// <summary>
        /// Maps a bearing type: Sliding and Rolling match directly, and any other value is treated
        /// as Rolling.
        /// </summary>
        public static GearboxBearingType ToSizerObject(this GearboxBearingTypeDb gerBoxType)
        {
            switch (gerBoxType)
            {
                case GearboxBearingTypeDb.Sliding:
                    return GearboxBearingType.Sliding;
                case GearboxBearingTypeDb.Rolling:
                    return GearboxBearingType.Rolling;


                // With this fallback, an unmapped value reads the same as a real rolling bearing
                // downstream.
                default:
                    return GearboxBearingType.Rolling;
            }
        }

        /// <summary>
        /// Maps a stored message severity to the domain Severity; Error, Warning and Info match by
        /// name.
        /// </summary>
        public static Severity ToSizerObject(this MessageSeverityDb messageSeverityDb)
        {
            switch (messageSeverityDb)
            {
                case MessageSeverityDb.Error:
                    return Severity.Error;

                case MessageSeverityDb.Warning:
                    return Severity.Warning;

                case MessageSeverityDb.Info:
                    return Severity.Info;

                // Any other stored value is downgraded to Info, so it never surfaces as a warning
                // or error.
                default:
                    return Severity.Info;
            }
        }

        /// <summary>
        /// Maps gearbox mechanical columns into GearBoxMechanicalData and returns null when the row
        /// is null.
        /// </summary>
        public static GearBoxMechanicalData ToSizerObject(this GearboxMechanicalDb mechanicalDb)
        {
            if (mechanicalDb is not null)
            {
                // Numerator and denominator are cast to SZDouble, while the combined Ratio column
                // is passed as stored; this method does not derive it from the two parts. The
                // continuous output torque fills the parameter commented as maximum braking
                // torque, the reference output speed fills the one commented as maximum output
                // speed, and Stages is passed through unchanged.
                return new GearBoxMechanicalData
                        (
                            (SZDouble)mechanicalDb.RatioNumerator,            // Numerator
                            (SZDouble)mechanicalDb.RatioDenominator,        // Denominator
                            mechanicalDb.Ratio,                             // OutputGearRatio
                            (SZDouble)mechanicalDb.Inertia,                 // MassMomentOfInertia
                            (SZDouble)mechanicalDb.Efficiency,              // Efficiency
                            (SZDouble)mechanicalDb.OutputTorqueEmergencyStop, // EmergencyStopTorque
                            (SZDouble)mechanicalDb.OutputTorqueContinuous,  // MaximumBrakingTorque
                            (SZDouble)mechanicalDb.OutputTorqueMax,         // MaxOutputTorque
                            (SZDouble)mechanicalDb.InputSpeedMax,           // MaximumInputSpeed
                            (SZDouble?)mechanicalDb.ReferenceOutputSpeed,   // MaximumOutputSpeed
                            (SZDouble?)mechanicalDb.InputSpeedMaxThermal,   // MaximumInputSpeedThermal
                            (SZDouble?)mechanicalDb.InputSpeedMaxThermalTimeConstant,  // MxmInputSpeedThermalTmConst
                            mechanicalDb.Stages                             // GearBoxStages
                        );
            }

            // Reached only for a null row.
            return null;
        }
    }
}

// extension method to convert one type into another type.
