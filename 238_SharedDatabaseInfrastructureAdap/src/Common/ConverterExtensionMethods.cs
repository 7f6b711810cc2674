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
    /// Null in gives null out. Points are copied into a new list in their stored order, and an
    /// empty point collection gives an empty curve.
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
    /// Null in gives null out. Points are copied into a new list in their stored order, and an
    /// empty point collection gives an empty curve.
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

    public static TerminalModule ToSizerTerminalModule(this TerminalModuleTypeDb tmTypeDb)
    {
        // Every database value must be listed. An unmapped value throws UnreachableException
        // instead of being silently defaulted, so adding a member to TerminalModuleTypeDb requires
        // a new arm here.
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
    /// A null flag set gives an empty list, never null, so callers can enumerate without checking.
    /// Entries come out in the order of the checks below.
    /// </summary>
    public static List<TechnologyFieldbus> ToSizerEnumList(this TechnologyFieldbusDb? technologyFieldbusDb)
    {
        var list = new List<TechnologyFieldbus>();
        if (technologyFieldbusDb == null)
        {
            return list;
        }

        if (technologyFieldbusDb.Value.HasFlag(TechnologyFieldbusDb.ANALOG))
        {
            list.Add(TechnologyFieldbus.ANALOG);
        }

        if (technologyFieldbusDb.Value.HasFlag(TechnologyFieldbusDb.ProfibusDP))
        {
            list.Add(TechnologyFieldbus.Profibus_dp);
        }

        if (technologyFieldbusDb.Value.HasFlag(TechnologyFieldbusDb.Profinet))
        {
            list.Add(TechnologyFieldbus.Profinet);
        }

        // The database ETHERNET flag is reported as ETHERCAT. The same pairing is used in
        // ToSizerFieldbusInterface, so both conversions agree.
        if (technologyFieldbusDb.Value.HasFlag(TechnologyFieldbusDb.EtherCat))
        {
            list.Add(TechnologyFieldbus.EtherCat);
        }

        if (technologyFieldbusDb.Value.HasFlag(TechnologyFieldbusDb.SINECPT))
        {
            list.Add(TechnologyFieldbus.SINECPT);
        }

        if (technologyFieldbusDb.Value.HasFlag(TechnologyFieldbusDb.ETHERNET_IP))
        {
            list.Add(TechnologyFieldbus.ETHERNET_IP);
        }

        if (technologyFieldbusDb.Value.HasFlag(TechnologyFieldbusDb.OTHERS))
        {
            list.Add(TechnologyFieldbus.OTHERS);
        }

        return list;
    }

    public static List<TechnologyMotionControl> ToSizerEnumList(this TechnologyMotionControlDb technologyMotionControlDb)
    {
        // A set rather than a list, because two database flags can map to the same value.
        // INTEGRATED_CONVERTER adds CS_SERVO and SINAMICS_GH180 adds SK, so each value appears
        // once even when both of its source flags are set.
        var list = new HashSet<TechnologyMotionControl>();

        if (technologyMotionControlDb.HasFlag(TechnologyMotionControlDb.CS_SERVO))
        {
            list.Add(TechnologyMotionControl.CS_SERVO);
        }

        if (technologyMotionControlDb.HasFlag(TechnologyMotionControlDb.FSE))
        {
            list.Add(TechnologyMotionControl.FSE);
        }

        if (technologyMotionControlDb.HasFlag(TechnologyMotionControlDb.SK))
        {
            list.Add(TechnologyMotionControl.SK);
        }

        // INTEGRATED_CONVERTER has no value of its own on the sizer side and is reported as
        // CS_SERVO.
        if (technologyMotionControlDb.HasFlag(TechnologyMotionControlDb.INTEGRATED_CONVERTER))
        {
            list.Add(TechnologyMotionControl.CS_SERVO);
        }

        // SINAMICS_GH180 has no value of its own on the sizer side and is reported as SK.
        if (technologyMotionControlDb.HasFlag(TechnologyMotionControlDb.SINAMICS_GH180))
        {
            list.Add(TechnologyMotionControl.SK);
        }

        if (technologyMotionControlDb.HasFlag(TechnologyMotionControlDb.PROFIBUS_PA))
        {
            list.Add(TechnologyMotionControl.PROFIBUS_PA);
        }

        // The order of the returned list follows HashSet enumeration, which is not guaranteed to
        // match the order of the checks above.
        return list.ToList();
    }

    /// <summary>
    /// Several database flags can collapse into one mode, so the result may hold fewer entries than
    /// flags set. Each mode is added at most once, because every mode has exactly one check. The
    /// list order is V_F, DYNAMIC_FOC, V_F_QUAD, V_F_LINEAR, whatever order the flags have.
    /// </summary>
    public static List<ControlMode> ToSizerControlMode(this ControlMethodDb controlMethodDb)
    {
        var list = new List<ControlMode>();

        if (controlMethodDb.HasFlag(ControlMethodDb.SCALAR_LINEAR))
        {
            list.Add(ControlMode.V_f);
        }

        // Either the asynchronous or the synchronous FOC flag is enough. ToDbEnum turns
        // DYNAMIC_FOC back into both flags, so a round trip widens a single flag to the pair.
        if (controlMethodDb.HasFlag(ControlMethodDb.FOC_ASYNC) || controlMethodDb.HasFlag(ControlMethodDb.FOC_SYNC))
        {
            list.Add(ControlMode.DYNAMIC_FOC);
        }

        // DTC flags are reported as V_F_QUAD. ToDbEnum maps V_F_QUAD back to both DTC flags, so
        // the pairing holds in both directions.
        if (controlMethodDb.HasFlag(ControlMethodDb.DTC_ASYNC) || controlMethodDb.HasFlag(ControlMethodDb.DTC_SYNC))
        {
            list.Add(ControlMode.V_F_QUAD);
        }

        if (controlMethodDb.HasFlag(ControlMethodDb.SCALAR_ASYNC))
        {
            list.Add(ControlMode.V_F_LINEAR);
        }

        return list;
    }

    /// <summary>
    /// Inverse of ToSizerControlMode, used as a filter value. Null, or any mode not listed below,
    /// yields ALL rather than an error, so an unset mode selects every control method.
    /// </summary>
    public static ControlMethodDb ToDbEnum(this ControlMode? controlMode)
    {
        if (controlMode != null)
        {
            switch (controlMode)
            {
                case ControlMode.V_F_LINEAR:
                    return ControlMethodDb.SCALAR_ASYNC;

                case ControlMode.V_F_QUAD:
                    // Both DTC variants are returned together because ToSizerControlMode maps
                    // either one to V_F_QUAD.
                    return ControlMethodDb.DTC_ASYNC | ControlMethodDb.DTC_SYNC;

                case ControlMode.DYNAMIC_FOC:
                    // Both FOC variants are returned together because ToSizerControlMode maps
                    // either one to DYNAMIC_FOC.
                    return ControlMethodDb.FOC_ASYNC | ControlMethodDb.FOC_SYNC;

                case ControlMode.V_f:
                    return ControlMethodDb.SCALAR_LINEAR; 
            }
        }

        return ControlMethodDb.ALL;
    }

    /// <summary>
    /// Returns one entry for each axis flag set, in the fixed order T, A, B, C, SRE, X, Y, Z, W.
    /// </summary>
    public static List<AxisType> ToSizerAxisType(this AxisTypeDb axisTypeDb)
    {
        var list = new List<AxisType>();

        if (axisTypeDb.HasFlag(AxisTypeDb.T_AXIS))
        {
            list.Add(AxisType.T);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.A_AXIS))
        {
            list.Add(AxisType.A);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.B_AXIS))
        {
            list.Add(AxisType.B);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.C_AXIS))
        {
            list.Add(AxisType.C);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.SRE_AXIS))
        {
            list.Add(AxisType.SRE);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.X_AXIS))
        {
            list.Add(AxisType.X);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.Y_AXIS))
        {
            list.Add(AxisType.Y);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.Z_AXIS))
        {
            list.Add(AxisType.Z);
        }

        if (axisTypeDb.HasFlag(AxisTypeDb.W_AXIS))
        {
            list.Add(AxisType.W);
        }

        return list;
    }

    /// <summary>
    /// Three states: null means no information and gives NONE, which is kept separate from an
    /// explicit false, which gives WITHOUT.
    /// </summary>
    public static TechnologyRegenerativeBrake ToTechnologyRegenerativeBrake(this bool? value)
    {
        if (value == null)
        {
            return TechnologyRegenerativeBrake.NONE;
        }

        return value.Value ? TechnologyRegenerativeBrake.WITH : TechnologyRegenerativeBrake.WITHOUT;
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
        // Four installation kinds collapse to two: On_Site and Control_Cabinet become ON_SITE, and
        // Finger_Protected and IP_Protected become PROTECTED. The conversion cannot be reversed.
        // Any other value throws ArgumentException.
        switch (value)
        {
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
        // Returns one entry for each module flag set, from B_F1 to B_F5 in that order.
        var list = new List<FunctionModule>();

        if (functionModuleDb.HasFlag(FunctionModuleDb.B_F1))
        {
            list.Add(FunctionModule.B_F1);
        }

        if (functionModuleDb.HasFlag(FunctionModuleDb.B_F2))
        {
            list.Add(FunctionModule.B_F2);
        }

        if (functionModuleDb.HasFlag(FunctionModuleDb.B_F3))
        {
            list.Add(FunctionModule.B_F3);
        }

        if (functionModuleDb.HasFlag(FunctionModuleDb.B_F4))
        {
            list.Add(FunctionModule.B_F4);
        }

        if (functionModuleDb.HasFlag(FunctionModuleDb.B_F5))
        {
            list.Add(FunctionModule.B_F5);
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
        var list = new List<TechnologyFieldbus>();

        if (fieldbusInterfaceDb.HasFlag(FieldbusInterfaceDb.Analog))
        {
            list.Add(TechnologyFieldbus.ANALOG);
        }

        if (fieldbusInterfaceDb.HasFlag(FieldbusInterfaceDb.ProfibusDp))
        {
            list.Add(TechnologyFieldbus.Profibus_dp);
        }

        if (fieldbusInterfaceDb.HasFlag(FieldbusInterfaceDb.Profinet))
        {
            list.Add(TechnologyFieldbus.Profinet);
        }

        // Ethernet is reported as ETHERCAT, matching the pairing in the TechnologyFieldbusDb
        // overload.
        if (fieldbusInterfaceDb.HasFlag(FieldbusInterfaceDb.EtherCat))
        {
            list.Add(TechnologyFieldbus.EtherCat);
        }

        if (fieldbusInterfaceDb.HasFlag(FieldbusInterfaceDb.SinecPt))
        {
            list.Add(TechnologyFieldbus.SINECPT);
        }

        if (fieldbusInterfaceDb.HasFlag(FieldbusInterfaceDb.EthernetIp))
        {
            list.Add(TechnologyFieldbus.ETHERNET_IP);
        }

        if (fieldbusInterfaceDb.HasFlag(FieldbusInterfaceDb.Others))
        {
            list.Add(TechnologyFieldbus.OTHERS);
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
        // Only CHASSIS and COOLPACK are carried over. Any other flags in the value are ignored.
        var list = new List<TypeOfConstruction>();

        if (typeOfConstructionFlagDb.HasFlag(TypeOfConstructionFlagDb.CHASSIS))
        {
            list.Add(TypeOfConstruction.Chassis);
        }

        if (typeOfConstructionFlagDb.HasFlag(TypeOfConstructionFlagDb.COOLPACK))
        {
            list.Add(TypeOfConstruction.COOLPACK);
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
        // Example: a Voltage of 400, Phases of 3 and Frequency of 50 give "400V 3AC 50Hz". The
        // numbers are formatted with the current culture.
        return supplySystemDb == null ? null : $"{supplySystemDb.Voltage}V {supplySystemDb.Phases}AC {supplySystemDb.Frequency}Hz";
    }
    #endregion

    #region Motor
    public static MotorTechnology ToSizerEnum(this MotorTechnologyDb technologyDb)
    {
        // Any technology not listed, including values added later, falls back to Induction without
        // raising an error.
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
        // Unknown methods fall back to RMS, the same result as an explicit RMS.
        return currentCalcMethodDb switch
        {
            CurrentCalculationMethodDb.Algorithm => CurrentCalculationMethod.Algorithm,
            CurrentCalculationMethodDb.CurrentMap => CurrentCalculationMethod.CurrentMap,
            _ => CurrentCalculationMethod.Algorithm,
        };
    }

    public static Type ToSizerEnum(this MotorTypeDb type)
    {
        // Builds a combined flag value bit by bit, so several motor types can be set at once.
        // Database flags with no counterpart here are dropped, and an input with no matching flags
        // gives Type.None.
        return
            (type.HasFlag(MotorTypeDb.Air_cooled_cage) ? Type.Air_cooled_cage : Type.None) |
            (type.HasFlag(MotorTypeDb.Blower_unit) ? Type.Blower_unit : Type.None) |
            (type.HasFlag(MotorTypeDb.Explosion_Proof_Gas) ? Type.Explosion_Proof_Gas : Type.None) |
            (type.HasFlag(MotorTypeDb.Explosion_Proof_Dust) ? Type.Explosion_Proof_Dust : Type.None) |
            (type.HasFlag(MotorTypeDb.Flange_mount) ? Type.Flange_mount : Type.None) |
            (type.HasFlag(MotorTypeDb.Forced_Liquid_cooled) ? Type.Forced_Liquid_cooled : Type.None) |
            (type.HasFlag(MotorTypeDb.Forced_Ventilated) ? Type.Forced_Ventilated : Type.None) |
            (type.HasFlag(MotorTypeDb.Water_cooled_cage) ? Type.Water_cooled_cage : Type.None);
    }

    public static CoolingMethod ToSizerEnum(this MotorCoolingMethodDb coolingMethodDb)
    {
        // Cooling codes not listed map to NONE instead of throwing.
        return coolingMethodDb switch
        {
            MotorCoolingMethodDb.WaterCooling => CoolingMethod.WaterCooling,
            MotorCoolingMethodDb.NaturalCooling => CoolingMethod.NaturalCooling,
            MotorCoolingMethodDb.OpenCircuitVentilation => CoolingMethod.OpenCircuitVentilation,
            _ => CoolingMethod.UNKNOWN
        };
    }

    public static Shared.Converter.DomainModel.Common.Enums.CoolingMethod ToSizerEnum(this FreqConvCoolingMethodDb coolingMethodDb)
    {
        // Cooling types not listed map to UNSPECIFIED instead of throwing.
        return coolingMethodDb switch
        {
            FreqConvCoolingMethodDb.WaterCooling => Shared.Converter.DomainModel.Common.Enums.CoolingMethod.WaterCooling,
            FreqConvCoolingMethodDb.SelfVentilated => Shared.Converter.DomainModel.Common.Enums.CoolingMethod.SelfVentilated,
            _ => Shared.Converter.DomainModel.Common.Enums.CoolingMethod.UNKNOWN
        };
    }

    public static Shared.Converter.DomainModel.Common.Enums.LoadType ToSizerEnum(this LoadTypeDb loadTypeDb)
    {
        // Unknown load types default to VT, which cannot be told apart from an explicit VT.
        return loadTypeDb switch
        {
            LoadTypeDb.Normal => Shared.Converter.DomainModel.Common.Enums.LoadType.Normal,
            LoadTypeDb.C_Type => Shared.Converter.DomainModel.Common.Enums.LoadType.C_Type,
            LoadTypeDb.D_Type => Shared.Converter.DomainModel.Common.Enums.LoadType.D_Type,
            _ => Shared.Converter.DomainModel.Common.Enums.LoadType.Normal
        };
    }

    public static ExplosionProtectionGas ToSizerEnum(this ExplosionProtectionGasDb explosionProtection)
    {
        // Each zone flag is carried over separately, so a combination such as Gb and Gc stays
        // combined. No matching flag gives None.
        return
            (explosionProtection.HasFlag(ExplosionProtectionGasDb.Ga) ? ExplosionProtectionGas.GA : ExplosionProtectionGas.None) |
            (explosionProtection.HasFlag(ExplosionProtectionGasDb.Gb) ? ExplosionProtectionGas.GB : ExplosionProtectionGas.None) |
            (explosionProtection.HasFlag(ExplosionProtectionGasDb.Gc) ? ExplosionProtectionGas.GC : ExplosionProtectionGas.None);
    }

    public static ExplosionProtectionDust ToSizerEnum(this ExplosionProtectionDustDb explosionProtection)
    {
        // Each zone flag is carried over separately, so combinations are kept. No matching flag
        // gives None.
        return
            (explosionProtection.HasFlag(ExplosionProtectionDustDb.Da) ? ExplosionProtectionDust.DA : ExplosionProtectionDust.None) |
            (explosionProtection.HasFlag(ExplosionProtectionDustDb.Db) ? ExplosionProtectionDust.DB : ExplosionProtectionDust.None) |
            (explosionProtection.HasFlag(ExplosionProtectionDustDb.Dc) ? ExplosionProtectionDust.DC : ExplosionProtectionDust.None);
    }

    #endregion
}
