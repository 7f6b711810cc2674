using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.Database.Infrastructure.Enums;
using Shared.Motor.DomainModel.Enums;
using ControlUnitGeneration = Shared.Common.DomainModel.Commons.Enums.ControlUnitGeneration;
using EfficiencyClass = Shared.Motor.DomainModel.Enums.EfficiencyClass;

namespace Shared.Database.Infrastructure.Adapters.Common;

using LineModule = Shared.Common.DomainModel.Commons.Enums.LineModule;

/// <summary>
/// This classes contains the extension methodes for converting the enums
/// going from the database to the shared kernel enums.
/// </summary>
public static partial class ConverterExtensionMethods
{
    /// <summary>
    /// converts the Output Options From the database to the Shared Kernel.
    /// </summary>
    /// <param name="options">the OutputOptions enum from the database.</param>
    /// <returns>the shared kernel output options DTO in the converter domain library.</returns>
    public static OutputOptions ToSizerEnum(this OutputOptionsDb options)
    {
        return options switch
        {
            OutputOptionsDb.MotorReactor => OutputOptions.MotorReactor,
            OutputOptionsDb.TwoMotorReactors => OutputOptions.TwoMotorReactors,
            OutputOptionsDb.SinusFilter => OutputOptions.SinusFilter,
            OutputOptionsDb.DuDtFilter => OutputOptions.DuDtFilter,
            OutputOptionsDb.DuDtFilterCompact => OutputOptions.DuDtFilterCompact,
            OutputOptionsDb.ThreeMotorReactors => OutputOptions.ThreeMotorReactors,
            OutputOptionsDb.VPM => OutputOptions.VPM,
            _ => throw new ArgumentOutOfRangeException(nameof(options), options, null)
        };
    }

    /// <summary>
    /// converts the enum coming from the database to the sizer enum for the device type.
    /// </summary>
    /// <param name="lineModuleType">the line module type that includes the sizer enum.</param>
    /// <returns>the line module DTO in the shared kernels for the converter.</returns>
    public static LineModule ToSizerEnum(this LineModuleTypeDb lineModuleType)
    {
        return lineModuleType switch
        {
            LineModuleTypeDb.Active => LineModule.Active,
            LineModuleTypeDb.Smart => LineModule.Smart,
            LineModuleTypeDb.Basic => LineModule.Basic,
            _ => LineModule.Active
        };
    }

    /// <summary>
    /// converts the domain model line module DTO type to the one of the database.
    /// </summary>
    /// <param name="lineModuleType">the domain model line module DTO.</param>
    /// <returns>the database line module DTO type.</returns>
    public static LineModuleTypeDb ToDbEnum(this LineModule lineModuleType)
    {
        return lineModuleType switch
        {
            LineModule.Active => LineModuleTypeDb.Active,
            LineModule.Basic => LineModuleTypeDb.Basic,
            LineModule.Smart => LineModuleTypeDb.Smart,
            _ => LineModuleTypeDb.Active
        };
    }
    

    /// <summary>
    /// converts the product id of the device type to the c# enum.
    /// </summary>
    /// <param name="productId">the product id in the database.</param>
    /// <returns>the line module product id DTO of the shared kernel common domain model.</returns>
    public static LineModuleProductType IdToSizerEnum(this int productId)
    {
        return productId switch
        {
            200000 or 200001 => LineModuleProductType.S120,
            201001 => LineModuleProductType.S220,
            _ => LineModuleProductType.S120
        };
    }

    /// <summary>
    /// Converts the DB Motor pole speed combination enum to the frequency/pole speed of c#.
    /// </summary>
    /// <param name="x">the DB input.</param>
    /// <returns>the mapped output.</returns>
    public static PoleSpeedFrequencySelection ToSizerEnum(this MotorPolesSpeedDb x) => x switch
    {
        MotorPolesSpeedDb._2P50Hz => PoleSpeedFrequencySelection.PSF_2_3000_50,
        MotorPolesSpeedDb._4P50Hz => PoleSpeedFrequencySelection.PSF_4_1500_50,
        MotorPolesSpeedDb._6P50Hz => PoleSpeedFrequencySelection.PSF_6_1000_50,
        MotorPolesSpeedDb._8P50Hz => PoleSpeedFrequencySelection.PSF_8_750_50,
        MotorPolesSpeedDb._2P87Hz => PoleSpeedFrequencySelection.PSF_2_5220_87,
        MotorPolesSpeedDb._4P87Hz => PoleSpeedFrequencySelection.PSF_4_2610_87,
        MotorPolesSpeedDb._6P87Hz => PoleSpeedFrequencySelection.PSF_6_1740_87,
        MotorPolesSpeedDb._8P87Hz => PoleSpeedFrequencySelection.PSF_8_1305_87,
        MotorPolesSpeedDb._2P60HzP60 => PoleSpeedFrequencySelection.PSF_2_3600_60,
        MotorPolesSpeedDb._4P60HzP60 => PoleSpeedFrequencySelection.PSF_4_1800_60,
        MotorPolesSpeedDb._6P60HzP60 => PoleSpeedFrequencySelection.PSF_6_1200_60,
        MotorPolesSpeedDb._8P60HzP60 => PoleSpeedFrequencySelection.PSF_8_900_60,
        MotorPolesSpeedDb._2P60HzP50 => PoleSpeedFrequencySelection.PSF_2_3600_60_50HzPower,
        MotorPolesSpeedDb._4P60HzP50 => PoleSpeedFrequencySelection.PSF_4_1800_60_50HzPower,
        MotorPolesSpeedDb._6P60HzP50 => PoleSpeedFrequencySelection.PSF_6_1200_60_50HzPower,
        MotorPolesSpeedDb._8P60HzP50 => PoleSpeedFrequencySelection.PSF_8_900_60_50HzPower,
        MotorPolesSpeedDb._4P104HzP104 => PoleSpeedFrequencySelection.PSF_4_3120_104,
        MotorPolesSpeedDb._6P104HzP104 => PoleSpeedFrequencySelection.PSF_6_2080_104,
        MotorPolesSpeedDb._8P104HzP104 => PoleSpeedFrequencySelection.PSF_8_1560_104,
        MotorPolesSpeedDb._4P104HzP87 => PoleSpeedFrequencySelection.PSF_4_3120_104_87HzPower,
        MotorPolesSpeedDb._6P104HzP87 => PoleSpeedFrequencySelection.PSF_6_2080_104_87HzPower,
        MotorPolesSpeedDb._8P104HzP87 => PoleSpeedFrequencySelection.PSF_8_1560_104_87HzPower,
        MotorPolesSpeedDb._6P75Hz => PoleSpeedFrequencySelection.PSF_6_1500_75,
        MotorPolesSpeedDb._6P150Hz => PoleSpeedFrequencySelection.PSF_6_3000_150,
        MotorPolesSpeedDb._8P100Hz => PoleSpeedFrequencySelection.PSF_8_1500_100,
        MotorPolesSpeedDb._8P200Hz => PoleSpeedFrequencySelection.PSF_8_3000_200,
        MotorPolesSpeedDb._6P90Hz => PoleSpeedFrequencySelection.PSF_6_1800_90,
        MotorPolesSpeedDb._6P180Hz => PoleSpeedFrequencySelection.PSF_6_3600_180,
        MotorPolesSpeedDb._8P120Hz => PoleSpeedFrequencySelection.PSF_8_1800_120,
        MotorPolesSpeedDb._8P240Hz => PoleSpeedFrequencySelection.PSF_8_3600_240,
        _ => PoleSpeedFrequencySelection.UNKNOWN
    };

    /// <summary>
    /// Converts a Db version of MotorVoltageConnection to the corresponding WindingsSelection enum in the Siemens Sizer.
    /// </summary>
    /// <param name="x">The Db version of MotorVoltageConnection.</param>
    /// <returns>The corresponding WindingsSelection enum in the Siemens Sizer.</returns>
    public static WindingsSelection ToSizerEnum(this MotorVoltageConnectionDb x) => x switch
    {
        MotorVoltageConnectionDb._200D => WindingsSelection.Winding_200_d,
        MotorVoltageConnectionDb._220D => WindingsSelection.Winding_220_d,
        MotorVoltageConnectionDb._230Y => WindingsSelection.Winding_230_s,
        MotorVoltageConnectionDb._230D => WindingsSelection.Winding_230_d,
        MotorVoltageConnectionDb._240D => WindingsSelection.Winding_240_d,
        MotorVoltageConnectionDb._254D => WindingsSelection.Winding_254_d,
        MotorVoltageConnectionDb._345Y => WindingsSelection.Winding_345_s,
        MotorVoltageConnectionDb._380Y => WindingsSelection.Winding_380_s,
        MotorVoltageConnectionDb._380D => WindingsSelection.Winding_380_d,
        MotorVoltageConnectionDb._400Y => WindingsSelection.Winding_400_s,
        MotorVoltageConnectionDb._400D => WindingsSelection.Winding_400_d,
        MotorVoltageConnectionDb._415Y => WindingsSelection.Winding_415_s,
        MotorVoltageConnectionDb._415D => WindingsSelection.Winding_415_d,
        MotorVoltageConnectionDb._440Y => WindingsSelection.Winding_440_s,
        MotorVoltageConnectionDb._440D => WindingsSelection.Winding_440_d,
        MotorVoltageConnectionDb._460Y => WindingsSelection.Winding_460_s,
        MotorVoltageConnectionDb._460D => WindingsSelection.Winding_460_d,
        MotorVoltageConnectionDb._480Y => WindingsSelection.Winding_480_s,
        MotorVoltageConnectionDb._480D => WindingsSelection.Winding_480_d,
        MotorVoltageConnectionDb._500Y => WindingsSelection.Winding_500_s,
        MotorVoltageConnectionDb._500D => WindingsSelection.Winding_500_d,
        MotorVoltageConnectionDb._550Y => WindingsSelection.Winding_550_s,
        MotorVoltageConnectionDb._550D => WindingsSelection.Winding_550_d,
        MotorVoltageConnectionDb._575Y => WindingsSelection.Winding_575_s,
        MotorVoltageConnectionDb._575D => WindingsSelection.Winding_575_d,
        MotorVoltageConnectionDb._660Y => WindingsSelection.Winding_660_s,
        MotorVoltageConnectionDb._660D => WindingsSelection.Winding_660_d,
        MotorVoltageConnectionDb._690Y => WindingsSelection.Winding_690_s,
        MotorVoltageConnectionDb._690D => WindingsSelection.Winding_690_d,
        _ => WindingsSelection.UNKNOWN
    };

    /// <summary>
    /// Converts the connectable sides enum from the database to the correct side enum.
    /// </summary>
    /// <param name="connectableSidesDb">the connectable sides from the database.</param>
    /// <returns>the mapped enum.</returns>
    public static ConnectableSide ToSizerEnum(this ConnectableSidesDb connectableSidesDb)
    {
        if (connectableSidesDb.HasFlag(ConnectableSidesDb.Left) && connectableSidesDb.HasFlag(ConnectableSidesDb.Right))
        {
            return ConnectableSide.Both;
        }
    
        if (connectableSidesDb.HasFlag(ConnectableSidesDb.Left))
        {
            return ConnectableSide.Left;
        }

        return ConnectableSide.Right;
    }

    /// <summary>
    /// Converts the current interpolation type from the database to the correct enum type.
    /// </summary>
    /// <param name="interpolationTypeDb">the interpolation type to convert.</param>
    /// <returns>the mapped enum.</returns>
    public static CurrentInterpolationType ToSizerEnum(this CurrentInterpolationTypeDb interpolationTypeDb)
    {
        return interpolationTypeDb switch
        {
            CurrentInterpolationTypeDb.Linear => CurrentInterpolationType.Linear,
            CurrentInterpolationTypeDb.Quadratic => CurrentInterpolationType.Quadratic,
            _ => CurrentInterpolationType.Linear
        };
    }

    /// <summary>
    /// Converts the current calculation handling from the database to the correct enum type.
    /// </summary>
    /// <param name="currentCalcHandling">the calculation handling to convert.</param>
    /// <returns>the mapped enum.</returns>
    public static CurrentCalculationStrategy ToSizerEnum(this CurrentCalculationHandlingDb currentCalcHandling)
    {
        return currentCalcHandling switch
        {
            CurrentCalculationHandlingDb.NoLimitation => CurrentCalculationStrategy.NoLimitation,
            CurrentCalculationHandlingDb.CalculateButRestrictedUse => CurrentCalculationStrategy.CalculateButRestrictedUse,
            CurrentCalculationHandlingDb.NoCalculation => CurrentCalculationStrategy.NoCalculation,
            _ => CurrentCalculationStrategy.NoLimitation
        };
    }

    /// <summary>
    /// Converts the DB CPU types to the Sizer types.
    /// </summary>
    /// <param name="cpuTypeDb">The DB type to convert.</param>
    /// <returns>The Sizer type.</returns>
    public static CpuType ToSizerEnum(this CpuTypeDb cpuTypeDb)
    {
        return cpuTypeDb switch
        {
            CpuTypeDb.S7_1500 => CpuType.S7_1500,
            CpuTypeDb.Et200Pro => CpuType.Et200Pro,
            CpuTypeDb.Et200Sp => CpuType.Et200Sp,
            CpuTypeDb.Simatic1508 => CpuType.Simatic1508,
            CpuTypeDb.S7_1500DriveController => CpuType.S7_1500DriveController,
            CpuTypeDb.SinumerikMc => CpuType.SinumerikMc,
            CpuTypeDb.Sinumerik808D => CpuType.Sinumerik808D,
            CpuTypeDb.SinumerikOne => CpuType.SinumerikOne,
            CpuTypeDb.Sinumerik828D => CpuType.Sinumerik828D,
            CpuTypeDb.Sinumerik840D => CpuType.Sinumerik840D,
            _ => CpuType.None
        };
    }

    /// <summary>
    /// Converts the stored control unit type to the Sizer control unit type (the two enums list
    /// the same types; CU32X is the CU3x0 family).
    /// </summary>
    public static ControlUnitType ToSizerEnum(this CuTypeDb cuTypeDb) => cuTypeDb switch
    {
        CuTypeDb.CU32X => ControlUnitType.CU3x0,
        CuTypeDb.Integrated => ControlUnitType.Integrated,
        CuTypeDb.NX10 => ControlUnitType.NX10,
        CuTypeDb.NX15 => ControlUnitType.NX15,
        _ => ControlUnitType.CU3x0
    };

    /// <summary>
    /// Converts the DB control unit generation choice to the corresponding Sizer control unit generation.
    /// </summary>
    /// <param name="cuGenerationDb">The DB control unit generation.</param>
    /// <returns>The Sizer control unit generation.</returns>
    public static ControlUnitGeneration ToSizerEnum(this CuGenerationDb? cuGenerationDb)
    {
        return cuGenerationDb switch
        {
            CuGenerationDb.Gen2 => ControlUnitGeneration.Gen2,
            CuGenerationDb.Gen3 => ControlUnitGeneration.Gen3,
            _ => ControlUnitGeneration.None
        };
    }

    /// <summary>
    /// Converts the efficiency class from the database to the sizer efficiency class.
    /// </summary>
    /// <param name="dbValue">the database enum to convert.</param>
    /// <returns>the sizer enum of the efficiency class.</returns>
    public static EfficiencyClass ToSizerEnum(this EfficiencyClassExtDb dbValue) => dbValue switch
    {
        EfficiencyClassExtDb.Ie1 => EfficiencyClass.IE1,
        EfficiencyClassExtDb.Ie2 => EfficiencyClass.IE2,
        EfficiencyClassExtDb.Ie3 => EfficiencyClass.IE3,
        EfficiencyClassExtDb.Ie4 => EfficiencyClass.IE4,
        EfficiencyClassExtDb.Ie5 => EfficiencyClass.IE5,
        EfficiencyClassExtDb.NemaHigh => EfficiencyClass.NemaHigh,
        EfficiencyClassExtDb.NemaPrem => EfficiencyClass.NemaPrem,
        EfficiencyClassExtDb.NemaSuperPrem => EfficiencyClass.NemaSuperPrem,
       EfficiencyClassExtDb.Grade2 => EfficiencyClass.ChinaGrade2,
       EfficiencyClassExtDb.Grade3 => EfficiencyClass.ChinaGrade3,
       EfficiencyClassExtDb.Grade4 => EfficiencyClass.ChinaGrade4,
       _ => EfficiencyClass.None
    };

    /// <summary>
    /// Converts the Db enum of the lubricant type to the Sizer corresponding enum.
    /// </summary>
    /// <param name="dbValue">The Db enum value.</param>
    /// <returns>the Sizer enum value.</returns>
    public static GearLubricant ToSizerEnum(this LubricantTypeDb dbValue) => dbValue switch
    {
        LubricantTypeDb.Standard => GearLubricant.Standard,
        LubricantTypeDb.FoodQuality => GearLubricant.FoodQuality,
        _ => GearLubricant.Standard
    };

    /// <summary>
    /// Method that converts the motor sizer enum to a mapped Database enum.
    /// </summary>
    /// <param name="value">the current sizer enum.</param>
    /// <returns>the Db enum that is mapped with the sizer enum.</returns>
    public static MotorTypeDb ToMotorTypeDb(this Shared.Common.DomainModel.Commons.Enums.MotorSolution value) => value switch
    {
        Shared.Common.DomainModel.Commons.Enums.MotorSolution.MainsMotorAtConverter => MotorTypeDb.MainsMotorAtConverter,
        Shared.Common.DomainModel.Commons.Enums.MotorSolution.Servo => MotorTypeDb.Servo,
        Shared.Common.DomainModel.Commons.Enums.MotorSolution.ConverterDutyMotor => MotorTypeDb.ConverterDutyMotor,
        Shared.Common.DomainModel.Commons.Enums.MotorSolution.SpindleCompact => MotorTypeDb.SpindleCompact,
        Shared.Common.DomainModel.Commons.Enums.MotorSolution.SpindleBuiltIn => MotorTypeDb.SpindleBuiltIn,
        Shared.Common.DomainModel.Commons.Enums.MotorSolution.TorqueComplete => MotorTypeDb.TorqueComplete,
        Shared.Common.DomainModel.Commons.Enums.MotorSolution.TorqueBuiltin => MotorTypeDb.TorqueBuiltIn,
        _ => MotorTypeDb.Servo
    };

    /// <summary>
    /// get the technology fieldbus DB regarding the sizer enum.
    /// </summary>
    /// <param name="value">the sizer value.</param>
    /// <returns>the db value.</returns>
    public static TechnologyFieldbusDb ToDbEnum(this Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus value) => value switch
    {
        Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus.Profibus_dp => TechnologyFieldbusDb.ProfibusDP,
        Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus.AS_i => TechnologyFieldbusDb.ASi,
        Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus.USS_Modbus_RTU => TechnologyFieldbusDb.USS_ModbusRTU,
        Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus.IoControlled => TechnologyFieldbusDb.IoControlled,
        Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus.CanOpen => TechnologyFieldbusDb.CanOpen,
        Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus.EtherCat => TechnologyFieldbusDb.EtherCat,
        Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus.Profinet => TechnologyFieldbusDb.Profinet,
        _ => TechnologyFieldbusDb.Profinet
    };

    /// <summary>
    /// Method converts the Sizer enum to the database enum.
    /// </summary>
    /// <param name="value">the sizer enum.</param>
    /// <returns>the database enum.</returns>
    public static TechnologyMotionControlDb ToDbEnum(this Shared.Common.DomainModel.Commons.Enums.TechnologyMotionControl value) => value switch
    {
        Shared.Common.DomainModel.Commons.Enums.TechnologyMotionControl.DriveControllerEpos => TechnologyMotionControlDb.PositioningViaEpos | TechnologyMotionControlDb.MotionControlViaSinamicsTec,
        Shared.Common.DomainModel.Commons.Enums.TechnologyMotionControl.PlcBased => TechnologyMotionControlDb.PositioningViaSimatic | TechnologyMotionControlDb.MotionControlViaSimatic | TechnologyMotionControlDb.MotionControlViaSimotion,
        Shared.Common.DomainModel.Commons.Enums.TechnologyMotionControl.NumericalControl => TechnologyMotionControlDb.NumericControlViaSinumerik,
        _ => TechnologyMotionControlDb.SpeedControlled
    };

    /// <summary>
    /// Method to convert the  domain enum to the db enum.
    /// </summary>
    /// <param name="value">the domain enum.</param>
    /// <returns>the db enum.</returns>
    public static TechnologyNumericalControlTypeDb ToDbEnum(this Shared.Common.DomainModel.Commons.Enums.TechnologyNumericalControlType value) => value switch
    {
        Shared.Common.DomainModel.Commons.Enums.TechnologyNumericalControlType.CNCSolution => TechnologyNumericalControlTypeDb.Sinumerik808DAdvanced,
        Shared.Common.DomainModel.Commons.Enums.TechnologyNumericalControlType.MachineSolutuionCustomizedUserInterface => TechnologyNumericalControlTypeDb.SinumerikMc,
        Shared.Common.DomainModel.Commons.Enums.TechnologyNumericalControlType.HighlyProductiveMachineTools => TechnologyNumericalControlTypeDb.SinumerikOne,
        _ => TechnologyNumericalControlTypeDb.Sinumerik808DAdvanced
    };
}
