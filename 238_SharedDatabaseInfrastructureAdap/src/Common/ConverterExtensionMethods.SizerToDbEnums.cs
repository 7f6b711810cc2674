/*
 * Translates domain-side enum values (speed control modes, phase counts, safety functions,
 * certificates, motor, gearbox, cooling, construction and supply-system choices, pulse
 * frequencies) into the database-side enums or plain numbers used by the database adapters. Each
 * extension method stands alone, with no shared state and no required call order. Most are switch
 * expressions whose discard arm maps any unlisted input to a fixed fallback instead of throwing.
 * The two flag conversions rebuild their result one flag at a time. The supply-system conversion
 * reads the digits out of the member name and parses a database member name built from them.
 */
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Database.Infrastructure.Enums;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainModel.Enums;
using System.Text.RegularExpressions;
using MotorSolution = Shared.Common.DomainModel.Commons.Enums.MotorSolution;

namespace Shared.Database.Infrastructure.Adapters.Common;

public static partial class ConverterExtensionMethods
{
    /// <summary>
    /// One domain mode can match several database control methods, so this returns every accepted
    /// value rather than a single one, including the _FW64 variants. SpeedControlWithEncoder is the
    /// broadest case: it returns the vector and servo methods plus the vector _FW64 variant, while
    /// the vector-only and servo-only modes return subsets of that. Any mode not listed yields an
    /// empty list, so a membership filter built from it matches nothing. Each call builds a fresh
    /// list from the collection expression, so callers may modify it without affecting later calls.
    /// </summary>
    public static List<ControlMethodDb> GetMatchingControlMethods(this TechnologySpeedControlMode value) => value switch
                                                                                                        {
                                                                                                            TechnologySpeedControlMode.FrequencyControlled            => [ControlMethodDb.FrequencyControlled],
                                                                                                            TechnologySpeedControlMode.SensorlessSpeedControl           => [ControlMethodDb.SpeedControlledSensorless, ControlMethodDb.SpeedControlledSensorless_FW64],
                                                                                                            TechnologySpeedControlMode.SpeedControlWithEncoder    => [ControlMethodDb.SpeedControlledWithEncoderVector, ControlMethodDb.SpeedControlledWithEncoderServo, ControlMethodDb.SpeedControlledWithEncoderVector_FW64],
                                                                                                            TechnologySpeedControlMode.SpeedControlWithEncoderVector            => [ControlMethodDb.SpeedControlledWithEncoderVector, ControlMethodDb.SpeedControlledWithEncoderVector_FW64],
                                                                                                            TechnologySpeedControlMode.SpeedControlWithEncoderServo => [ControlMethodDb.SpeedControlledWithEncoderServo],
                                                                                                            _                                         => []                  };

    /// <summary>
    /// Converts an <see cref="int"/>  to a <see cref="MainsPhasesDb"/> .
    /// </summary>
    /// <param name="value">The value to convert to its Equivalent db value</param>
    /// <returns>The Equivalent db value</returns>
    public static MainsPhasesDb ToMainsPhasesDb(this int value)
    {
        // The integer is a phase count, with 0 standing for DC: 1 gives _1AC, 3 gives _3AC and 0
        // gives _DC. Any other number, such as 2 or -1, falls to the zero value of MainsPhasesDb
        // rather than raising an error.
        return value switch
        {
            1 => MainsPhasesDb._1AC,
            3 => MainsPhasesDb._3AC,
            0 => MainsPhasesDb._DC,
            _ => default(MainsPhasesDb),
        };
    }

    /// <summary>
    /// Converts a <see cref="SafetyFunctions"/>  to a <see cref="SafetyFunctionDb"/> .
    /// </summary>
    /// <param name="safety">The value to convert to its Equivalent db value</param>
    /// <returns>The Equivalent db value</returns>
    public static SafetyFunctionDb ToDbEnum(this SafetyFunctions safety)
    {
        // The result starts with no bits set and gains one database flag for each domain flag
        // found. Because every check names the matching member on both sides, the two flag enums
        // do not need the same numeric bit layout.
        var result = default(SafetyFunctionDb);

        // Checks are independent, not else-if, so a combined input such as STO | SLS sets both
        // SafetyFunctionDb.STO and SafetyFunctionDb.SLS. The order of the checks does not change
        // the result.
        if (safety.HasFlag(SafetyFunctions.STO))
        {
            result |= SafetyFunctionDb.STO;
        }

        // Each later block follows the same pattern. Adding a new safety function to both enums
        // needs one more block here, or that flag is silently dropped.
        if (safety.HasFlag(SafetyFunctions.SLS))
        {
            result |= SafetyFunctionDb.SLS;
        }

        if (safety.HasFlag(SafetyFunctions.SDI))
        {
            result |= SafetyFunctionDb.SDI;
        }

        if (safety.HasFlag(SafetyFunctions.SSM))
        {
            result |= SafetyFunctionDb.SSM;
        }

        if (safety.HasFlag(SafetyFunctions.SS2))
        {
            result |= SafetyFunctionDb.SS2;
        }

        if (safety.HasFlag(SafetyFunctions.SOS))
        {
            result |= SafetyFunctionDb.SOS;
        }

        if (safety.HasFlag(SafetyFunctions.SLA))
        {
            result |= SafetyFunctionDb.SLA;
        }

        if (safety.HasFlag(SafetyFunctions.SP))
        {
            result |= SafetyFunctionDb.SP;
        }

        if (safety.HasFlag(SafetyFunctions.SLP))
        {
            result |= SafetyFunctionDb.SLP;
        }

        if (safety.HasFlag(SafetyFunctions.SCA))
        {
            result |= SafetyFunctionDb.SCA;
        }

        if (safety.HasFlag(SafetyFunctions.SBC))
        {
            result |= SafetyFunctionDb.SBC;
        }

        if (safety.HasFlag(SafetyFunctions.SBT))
        {
            result |= SafetyFunctionDb.SBT;
        }

        // SS1t and SS1ar are tested as separate members, so each is carried over only when the
        // input contains it.
        if (safety.HasFlag(SafetyFunctions.SS1t))
        {
            result |= SafetyFunctionDb.SS1t;
        }

        if (safety.HasFlag(SafetyFunctions.SS1ar))
        {
            result |= SafetyFunctionDb.SS1ar;
        }

        if (safety.HasFlag(SafetyFunctions.SMT))
        {
            // SMT is the last flag tested; any bit in the input that none of these checks names is
            // left out of the returned value.
            result |= SafetyFunctionDb.SMT;
        }

        // An input with none of the tested flags returns the zero value of SafetyFunctionDb,
        // meaning no functions.
        return result;
    }

    /// <summary>
    /// Converts a <see cref="ProductCertificates"/>  to a <see cref="ProductCertificateDb"/> .
    /// </summary>
    /// <param name="certificates">The value to convert to its Equivalent db value</param>
    /// <returns>The Equivalent db value</returns>
    public static ProductCertificateDb ToDbEnum(this ProductCertificates certificates)
    {
        // Uses the same flag-by-flag rebuild as the safety-function conversion, so the certificate
        // enums may also differ in their numeric values.
        var result = default(ProductCertificateDb);

        // Checks run independently, so CE | KC produces ProductCertificateDb.CE |
        // ProductCertificateDb.KC.
        if (certificates.HasFlag(ProductCertificates.CE))
        {
            result |= ProductCertificateDb.CE;
        }

        // ULR_CSA and CCC_CEL are each a single member on both sides and are copied as one flag,
        // not split into parts.
        if (certificates.HasFlag(ProductCertificates.ULR_CSA))
        {
            result |= ProductCertificateDb.ULR_CSA;
        }

        if (certificates.HasFlag(ProductCertificates.CCC_CEL))
        {
            result |= ProductCertificateDb.CCC_CEL;
        }

        if (certificates.HasFlag(ProductCertificates.EAC))
        {
            result |= ProductCertificateDb.EAC;
        }

        if (certificates.HasFlag(ProductCertificates.KC))
        {
            result |= ProductCertificateDb.KC;
        }

        // Certificates not named in the checks above are dropped, and an input with none of them
        // returns the zero value.
        return result;
    }

    /// <summary>
    /// Converts a <see cref="MotorSolution"/>  to a <see cref="MotorSolutionDb"/> .
    /// </summary>
    /// <param name="motorSolution">The value to convert to its equivalent db value</param>
    /// <returns>The equivalent db value</returns>
    public static MotorSolutionDb ToDbEnum(this MotorSolution motorSolution) => motorSolution switch
                                                                        {
                                                                            MotorSolution.MainsMotorAtConverter    => MotorSolutionDb.MainsMotorAtConverter,
                                                                            MotorSolution.Servo    => MotorSolutionDb.Servo,
                                                                            MotorSolution.ConverterDutyMotor    => MotorSolutionDb.ConverterDutyMotor,
                                                                            MotorSolution.SpindleCompact    => MotorSolutionDb.SpindleCompact,
                                                                            MotorSolution.SpindleBuiltIn    => MotorSolutionDb.SpindleBuiltIn,
                                                                            MotorSolution.TorqueComplete    => MotorSolutionDb.TorqueComplete,
                                                                            MotorSolution.TorqueBuiltin    => MotorSolutionDb.TorqueBuiltIn,
                                                                            MotorSolution.Linear    => MotorSolutionDb.Linear,
                                                                            MotorSolution.Alien    => MotorSolutionDb.Alien,
                                                                            _                           => MotorSolutionDb.Servo,
                                                                        };

    /// <summary>
    /// Converts a <see cref="GearboxCoupling"/>  to a <see cref="GearboxCouplingDb"/> .
    /// </summary>
    /// <param name="gearboxCoupling">The value to convert to its equivalent db value</param>
    /// <returns>The equivalent db value</returns>
    public static GearboxCouplingDb ToDbEnum(this GearboxCoupling gearboxCoupling) => gearboxCoupling switch
                                                                                  {
                                                                                      GearboxCoupling.Direct => GearboxCouplingDb.Direct,
                                                                                      GearboxCoupling.Flange => GearboxCouplingDb.Flange,
                                                                                      _                          => 0,
                                                                                  };

    /// <summary>
    /// Converts a <see cref="GearboxCategory"/> db value.
    /// </summary>
    /// <param name="gearboxCategory">The value to convert to its equivalent db value</param>
    /// <returns>The equivalent db value.</returns>
    public static GearboxCategoryDb ToDbEnum(this GearboxCategory gearboxCategory) => gearboxCategory switch
                                                                                   {
                                                                                       GearboxCategory.Planetary => GearboxCategoryDb.Planetary,
                                                                                       GearboxCategory.Standard => GearboxCategoryDb.Standard,
                                                                                       _                             => 0,
                                                                                   };

    /// <summary>
    /// Converts a <see cref="OptimizedFor"/> db value.
    /// </summary>
    /// <param name="optimization">The value to convert to its equivalent db value</param>
    /// <returns>The equivalent db value.</returns>
    public static MotorOptimizationDb ToDbEnum(this OptimizedFor optimization) => optimization switch
                                                                               {
                                                                                   OptimizedFor.Performance        => MotorOptimizationDb.Performance,
                                                                                   OptimizedFor.EnergyEfficiency => MotorOptimizationDb.EnergyEfficiency,
                                                                                   _                     => MotorOptimizationDb.Performance,
                                                                               };

    /// <summary>
    /// Converts a <see cref="Shared.Motor.DomainModel.Enums.Connection"/> db value.
    /// </summary>
    /// <param name="connection">The value to convert to its equivalent db value</param>
    /// <returns>The equivalent db value.</returns>
    public static ConnectionTypeDb ToDbEnum(this Shared.Motor.DomainModel.Enums.Connection connection) => connection switch
                                                                                                    {
                                                                                                        Shared.Motor.DomainModel.Enums.Connection.Star  => ConnectionTypeDb.Star,
                                                                                                        Shared.Motor.DomainModel.Enums.Connection.Delta => ConnectionTypeDb.Delta,
                                                                                                        _                => ConnectionTypeDb.Star,
                                                                                                    };

    /// <summary>
    /// Converts a <see cref="CoolingMethod"/> db value.
    /// </summary>
    /// <param name="cooling">The value to convert to its equivalent db value</param>
    /// <returns>The equivalent db value.</returns>
    public static MotorCoolingMethodDb ToDbEnum(this Shared.Motor.DomainModel.Enums.CoolingMethod cooling) => cooling switch
                                                                                              {
                                                                                                  Shared.Motor.DomainModel.Enums.CoolingMethod.WaterCooling        => MotorCoolingMethodDb.WaterCooling,
                                                                                                            Shared.Motor.DomainModel.Enums.CoolingMethod.ForceVentilated => MotorCoolingMethodDb.ForcedAirCooling,
                                                                                                            Shared.Motor.DomainModel.Enums.CoolingMethod.SelfVentilated => MotorCoolingMethodDb.SelfCooling,
                                                                                                            Shared.Motor.DomainModel.Enums.CoolingMethod.NaturalCooling => MotorCoolingMethodDb.NaturalCooling,
                                                                                                            Shared.Motor.DomainModel.Enums.CoolingMethod.OpenCircuitVentilation => MotorCoolingMethodDb.OpenCircuitVentilation,
                                                                                                            _ => MotorCoolingMethodDb.SelfCooling,
                                                                                              };

    /// <summary>
    /// Converts a <see cref="Converter.DomainModel.Common.Enums.CoolingMethod"/> db value.
    /// </summary>
    /// <param name="cooling">The value to convert to its equivalent db value</param>
    /// <returns>The equivalent db value.</returns>
    public static FreqConvCoolingMethodDb ToDbEnum(this Converter.DomainModel.Common.Enums.CoolingMethod cooling) => cooling switch
                                                                                              {
                                                                                                  Converter.DomainModel.Common.Enums.CoolingMethod.WaterCooling     => FreqConvCoolingMethodDb.WaterCooling,
                                                                                                  Converter.DomainModel.Common.Enums.CoolingMethod.WaterCooledColdPlate     => FreqConvCoolingMethodDb.WaterCooledColdPlate,
                                                                                                  Converter.DomainModel.Common.Enums.CoolingMethod.AirCooled     => FreqConvCoolingMethodDb.AirCooled,
                                                                                                  Converter.DomainModel.Common.Enums.CoolingMethod.AirCooledPushThrough     => FreqConvCoolingMethodDb.AirCooledPushThrough,
                                                                                                  Converter.DomainModel.Common.Enums.CoolingMethod.SelfVentilated     => FreqConvCoolingMethodDb.SelfVentilated,
                                                                                                  Converter.DomainModel.Common.Enums.CoolingMethod.Liquid     => FreqConvCoolingMethodDb.Liquid,
                                                                                                  _                                                             => FreqConvCoolingMethodDb.WaterCooling,
                                                                                              };

    /// <summary>
    /// Converts a <see cref="Converter.DomainModel.Common.Enums.LoadType"/> db value.
    /// </summary>
    /// <param name="loadType">The value to convert to its equivalent db value</param>
    /// <returns>The equivalent db value.</returns>
    public static LoadTypeDb ToDbEnum(this Converter.DomainModel.Common.Enums.LoadType loadType) => loadType switch
                                                                                     {
                                                                                         Converter.DomainModel.Common.Enums.LoadType.Normal => LoadTypeDb.Normal,
                                                                                         Converter.DomainModel.Common.Enums.LoadType.C_Type => LoadTypeDb.C_Type,
                                                                                         Converter.DomainModel.Common.Enums.LoadType.D_Type => LoadTypeDb.D_Type,
                                                                                           _                            => LoadTypeDb.Normal,
                                                                                     };

    /// <summary>
    /// Converts a <see cref="TemperatureClass"/> db value.
    /// </summary>
    /// <param name="temperatureClass">The value to convert to its equivalent db value</param>
    /// <returns>The equivalent db value.</returns>
    public static TemperatureClassDb ToDbEnum(this TemperatureClass temperatureClass) => temperatureClass switch
                                                                                 {
                                                                                     TemperatureClass.B80K => TemperatureClassDb.Class130,
                                                                                     TemperatureClass.F105K => TemperatureClassDb.Class155,
                                                                                     TemperatureClass.H130K => TemperatureClassDb.Class180,
                                                                                     _                  => TemperatureClassDb.Class130,
                                                                                 };

    /// <summary>
    /// Converts a <see cref="GearboxType"/> db value.
    /// </summary>
    /// <param name="type">The value to convert to its equivalent db value</param>
    /// <returns>The equivalent db value.</returns>
    public static GearboxTypeDb ToDbEnum(this Shared.Motor.DomainModel.Enums.GearboxType type) => type switch
    {
        Shared.Motor.DomainModel.Enums.GearboxType.Helical => GearboxTypeDb.Helical,
        Shared.Motor.DomainModel.Enums.GearboxType.ParallelShaft => GearboxTypeDb.ParallelShaft,
        Shared.Motor.DomainModel.Enums.GearboxType.BevelHelical => GearboxTypeDb.BevelHelical,
        Shared.Motor.DomainModel.Enums.GearboxType.HelicalWorm => GearboxTypeDb.HelicalWorm,
        Shared.Motor.DomainModel.Enums.GearboxType.CoolingTower => GearboxTypeDb.CoolingTower,
        Shared.Motor.DomainModel.Enums.GearboxType.ElectrifiedMonorail => GearboxTypeDb.ElectrifiedMonorail,
        Shared.Motor.DomainModel.Enums.GearboxType.Worm => GearboxTypeDb.Worm,
        Shared.Motor.DomainModel.Enums.GearboxType.Planetary => GearboxTypeDb.Planetary,
        Shared.Motor.DomainModel.Enums.GearboxType.PrecisionPlanetary => GearboxTypeDb.PrecisionPlanetary,
        Shared.Motor.DomainModel.Enums.GearboxType.RightAnglePlanetary => GearboxTypeDb.RightAnglePlanetary,
        Shared.Motor.DomainModel.Enums.GearboxType.PrecisionRightAnglePlanetary => GearboxTypeDb.PrecisionRightAnglePlanetary,
        _                             => GearboxTypeDb.Helical,
    };

    /// <summary>
    /// Converts a <see cref="GearboxStageType"/> db value.
    /// </summary>
    /// <param name="type">The value to convert to its equivalent db value</param>
    /// <returns>The equivalent db value.</returns>
    public static GearboxStageTypeDb ToDbEnum(this Shared.Motor.DomainModel.Enums.GearboxStageType type) => type switch
                                                                                      {
                                                                                          Shared.Motor.DomainModel.Enums.GearboxStageType.Planetary => GearboxStageTypeDb.Planetary,
                                                                                          Shared.Motor.DomainModel.Enums.GearboxStageType.Crown => GearboxStageTypeDb.Crown,
                                                                                          _                             => GearboxStageTypeDb.Planetary,
                                                                                      };

    /// <summary>
    /// Converts a <see cref="GearboxBearingType"/> db value.
    /// </summary>
    /// <param name="type">The value to convert to its Equivalent db value</param>
    /// <returns>The Equivalent db value.</returns>
    public static GearboxBearingTypeDb ToDbEnum(this Shared.Motor.DomainModel.Enums.GearboxBearingType type) => type switch
                                                                                       {
                                                                                           Shared.Motor.DomainModel.Enums.GearboxBearingType.Sliding => GearboxBearingTypeDb.Sliding,
                                                                                           Shared.Motor.DomainModel.Enums.GearboxBearingType.Rolling => GearboxBearingTypeDb.Rolling,
                                                                                           _                             => GearboxBearingTypeDb.Sliding,
                                                                                       };

    /// <summary>
    /// Converts a <see cref="InverterMounting"/> db value.
    /// </summary>
    /// <param name="inverterMounting">The value to convert to its Equivalent db value</param>
    /// <returns>The Equivalent db value.</returns>
    public static InverterMountingDb ToDbEnum(this Shared.Motor.DomainModel.Enums.InverterMounting inverterMounting) => inverterMounting switch
                                                                                                    {
    Shared.Motor.DomainModel.Enums.InverterMounting.MotorMounted => InverterMountingDb.MotorMounted,
    Shared.Motor.DomainModel.Enums.InverterMounting.WallMounted => InverterMountingDb.WallMounted,
        _                                         => InverterMountingDb.WallMounted,
                                                                                                    };

    /// <summary>
    /// Converts a <see cref="SpeedRange"/> db value.
    /// </summary>
    /// <param name="speedRange">The value to convert to its Equivalent db value</param>
    /// <returns>The Equivalent db value.</returns>
    public static SpeedRangeDb ToDbEnum(this Shared.Motor.DomainModel.Enums.SpeedRange speedRange)
    {
        // The three named ratios map one to one. Any other SpeedRange value falls back to the 1:5
        // member, so an unknown input can't be told apart from OneToFive after conversion.
        return speedRange switch
        {
            Shared.Motor.DomainModel.Enums.SpeedRange.OneToFive => SpeedRangeDb._1_5,
            Shared.Motor.DomainModel.Enums.SpeedRange.OneToTen => SpeedRangeDb._1_10,
            Shared.Motor.DomainModel.Enums.SpeedRange.OneToEightPointSeven => SpeedRangeDb._1_87,
            _                                                         => SpeedRangeDb._1_5,
        };
    }

    /// <summary>
    /// Converts a <see cref="StandardSupplySystem"/> db value.
    /// </summary>
    /// <param name="supplySystem">The value to convert to its equivalent db value</param>
    /// <returns>The equivalent db value.</returns>
    public static SupplySystemsDb? ToDbEnum(this StandardSupplySystem supplySystem)
    {
        // Extra-low-voltage systems are handled first because they are DC and do not follow the AC
        // naming pattern that the regex path below expects.
        if (supplySystem.IsExtraLowVoltage())
        {
            // Only the 24 V and 48 V DC members have database equivalents. Any other
            // extra-low-voltage value returns null instead of reaching the regex path.
            return supplySystem switch
                   {
                       StandardSupplySystem.StdSupplySystem__24V_DC => SupplySystemsDb.System24V_DC,
                       StandardSupplySystem.StdSupplySystem__48V_DC => SupplySystemsDb.System48V_DC,
                       _ => null,
                   };
        }

        // The regex should panick when we cannot interpret the number with 100% certainty.
        var numbersAsStrings = Regex.Matches(supplySystem.ToString(), @"\d+");

        // The regex collects every run of digits in the member name, in order of appearance.
        // Exactly three runs are required, to be read as voltage, phase count and frequency. A
        // name with fewer or more runs returns null rather than guessing which number is which.
        if (numbersAsStrings.Count != 3)
        {
            return null;
        }

        // The digit runs are reordered into the database naming scheme: the second run goes before
        // "Ac", the first before "V" and the third before "Hz". For a name whose runs are 400, 3
        // and 50, this builds "System3Ac400V50Hz".
        var supplySystemString = $"System{numbersAsStrings[1].Value}Ac{numbersAsStrings[0].Value}V{numbersAsStrings[2].Value}Hz";
        // Enum.Parse is case-sensitive here and throws ArgumentException when no SupplySystemsDb
        // member has the built name. So a member with three digit runs but no database counterpart
        // raises an exception, while a wrong digit count returns null.
        return (SupplySystemsDb)Enum.Parse(typeof(SupplySystemsDb), supplySystemString);
    }

    /// <summary>
    /// Converts a <see cref="PulseFrequency"/> db value.
    /// </summary>
    /// <param name="pulseFrequency">The value to convert to its Equivalent db value</param>
    /// <returns>The Equivalent db value.</returns>
    public static double ToDbValue(this PulseFrequency pulseFrequency)
    {
        // Starts at 0.0, which is what any PulseFrequency not listed below returns. No exception
        // is raised for unknown values.
        double result = default;

        // Each case turns the kHz in the member name into Hz as a double, so Pulse_6kHz becomes
        // 6000 and Pulse_16kHz becomes 16000.
        switch (pulseFrequency)
        {
            // The cases cover the even steps from 2 kHz to 16 kHz; each one only assigns a value
            // and breaks.
            case PulseFrequency.Pulse_2kHz:
                result = 2000;
                break;

            case PulseFrequency.Pulse_4kHz:
                result = 4000;
                break;

            case PulseFrequency.Pulse_6kHz:
                result = 6000;
                break;

            case PulseFrequency.Pulse_8kHz:
                result = 8000;
                break;

            case PulseFrequency.Pulse_10kHz:
                result = 10000;
                break;

            case PulseFrequency.Pulse_12kHz:
                result = 12000;
                break;

            case PulseFrequency.Pulse_14kHz:
                result = 14000;
                break;

            case PulseFrequency.Pulse_16kHz:
                result = 16000;
                break;
        }

        // The value is returned in Hz, not kHz, so callers comparing it with kHz figures must
        // scale by 1000.
        return result;
    }

    /// <summary>
    /// Converts a <see cref="TypeOfConstruction"/> db value.
    /// </summary>
    /// <param name="typeOfConstruction">The value to convert to its Equivalent db value</param>
    /// <returns>The Equivalent db value</returns>
    public static TypeOfConstructionDb ToDbEnum(this TypeOfConstruction typeOfConstruction) => typeOfConstruction switch
                                                                                       {
                                                                                           TypeOfConstruction.Unknown => TypeOfConstructionDb.Unknown,
                                                                                           TypeOfConstruction.Booksize => TypeOfConstructionDb.Booksize,
                                                                                           TypeOfConstruction.BooksizeCompact => TypeOfConstructionDb.BooksizeCompact,
                                                                                           TypeOfConstruction.Chassis => TypeOfConstructionDb.Chassis,
                                                                                           TypeOfConstruction.Chassis_2 => TypeOfConstructionDb.Chassis_2,
                                                                                           TypeOfConstruction.Combi => TypeOfConstructionDb.Combi,
                                                                                           TypeOfConstruction.Masterdrives => TypeOfConstructionDb.Masterdrives,
                                                                                           TypeOfConstruction.Compact => TypeOfConstructionDb.Compact,
                                                                                           TypeOfConstruction.Modular => TypeOfConstructionDb.Modular,
                                                                                           TypeOfConstruction.Blocksize => TypeOfConstructionDb.Blocksize,
                                                                                           TypeOfConstruction.Cabinet => TypeOfConstructionDb.Cabinet,
                                                                                           _ => TypeOfConstructionDb.Unknown,
                                                                                       };

    /// <summary>
    /// Converts a <see cref="InertiaClass"/> db value.
    /// </summary>
    /// <param name="inertiaClass">The value to convert to its Equivalent db value</param>
    /// <returns>The Equivalent db value</returns>
    public static InertiaClassDb ToDbEnum(this InertiaClass inertiaClass) => inertiaClass switch
                                                                       {
                                                                           InertiaClass.HighDynamicLowInertia => InertiaClassDb.HighDynamicLowInertia,
                                                                           InertiaClass.Compact => InertiaClassDb.Compact,
                                                                           InertiaClass.HighInertia => InertiaClassDb.HighInertia,
                                                                           _ => InertiaClassDb.None,
                                                                       };
}
