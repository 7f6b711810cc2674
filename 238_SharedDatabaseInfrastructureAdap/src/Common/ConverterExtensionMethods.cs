/*
 * Converts database entity values (stored curves, flag enums, a nullable bool and supply records)
 * into the curve classes, enums and lists of the domain model, and turns one domain control mode
 * back into a database flag mask. Every method is an independent static extension method with no
 * shared state, so they can be called in any order. Database flag enums are unpacked bit by bit
 * into lists, or recombined into domain flag enums, by a fixed sequence of HasFlag checks.
 * Single-value enums are mapped by switches that either throw or fall back to a default value when
 * a value is not listed.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;
using Shared.Database.Infrastructure.Enums;
using Shared.Motor.DomainModel.Enums;
using System.Diagnostics;
using Type = Shared.Motor.DomainModel.Enums.Type;

namespace Shared.Database.Infrastructure.Adapters.Common;

public static partial class ConverterExtensionMethods
{
    /// <summary>
    /// A null entity yields null, not an empty curve, so callers must handle null. Points are
    /// copied in stored order into new CurvePoint2D objects in a new list, so later changes to the
    /// entity's point collection do not reach the returned curve.
    /// </summary>
    public static CurveData2D? ToSizerCurve(this CurveDataDb<CurvePoint2DDb>? curveDataDb)
    {
        if (curveDataDb == null)
        {
            return null;
        }

        var curve2d = new CurveData2D(curveDataDb.CurvePoints.Select(curvePoint => new CurvePoint2D(curvePoint.X, curvePoint.Y)).ToList());
        return curve2d;
    }

    /// <summary>
    /// Same as the 2D overload but keeps Z as well. A null entity returns null, and each stored
    /// point becomes a new CurvePoint3D in the same order.
    /// </summary>
    public static CurveData3D? ToSizerCurve(this CurveDataDb<CurvePoint3DDb>? curveDataDb)
    {
        if (curveDataDb == null)
        {
            return null;
        }

        var curve3d = new CurveData3D(curveDataDb.CurvePoints.Select(curvePoint => new CurvePoint3D(curvePoint.X, curvePoint.Y, curvePoint.Z)).ToList());
        return curve3d;
    }

    /// <summary>
    /// Strict one-to-one mapping. Any TerminalModuleTypeDb value without an arm here throws
    /// UnreachableException, so a new database member needs a new arm before it can be read.
    /// </summary>
    public static TerminalModule ToSizerTerminalModule(this TerminalModuleTypeDb tmTypeDb)
    {
        return tmTypeDb switch
        {
            TerminalModuleTypeDb.TM41_3 => TerminalModule.TM41_3,
            TerminalModuleTypeDb.TM120 => TerminalModule.TM120,
            TerminalModuleTypeDb.TM150 => TerminalModule.TM150,
            TerminalModuleTypeDb.TM15_DIDO => TerminalModule.TM15_DIDO,
            TerminalModuleTypeDb.TM15 => TerminalModule.TM15,
            TerminalModuleTypeDb.TM31 => TerminalModule.TM31,
            TerminalModuleTypeDb.TM41 => TerminalModule.TM41,
            TerminalModuleTypeDb.TM54F => TerminalModule.TM54F,
            _ => throw new UnreachableException($"Missing mapping for {tmTypeDb}")
        };
    }

    /// <summary>
    /// A null input returns an empty list rather than null. HasFlag is true when all bits of the
    /// tested flag are set, so a combined value yields several entries. They are added in the fixed
    /// order of the checks below, not in bit order; for example, Profinet|ProfibusDP gives
    /// [Profibus_dp, Profinet].
    /// </summary>
    public static List<TechnologyFieldbus> ToSizerEnumList(this TechnologyFieldbusDb? technologyFieldbusDb)
    {
        var list = new List<TechnologyFieldbus>();
        if (technologyFieldbusDb == null)
        {
            return list;
        }

        if (technologyFieldbusDb.Value.HasFlag(TechnologyFieldbusDb.ASi))
        {
            list.Add(TechnologyFieldbus.AS_i);
        }

        if (technologyFieldbusDb.Value.HasFlag(TechnologyFieldbusDb.ProfibusDP))
        {
            list.Add(TechnologyFieldbus.Profibus_dp);
        }

        if (technologyFieldbusDb.Value.HasFlag(TechnologyFieldbusDb.Profinet))
        {
            list.Add(TechnologyFieldbus.Profinet);
        }

        if (technologyFieldbusDb.Value.HasFlag(TechnologyFieldbusDb.EtherCat))
        {
            list.Add(TechnologyFieldbus.EtherCat);
        }

        if (technologyFieldbusDb.Value.HasFlag(TechnologyFieldbusDb.USS_ModbusRTU))
        {
            list.Add(TechnologyFieldbus.USS_Modbus_RTU);
        }

        if (technologyFieldbusDb.Value.HasFlag(TechnologyFieldbusDb.CanOpen))
        {
            list.Add(TechnologyFieldbus.CanOpen);
        }

        if (technologyFieldbusDb.Value.HasFlag(TechnologyFieldbusDb.IoControlled))
        {
            list.Add(TechnologyFieldbus.IoControlled);
        }

        return list;
    }

    /// <summary>
    /// Collected in a HashSet because several database flags map to the same domain value. For
    /// example, PositioningViaSimatic|MotionControlViaSimotion adds PlcBased twice but yields a
    /// single entry. The order of the returned list comes from enumerating the set, which is not a
    /// documented guarantee of insertion order.
    /// </summary>
    public static List<TechnologyMotionControl> ToSizerEnumList(this TechnologyMotionControlDb technologyMotionControlDb)
    {
        var list = new HashSet<TechnologyMotionControl>();

        if (technologyMotionControlDb.HasFlag(TechnologyMotionControlDb.PositioningViaEpos))
        {
            list.Add(TechnologyMotionControl.DriveControllerEpos);
        }

        if (technologyMotionControlDb.HasFlag(TechnologyMotionControlDb.PositioningViaSimatic))
        {
            list.Add(TechnologyMotionControl.PlcBased);
        }

        if (technologyMotionControlDb.HasFlag(TechnologyMotionControlDb.MotionControlViaSimatic))
        {
            list.Add(TechnologyMotionControl.PlcBased);
        }

        if (technologyMotionControlDb.HasFlag(TechnologyMotionControlDb.MotionControlViaSinamicsTec))
        {
            list.Add(TechnologyMotionControl.DriveControllerEpos);
        }

        if (technologyMotionControlDb.HasFlag(TechnologyMotionControlDb.MotionControlViaSimotion))
        {
            list.Add(TechnologyMotionControl.PlcBased);
        }

        if (technologyMotionControlDb.HasFlag(TechnologyMotionControlDb.NumericControlViaSinumerik))
        {
            list.Add(TechnologyMotionControl.NumericalControl);
        }

        return list.ToList();
    }

    /// <summary>
    /// Several database methods collapse into one control mode. Each pair is tested with a single
    /// OR, so a mode appears at most once; for example,
    /// SpeedControlledSensorless|SpeedControlledWithEncoderVector gives just [Vector].
    /// FrequencyControlled|BlockControlled gives [V_f, Servo].
    /// </summary>
    public static List<ControlMode> ToSizerControlMode(this ControlMethodDb controlMethodDb)
    {
        var list = new List<ControlMode>();

        if (controlMethodDb.HasFlag(ControlMethodDb.FrequencyControlled))
        {
            list.Add(ControlMode.V_f);
        }

        if (controlMethodDb.HasFlag(ControlMethodDb.SpeedControlledSensorless) || controlMethodDb.HasFlag(ControlMethodDb.SpeedControlledWithEncoderVector))
        {
            list.Add(ControlMode.Vector);
        }

        if (controlMethodDb.HasFlag(ControlMethodDb.SpeedControlledWithEncoderServo) || controlMethodDb.HasFlag(ControlMethodDb.BlockControlled))
        {
            list.Add(ControlMode.Servo);
        }

        if (controlMethodDb.HasFlag(ControlMethodDb.SpeedControlledSensorless_FW64) || controlMethodDb.HasFlag(ControlMethodDb.SpeedControlledWithEncoderVector_FW64))
        {
            list.Add(ControlMode.Vector_FW64);
        }

        return list;
    }

    /// <summary>
    /// Builds the inverse of ToSizerControlMode: each mode returns the mask of every database flag
    /// that ToSizerControlMode turns into that mode. For example, Servo gives
    /// SpeedControlledWithEncoderServo|BlockControlled, and converting that mask forward again
    /// gives [Servo].
    /// </summary>
    public static ControlMethodDb ToDbEnum(this ControlMode? controlMode)
    {
        if (controlMode != null)
        {
            switch (controlMode)
            {
                case ControlMode.Vector_FW64:
                    return ControlMethodDb.SpeedControlledSensorless_FW64 | ControlMethodDb.SpeedControlledWithEncoderVector_FW64;

                case ControlMode.Servo:
                    return ControlMethodDb.SpeedControlledWithEncoderServo | ControlMethodDb.BlockControlled;

                case ControlMode.Vector:
                    return ControlMethodDb.SpeedControlledSensorless | ControlMethodDb.SpeedControlledWithEncoderVector;

                case ControlMode.V_f:
                    return ControlMethodDb.FrequencyControlled; 
            }
        }

        // Reached when the mode is null, or when it is a value without a case above. It ORs every
        // defined ControlMethodDb member together, giving a mask with all defined bits set.
        return Enum.GetValues<ControlMethodDb>().Aggregate((all, method) => all | method);
    }

    /// <summary>
    /// Each database flag maps to exactly one axis type, checked in the fixed order below. A value
    /// with none of these bits set gives an empty list, and bits not tested here are ignored.
    /// </summary>
    public static List<AxisType> ToSizerAxisType(this AxisTypeDb axisTypeDb)
    {
        var list = new List<AxisType>();

        if (axisTypeDb.HasFlag(AxisTypeDb.DriveBasedPositioning))
        {
            list.Add(AxisType.DriveControlledAxis);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.SpeedControlled))
        {
            list.Add(AxisType.PlcS71500SpeedAxis);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.PlcBasedPositioning))
        {
            list.Add(AxisType.PlcS71500PositionAxis);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.Synchronous))
        {
            list.Add(AxisType.PlcS71500SynchronousAxis);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.ExternalPlcAuxiliary))
        {
            list.Add(AxisType.ExternalPlcAuxiliaryAxis);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.NcInterpolation))
        {
            list.Add(AxisType.NcInterpolationAxis);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.NcInterpolationSpindle))
        {
            list.Add(AxisType.NcInterpolationSpindle);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.NcPosition))
        {
            list.Add(AxisType.NcPositionAxis);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.NcAuxiliarySpindle))
        {
            list.Add(AxisType.NcAuxiliarySpindle);
        }

        return list;
    }

    /// <summary>
    /// Three-state mapping: null gives Any, true gives FeedbackMainSupply, and false gives
    /// DissipateBrakeResistor.
    /// </summary>
    public static TechnologyRegenerativeBrake ToTechnologyRegenerativeBrake(this bool? value)
    {
        if (value == null)
        {
            return TechnologyRegenerativeBrake.Any;
        }

        return value.Value ? TechnologyRegenerativeBrake.FeedbackMainSupply : TechnologyRegenerativeBrake.DissipateBrakeResistor;
    }
    
    #region Converter


    /// <summary>
    /// Extension method to convert an enum value from the locally
    /// defined <see cref="FreqConvInstallationDb"/> to the <see cref="PortfolioInstallation"/> enum
    /// in the application code.
    /// </summary>
    /// <param name="value">The enum value of <see cref="FreqConvInstallationDb"/> type that needs to be converted.</param>
    /// <returns>The corresponding enum value of <see cref="PortfolioInstallation"/> type.</returns>
    public static PortfolioInstallation ToSizerEnum(this FreqConvInstallationDb value)
    {
        // Two database values collapse into each installation: BuiltIn and Cabinet become
        // CentralCabinetMounted, while MotorIntegrated and Decentralized become
        // DecentralDistributedSingleAxis. Any other value, including a combination of these if the
        // enum allows one, throws ArgumentException.
        switch (value)
        {
            case FreqConvInstallationDb.BuiltIn:
            case FreqConvInstallationDb.Cabinet:
                return PortfolioInstallation.CentralCabinetMounted;
            case FreqConvInstallationDb.MotorIntegrated:
            case FreqConvInstallationDb.Decentralized:
                return PortfolioInstallation.DecentralDistributedSingleAxis;
            default:
                throw new ArgumentException("Invalid enum value");
        }
    }

    /// <summary>
    /// Extension method to convert an enum value from the locally
    /// defined <see cref="FunctionModuleDb"/> to the <see cref="FunctionModule"/> enum
    /// in the application code.
    /// </summary>
    /// <param name="functionModuleDb">The enum value of <see cref="FunctionModuleDb"/> type that needs to be converted.</param>
    /// <returns>The corresponding enum value of <see cref="FunctionModule"/> type.</returns>
    public static IList<FunctionModule> ToSizerFunctionModule(this FunctionModuleDb functionModuleDb)
    {
        // Each set flag adds one module abbreviation in the fixed order of the checks; for
        // example, SetpointChannel|BasicPositioner gives [SC, BP]. A value with none of these bits
        // set gives an empty list.
        var list = new List<FunctionModule>();

        if (functionModuleDb.HasFlag(FunctionModuleDb.SetpointChannel))
        {
            list.Add(FunctionModule.SC);
        }

        if (functionModuleDb.HasFlag(FunctionModuleDb.ExtendedBrakeControl))
        {
            list.Add(FunctionModule.EBC);
        }

        if (functionModuleDb.HasFlag(FunctionModuleDb.TechnologyController))
        {
            list.Add(FunctionModule.TC);
        }

        if (functionModuleDb.HasFlag(FunctionModuleDb.ExtendedMessagesMonitoring))
        {
            list.Add(FunctionModule.EMM);
        }

        if (functionModuleDb.HasFlag(FunctionModuleDb.BasicPositioner))
        {
            list.Add(FunctionModule.BP);
        }

        return list;
    }

    /// <summary>
    /// Extension method to convert an enum value from the locally
    /// defined <see cref="FieldbusInterfaceDb"/> to the <see cref="TechnologyFieldbus"/> enum
    /// in the application code.
    /// </summary>
    /// <param name="fieldbusInterfaceDb">The enum value of <see cref="FieldbusInterfaceDb"/> type that needs to be converted.</param>
    /// <returns>The corresponding enum value of <see cref="TechnologyFieldbus"/> type.</returns>
    public static IList<TechnologyFieldbus> ToSizerFieldbusInterface(
        this FieldbusInterfaceDb fieldbusInterfaceDb)
    {
        // Produces the same domain values as the nullable TechnologyFieldbusDb overload of
        // ToSizerEnumList, but reads FieldbusInterfaceDb, has no null case and returns IList.
        // Entries follow the fixed check order; for example, CanOpen|Asi gives [AS_i, CanOpen].
        var list = new List<TechnologyFieldbus>();

        if (fieldbusInterfaceDb.HasFlag(FieldbusInterfaceDb.Asi))
        {
            list.Add(TechnologyFieldbus.AS_i);
        }

        if (fieldbusInterfaceDb.HasFlag(FieldbusInterfaceDb.ProfibusDp))
        {
            list.Add(TechnologyFieldbus.Profibus_dp);
        }

        if (fieldbusInterfaceDb.HasFlag(FieldbusInterfaceDb.Profinet))
        {
            list.Add(TechnologyFieldbus.Profinet);
        }

        if (fieldbusInterfaceDb.HasFlag(FieldbusInterfaceDb.EtherCat))
        {
            list.Add(TechnologyFieldbus.EtherCat);
        }

        if (fieldbusInterfaceDb.HasFlag(FieldbusInterfaceDb.UssModbusRtu))
        {
            list.Add(TechnologyFieldbus.USS_Modbus_RTU);
        }

        if (fieldbusInterfaceDb.HasFlag(FieldbusInterfaceDb.CanOpen))
        {
            list.Add(TechnologyFieldbus.CanOpen);
        }

        if (fieldbusInterfaceDb.HasFlag(FieldbusInterfaceDb.IoControlled))
        {
            list.Add(TechnologyFieldbus.IoControlled);
        }

        return list;
    }

    /// <summary>
    /// Extension method to convert an enum value from the locally
    /// defined <see cref="TypeOfConstructionFlagDb"/> to the <see cref="TypeOfConstruction"/> enum
    /// in the application code.
    /// </summary>
    /// <param name="typeOfConstructionFlagDb">The enum value of <see cref="TypeOfConstructionFlagDb"/> type that needs to be converted.</param>
    /// <returns>The corresponding enum value of <see cref="TypeOfConstruction"/> type.</returns>
    public static IList<TypeOfConstruction> ToSizerEnumList(this TypeOfConstructionFlagDb typeOfConstructionFlagDb)
    {
        // Only Booksize and BooksizeCompact are tested; any other bits in the value are ignored. A
        // value with both set gives [Booksize, BooksizeCompact].
        var list = new List<TypeOfConstruction>();

        if (typeOfConstructionFlagDb.HasFlag(TypeOfConstructionFlagDb.Booksize))
        {
            list.Add(TypeOfConstruction.Booksize);
        }

        if (typeOfConstructionFlagDb.HasFlag(TypeOfConstructionFlagDb.BooksizeCompact))
        {
            list.Add(TypeOfConstruction.BooksizeCompact);
        }

        return list;
    }

    /// <summary>
    /// Converts a SupplySystemDb object into a formatted string representation.
    /// The returned string contains voltage, number of phases, and frequency values in a specific format.
    /// </summary>
    /// <param name="supplySystemDb">The SupplySystemDb object containing the data to convert.</param>
    /// <returns>A string in the format "{Voltage}V {Phases}AC {Frequency}Hz" if the input object is not null; otherwise, null.</returns>
    public static string? ToSizerString(this SupplySystemDb? supplySystemDb)
    {
        // For example, Voltage 400, Phases 3 and Frequency 50 give "400V 3AC 50Hz". Interpolation
        // formats each value with the current culture, so a fractional number may use a comma as
        // the decimal separator.
        return supplySystemDb == null ? null : $"{supplySystemDb.Voltage}V {supplySystemDb.Phases}AC {supplySystemDb.Frequency}Hz";
    }
    #endregion

    #region Motor
    public static MotorTechnology ToSizerEnum(this MotorTechnologyDb technologyDb)
    {
        // Values not listed map to UNKNOWN instead of throwing, unlike the terminal module
        // mapping.
        return technologyDb switch
        {
            MotorTechnologyDb.Asynchronous => MotorTechnology.Asynchronous,
            MotorTechnologyDb.Synchron => MotorTechnology.Synchron,
            MotorTechnologyDb.Reluctance => MotorTechnology.Reluctance,
            _ => MotorTechnology.UNKNOWN
        };
    }

    public static CurrentCalculationMethod ToSizerEnum(this CurrentCalculationMethodDb currentCalcMethodDb)
    {
        // Values not listed fall back to Algorithm, the same result as the explicit Algorithm arm.
        return currentCalcMethodDb switch
        {
            CurrentCalculationMethodDb.Algorithm => CurrentCalculationMethod.Algorithm,
            CurrentCalculationMethodDb.CurrentMap => CurrentCalculationMethod.CurrentMap,
            _ => CurrentCalculationMethod.Algorithm,
        };
    }

    /// <summary>
    /// Rebuilds the domain flag enum bit by bit: each database flag contributes its domain
    /// counterpart, and otherwise Type.None, and the results are ORed. For example,
    /// Servo|SpindleCompact gives Type.Servo|Type.SpindleCompact, and database bits not tested here
    /// are dropped.
    /// </summary>
    public static Type ToSizerEnum(this MotorTypeDb type)
    {
        return
            (type.HasFlag(MotorTypeDb.Servo) ? Type.Servo : Type.None) |
            (type.HasFlag(MotorTypeDb.MainsMotorAtConverter) ? Type.MainsMotorAtConverter : Type.None) |
            (type.HasFlag(MotorTypeDb.ConverterDutyMotor) ? Type.ConverterDutyMotor : Type.None) |
            (type.HasFlag(MotorTypeDb.SpindleCompact) ? Type.SpindleCompact : Type.None) |
            (type.HasFlag(MotorTypeDb.SpindleBuiltIn) ? Type.SpindleBuiltIn : Type.None) |
            (type.HasFlag(MotorTypeDb.TorqueComplete) ? Type.TorqueComplete : Type.None) |
            (type.HasFlag(MotorTypeDb.TorqueBuiltIn) ? Type.TorqueBuiltIn : Type.None) |
            (type.HasFlag(MotorTypeDb.BrushlessDCMotor) ? Type.BrushlessDCMotor : Type.None);
    }

    /// <summary>
    /// Member names differ on two arms: SelfCooling becomes SelfVentilated and ForcedAirCooling
    /// becomes ForceVentilated. Values not listed map to UNKNOWN.
    /// </summary>
    public static CoolingMethod ToSizerEnum(this MotorCoolingMethodDb coolingMethodDb)
    {
        return coolingMethodDb switch
        {
            MotorCoolingMethodDb.WaterCooling => CoolingMethod.WaterCooling,
            MotorCoolingMethodDb.NaturalCooling => CoolingMethod.NaturalCooling,
            MotorCoolingMethodDb.OpenCircuitVentilation => CoolingMethod.OpenCircuitVentilation,
            MotorCoolingMethodDb.SelfCooling => CoolingMethod.SelfVentilated,
            MotorCoolingMethodDb.ForcedAirCooling => CoolingMethod.ForceVentilated,
            _ => CoolingMethod.UNKNOWN
        };
    }

    /// <summary>
    /// Returns the converter domain's CoolingMethod, written with its full name so it is not
    /// confused with the CoolingMethod returned by the overload above. Values not listed map to
    /// UNKNOWN.
    /// </summary>
    public static Shared.Converter.DomainModel.Common.Enums.CoolingMethod ToSizerEnum(this FreqConvCoolingMethodDb coolingMethodDb)
    {
        return coolingMethodDb switch
        {
            FreqConvCoolingMethodDb.WaterCooling => Shared.Converter.DomainModel.Common.Enums.CoolingMethod.WaterCooling,
            FreqConvCoolingMethodDb.WaterCooledColdPlate => Shared.Converter.DomainModel.Common.Enums.CoolingMethod.WaterCooledColdPlate,
            FreqConvCoolingMethodDb.AirCooled => Shared.Converter.DomainModel.Common.Enums.CoolingMethod.AirCooled,
            FreqConvCoolingMethodDb.AirCooledPushThrough => Shared.Converter.DomainModel.Common.Enums.CoolingMethod.AirCooledPushThrough,
            FreqConvCoolingMethodDb.SelfVentilated => Shared.Converter.DomainModel.Common.Enums.CoolingMethod.SelfVentilated,
            FreqConvCoolingMethodDb.Liquid => Shared.Converter.DomainModel.Common.Enums.CoolingMethod.Liquid,
            _ => Shared.Converter.DomainModel.Common.Enums.CoolingMethod.UNKNOWN
        };
    }

    /// <summary>
    /// Values not listed fall back to Normal, the same result as the explicit Normal arm.
    /// </summary>
    public static Shared.Converter.DomainModel.Common.Enums.LoadType ToSizerEnum(this LoadTypeDb loadTypeDb)
    {
        return loadTypeDb switch
        {
            LoadTypeDb.Normal => Shared.Converter.DomainModel.Common.Enums.LoadType.Normal,
            LoadTypeDb.C_Type => Shared.Converter.DomainModel.Common.Enums.LoadType.C_Type,
            LoadTypeDb.D_Type => Shared.Converter.DomainModel.Common.Enums.LoadType.D_Type,
            _ => Shared.Converter.DomainModel.Common.Enums.LoadType.Normal
        };
    }

    /// <summary>
    /// Zone1 becomes ExDbZone1 and Zone2 becomes ExEcZone2, ORed together. A value with both bits
    /// set keeps both, and one with neither gives None.
    /// </summary>
    public static ExplosionProtectionGas ToSizerEnum(this ExplosionProtectionGasDb explosionProtection)
    {
        return
            (explosionProtection.HasFlag(ExplosionProtectionGasDb.Zone1) ? ExplosionProtectionGas.ExDbZone1 : ExplosionProtectionGas.None) |
            (explosionProtection.HasFlag(ExplosionProtectionGasDb.Zone2) ? ExplosionProtectionGas.ExEcZone2 : ExplosionProtectionGas.None);
    }

    /// <summary>
    /// Zone21 becomes ExTbZone21 and Zone22 becomes ExTcZone22, combined by OR in the same way as
    /// the gas mapping above.
    /// </summary>
    public static ExplosionProtectionDust ToSizerEnum(this ExplosionProtectionDustDb explosionProtection)
    {
        return
            (explosionProtection.HasFlag(ExplosionProtectionDustDb.Zone21) ? ExplosionProtectionDust.ExTbZone21 : ExplosionProtectionDust.None) |
            (explosionProtection.HasFlag(ExplosionProtectionDustDb.Zone22) ? ExplosionProtectionDust.ExTcZone22 : ExplosionProtectionDust.None);
    }

    #endregion
}
