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
            OutputOptionsDb.Dln => OutputOptions.DlnP2P,
            OutputOptionsDb.DriveCliq => OutputOptions.DriveCliq,
            OutputOptionsDb.SinCos => OutputOptions.SinCos,
            OutputOptionsDb.Other => OutputOptions.Other,
            OutputOptionsDb.CombicontSingleCable => OutputOptions.CombicontSingleCable,
            OutputOptionsDb.FiberOpticCable => OutputOptions.FiberOpticCable,
            OutputOptionsDb.CombicontDoubleCable => OutputOptions.CombicontDoubleCable,
            OutputOptionsDb.None => throw new ArgumentOutOfRangeException(nameof(options), options, null),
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
            200000 or 200001 => LineModuleProductType.LM,
            201001 => LineModuleProductType.HLM,
            _ => LineModuleProductType.LM
        };
    }

    /// <summary>
    /// Converts the DB Motor pole speed combination enum to the frequency/pole speed of c#.
    /// </summary>
    /// <param name="x">the DB input.</param>
    /// <returns>the mapped output.</returns>
    public static PoleSpeedFrequencySelection ToSizerEnum(this MotorPolesSpeedDb x) => x switch
    {
        MotorPolesSpeedDb.HZ25_2 => PoleSpeedFrequencySelection.HZ25_2,
        MotorPolesSpeedDb.HZ25_4 => PoleSpeedFrequencySelection.HZ25_4,
        MotorPolesSpeedDb.HZ25_6 => PoleSpeedFrequencySelection.HZ25_6,
        MotorPolesSpeedDb.HZ25_8 => PoleSpeedFrequencySelection.HZ25_8,
        MotorPolesSpeedDb.HZ25_10 => PoleSpeedFrequencySelection.HZ25_10,
        MotorPolesSpeedDb.HZ60_2 => PoleSpeedFrequencySelection.HZ60_2,
        MotorPolesSpeedDb.HZ60_4 => PoleSpeedFrequencySelection.HZ60_4,
        MotorPolesSpeedDb.HZ60_6 => PoleSpeedFrequencySelection.HZ60_6,
        MotorPolesSpeedDb.HZ60_8 => PoleSpeedFrequencySelection.HZ60_8,
        MotorPolesSpeedDb.HZ90_2 => PoleSpeedFrequencySelection.HZ90_2,
        MotorPolesSpeedDb.HZ90_4 => PoleSpeedFrequencySelection.HZ90_4,
        MotorPolesSpeedDb.HZ90_6 => PoleSpeedFrequencySelection.HZ90_6,
        MotorPolesSpeedDb.HZ90_8 => PoleSpeedFrequencySelection.HZ90_8,
        MotorPolesSpeedDb.HZ160_2 => PoleSpeedFrequencySelection.HZ160_2,
        MotorPolesSpeedDb.HZ160_4 => PoleSpeedFrequencySelection.HZ160_4,
        MotorPolesSpeedDb.HZ160_6 => PoleSpeedFrequencySelection.HZ160_6,
        MotorPolesSpeedDb.HZ160_8 => PoleSpeedFrequencySelection.HZ160_8,
        MotorPolesSpeedDb.HZ200_2 => PoleSpeedFrequencySelection.HZ200_2,
        MotorPolesSpeedDb.HZ200_4 => PoleSpeedFrequencySelection.HZ200_4,
        MotorPolesSpeedDb.HZ200_6 => PoleSpeedFrequencySelection.HZ200_6,
        MotorPolesSpeedDb.HZ200_8 => PoleSpeedFrequencySelection.HZ200_8,
        MotorPolesSpeedDb.HZ300_2 => PoleSpeedFrequencySelection.HZ300_2,
        MotorPolesSpeedDb.HZ300_4 => PoleSpeedFrequencySelection.HZ300_4,
        MotorPolesSpeedDb.HZ300_6 => PoleSpeedFrequencySelection.HZ300_6,
        MotorPolesSpeedDb.HZ300_8 => PoleSpeedFrequencySelection.HZ300_8,
        MotorPolesSpeedDb.HZ350_2 => PoleSpeedFrequencySelection.HZ350_2,
        MotorPolesSpeedDb.HZ350_4 => PoleSpeedFrequencySelection.HZ350_4,
        MotorPolesSpeedDb.HZ350_6 => PoleSpeedFrequencySelection.HZ350_6,
        MotorPolesSpeedDb.HZ350_8 => PoleSpeedFrequencySelection.HZ350_8,
        MotorPolesSpeedDb.HZ400_2 => PoleSpeedFrequencySelection.HZ400_2,
        _ => PoleSpeedFrequencySelection.None
    };

    /// <summary>
    /// Converts a Db version of MotorVoltageConnection to the corresponding WindingsSelection enum in the Siemens Sizer.
    /// </summary>
    /// <param name="x">The Db version of MotorVoltageConnection.</param>
    /// <returns>The corresponding WindingsSelection enum in the Siemens Sizer.</returns>
    public static WindingsSelection ToSizerEnum(this MotorVoltageConnectionDb x) => x switch
    {
        MotorVoltageConnectionDb.VW => WindingsSelection.VW,
        MotorVoltageConnectionDb.DD => WindingsSelection.DD,
        MotorVoltageConnectionDb.YY => WindingsSelection.YY,
        MotorVoltageConnectionDb.DY => WindingsSelection.DY,
        MotorVoltageConnectionDb.YD => WindingsSelection.YD,
        MotorVoltageConnectionDb.D => WindingsSelection.D,
        MotorVoltageConnectionDb.YYY => WindingsSelection.YYY,
        MotorVoltageConnectionDb.YYD => WindingsSelection.YYD,
        MotorVoltageConnectionDb.YDY => WindingsSelection.YDY,
        MotorVoltageConnectionDb.YDD => WindingsSelection.YDD,
        MotorVoltageConnectionDb.DYY => WindingsSelection.DYY,
        MotorVoltageConnectionDb.DYD => WindingsSelection.DYD,
        MotorVoltageConnectionDb.DDY => WindingsSelection.DDY,
        MotorVoltageConnectionDb.DDD => WindingsSelection.DDD,
        MotorVoltageConnectionDb.Y => WindingsSelection.Y,
        MotorVoltageConnectionDb.U => WindingsSelection.U,
        MotorVoltageConnectionDb.YY_Y_YY => WindingsSelection.YY_Y_YY,
        MotorVoltageConnectionDb.U1_Y_U1Y => WindingsSelection.U1_Y_U1Y,
        MotorVoltageConnectionDb.D1_Y_D1Y => WindingsSelection.D1_Y_D1Y,
        MotorVoltageConnectionDb.NN_D_NND => WindingsSelection.NN_D_NND,
        MotorVoltageConnectionDb.YN_D_YND => WindingsSelection.YN_D_YND,
        MotorVoltageConnectionDb.U1N_D_U1ND => WindingsSelection.U1N_D_U1ND,
        MotorVoltageConnectionDb.D1N_D_D1ND => WindingsSelection.D1N_D_D1ND,
        MotorVoltageConnectionDb.Multivoltage => WindingsSelection.Multivoltage,
        MotorVoltageConnectionDb.NN_each_Single_coil => WindingsSelection.NN_each_Single_coil,
        MotorVoltageConnectionDb.B => WindingsSelection.B,
        MotorVoltageConnectionDb.H => WindingsSelection.H,
        MotorVoltageConnectionDb.MultivoltageE1 => WindingsSelection.MultivoltageE1,
        MotorVoltageConnectionDb.MultivoltageE2 => WindingsSelection.MultivoltageE2,
        _ => WindingsSelection.None
    };

    /// <summary>
    /// Converts the connectable sides enum from the database to the correct side enum.
    /// </summary>
    /// <param name="connectableSidesDb">the connectable sides from the database.</param>
    /// <returns>the mapped enum.</returns>
    public static ConnectableSide ToSizerEnum(this ConnectableSidesDb connectableSidesDb)
    {
        if (connectableSidesDb.HasFlag(ConnectableSidesDb.Front) && connectableSidesDb.HasFlag(ConnectableSidesDb.Rear))
        {
            return ConnectableSide.FrontRear;
        }
    
        if (connectableSidesDb.HasFlag(ConnectableSidesDb.Front))
        {
            return ConnectableSide.Front;
        }

        return ConnectableSide.Rear;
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
            CurrentInterpolationTypeDb.Linear => CurrentInterpolationType.LINEAR,
            CurrentInterpolationTypeDb.LogLog => CurrentInterpolationType.LOGLOG,
            _ => CurrentInterpolationType.LINEAR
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
            CurrentCalculationHandlingDb.Max => CurrentCalculationStrategy.Max,
            CurrentCalculationHandlingDb.Peak => CurrentCalculationStrategy.Peak,
            CurrentCalculationHandlingDb.Default => CurrentCalculationStrategy.Default,
            _ => CurrentCalculationStrategy.Default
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
            CpuTypeDb.CPU1505S => CpuType.CPU1505S,
            CpuTypeDb.CPU1505SP => CpuType.CPU1505SP_1PN,
            CpuTypeDb.CPU1505SPTM => CpuType.CPU1505SP_1PN_TM,
            CpuTypeDb.CPU1507S => CpuType.CPU1507S,
            CpuTypeDb.CPU1507SP => CpuType.CPU1507SP_8PN,
            CpuTypeDb.CPU1507SPTM => CpuType.CPU1507SP_8PN_TM,
            CpuTypeDb.CPU1510SP => CpuType.CPU1510SP_1PN,
            CpuTypeDb.CPU1510SPTM => CpuType.CPU1510SP_1PN_TM,
            CpuTypeDb.CPU1515SP => CpuType.CPU1515SP_2PN,
            CpuTypeDb.CPU1515SPTM => CpuType.CPU1515SP_2PN_TM,
            _ => CpuType.Undefined
        };
    }

    /// <summary>
    /// Converts the DB control unit generation choice to the corresponding Sizer control unit generation.
    /// </summary>
    /// <param name="cuGenerationDb">The DB control unit generation.</param>
    /// <returns>The Sizer control unit generation.</returns>
    public static ControlUnitGeneration ToSizerEnum(this CuGenerationDb? cuGenerationDb)
    {
        return cuGenerationDb switch
        {
            CuGenerationDb.CU_T => ControlUnitGeneration.CU_T,
            CuGenerationDb.CU_S => ControlUnitGeneration.CU_S,
            _ => ControlUnitGeneration.Undefined
        };
    }

    /// <summary>
    /// Converts the efficiency class from the database to the sizer efficiency class.
    /// </summary>
    /// <param name="dbValue">the database enum to convert.</param>
    /// <returns>the sizer enum of the efficiency class.</returns>
    public static EfficiencyClass ToSizerEnum(this EfficiencyClassExtDb dbValue) => dbValue switch
    {
        EfficiencyClassExtDb._MC_IE1 => EfficiencyClass.MC_IE1,   
        EfficiencyClassExtDb._MC_IE2 => EfficiencyClass.MC_IE2,   
        EfficiencyClassExtDb._MC_IE3 => EfficiencyClass.MC_IE3,   
        EfficiencyClassExtDb._MC_IE4 => EfficiencyClass.MC_IE4,   
        EfficiencyClassExtDb._MC_IE5 => EfficiencyClass.MC_IE5,   
        EfficiencyClassExtDb._EFF3 => EfficiencyClass.EFF3,       
        EfficiencyClassExtDb._EFF2 => EfficiencyClass.EFF2,       
        EfficiencyClassExtDb._EFF1 => EfficiencyClass.EFF1,       
        EfficiencyClassExtDb._EFF0 => EfficiencyClass.EFF0,       
        EfficiencyClassExtDb._MP_IE1 => EfficiencyClass.MP_IE1,   
        EfficiencyClassExtDb._MP_IE2 => EfficiencyClass.MP_IE2,   
        EfficiencyClassExtDb._MP_IE3 => EfficiencyClass.MP_IE3,   
        EfficiencyClassExtDb._MP_IE4 => EfficiencyClass.MP_IE4,   
       _ => EfficiencyClass.None
    };

    /// <summary>
    /// Converts the Db enum of the lubricant type to the Sizer corresponding enum.
    /// </summary>
    /// <param name="dbValue">The Db enum value.</param>
    /// <returns>the Sizer enum value.</returns>
    public static GearLubricant ToSizerEnum(this LubricantTypeDb dbValue) => dbValue switch
    {
        LubricantTypeDb.Grease => GearLubricant.GREASE,
        LubricantTypeDb.OilBath => GearLubricant.OIL_BATH,
        _ => GearLubricant.GREASE
    };

    /// <summary>
    /// Method that converts the motor sizer enum to a mapped Database enum.
    /// </summary>
    /// <param name="value">the current sizer enum.</param>
    /// <returns>the Db enum that is mapped with the sizer enum.</returns>
    public static MotorTypeDb ToMotorTypeDb(this Shared.Common.DomainModel.Commons.Enums.MotorSolution value) => value switch
    {
        Shared.Common.DomainModel.Commons.Enums.MotorSolution.PMSM => MotorTypeDb.Torquemotors,
        Shared.Common.DomainModel.Commons.Enums.MotorSolution.IM => MotorTypeDb.Induction_Motor,
        Shared.Common.DomainModel.Commons.Enums.MotorSolution.SynRM => MotorTypeDb.Synchronous_Reluctance_Motor,
        Shared.Common.DomainModel.Commons.Enums.MotorSolution.Linear => MotorTypeDb.Linear_Motor,
        Shared.Common.DomainModel.Commons.Enums.MotorSolution.Asynchronous => MotorTypeDb.Asynchronous_Servomotors,
        Shared.Common.DomainModel.Commons.Enums.MotorSolution.SecondaryVoltage => MotorTypeDb.Wound_rotor_Motor_with_secondary_Voltage_Regulator,
        Shared.Common.DomainModel.Commons.Enums.MotorSolution.LDNZ => MotorTypeDb.Ldnz,
        _ => MotorTypeDb.Other_Motors
    };

    /// <summary>
    /// get the technology fieldbus DB regarding the sizer enum.
    /// </summary>
    /// <param name="value">the sizer value.</param>
    /// <returns>the db value.</returns>
    public static TechnologyFieldbusDb ToDbEnum(this Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus value) => value switch
    {
        Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus.Profibus => TechnologyFieldbusDb.Profibus,
        Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus.Profinet => TechnologyFieldbusDb.Profinet,
        Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus.EtherCat => TechnologyFieldbusDb.EtherCAT,
        Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus.SercosIV => TechnologyFieldbusDb.SercosIV,
        Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus.EtherNetIp => TechnologyFieldbusDb.EtherNetIp23,
        Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus.Powerlink => TechnologyFieldbusDb.Powerlink,
        Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus.Modbus => TechnologyFieldbusDb.Modbus,
        _ => TechnologyFieldbusDb.Other
    };

    /// <summary>
    /// Method converts the Sizer enum to the database enum.
    /// </summary>
    /// <param name="value">the sizer enum.</param>
    /// <returns>the database enum.</returns>
    public static TechnologyMotionControlDb ToDbEnum(this Shared.Common.DomainModel.Commons.Enums.TechnologyMotionControl value) => value switch
    {
        Shared.Common.DomainModel.Commons.Enums.TechnologyMotionControl.Point2Point => TechnologyMotionControlDb.Point2Point,
        Shared.Common.DomainModel.Commons.Enums.TechnologyMotionControl.Speed => TechnologyMotionControlDb.Speed,
        Shared.Common.DomainModel.Commons.Enums.TechnologyMotionControl.Torque => TechnologyMotionControlDb.Torque,
        _ => TechnologyMotionControlDb.NoTechnology
    };

    /// <summary>
    /// Method to convert the  domain enum to the db enum.
    /// </summary>
    /// <param name="value">the domain enum.</param>
    /// <returns>the db enum.</returns>
    public static TechnologyNumericalControlTypeDb ToDbEnum(this Shared.Common.DomainModel.Commons.Enums.TechnologyNumericalControlType value) => value switch
    {
        Shared.Common.DomainModel.Commons.Enums.TechnologyNumericalControlType.V_Control_ => TechnologyNumericalControlTypeDb.V_Control,
        Shared.Common.DomainModel.Commons.Enums.TechnologyNumericalControlType.VF_Control_ => TechnologyNumericalControlTypeDb.VF_Control,
        Shared.Common.DomainModel.Commons.Enums.TechnologyNumericalControlType.SeamlessRegulation_ => TechnologyNumericalControlTypeDb.SeamlessRegulation,
        _ => TechnologyNumericalControlTypeDb.NoTechnology
    };
}
