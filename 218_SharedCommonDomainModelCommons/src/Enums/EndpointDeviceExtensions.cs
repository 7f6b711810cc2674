/*
 * Sorts endpoint devices into broad device kinds and answers role questions about them. A static
 * lookup table gives each listed device a device type, GetDeviceType reads it, and most Is… checks
 * compare against that one result, so changing a table entry changes every check built on it. Some
 * checks use their own switch lists instead: single-axis control units, SMC sensor modules and
 * DME. Composite checks combine smaller ones with and/or logic. Terminal modules also get a
 * category and a number, both guarded by the table's TerminalModule type.
 */
namespace Shared.Common.DomainModel.Commons.Enums;

public static class EndpointDeviceExtensions
{
    /// <summary>
    /// Only read after initialization. Devices missing from the table fall back to
    /// EndpointDeviceType.None in GetDeviceType, so every type-based check gives false for them.
    /// Several devices share a type; for example, ALM, BLM and SLM are all line modules.
    /// </summary>
    private static readonly Dictionary<EndpointDevice, EndpointDeviceType> _typeMap = new()
    {
        { EndpointDevice.S120_CU320_2, EndpointDeviceType.ControlUnit },
        { EndpointDevice.S120_CU310_2, EndpointDeviceType.FrequencyConverterWithCu },
        { EndpointDevice.S210, EndpointDeviceType.FrequencyConverterWithCu },
        { EndpointDevice.CU305, EndpointDeviceType.FrequencyConverterWithCu },
        { EndpointDevice.S120_CU320_2_CM, EndpointDeviceType.ControlUnit },
        { EndpointDevice.G220, EndpointDeviceType.FrequencyConverterWithCu },
        { EndpointDevice.CU250S_2, EndpointDeviceType.FrequencyConverterWithCu },
        { EndpointDevice.CIM, EndpointDeviceType.FrequencyConverterWithCim },
        { EndpointDevice.Integrated, EndpointDeviceType.ControlUnit },
        { EndpointDevice.NX, EndpointDeviceType.ControlUnit },
        { EndpointDevice.ALM, EndpointDeviceType.LineModule },
        { EndpointDevice.BLM, EndpointDeviceType.LineModule },
        { EndpointDevice.SLM, EndpointDeviceType.LineModule },
        { EndpointDevice.SMM, EndpointDeviceType.MotorModule },
        { EndpointDevice.DMM, EndpointDeviceType.MotorModule },
        { EndpointDevice.Motor, EndpointDeviceType.Motor },
        { EndpointDevice.SMC10, EndpointDeviceType.SensorModule },
        { EndpointDevice.SMC20, EndpointDeviceType.SensorModule },
        { EndpointDevice.SMC30, EndpointDeviceType.SensorModule },
        { EndpointDevice.SMC40, EndpointDeviceType.SensorModule },
        { EndpointDevice.SME20, EndpointDeviceType.SensorModule },
        { EndpointDevice.SME25, EndpointDeviceType.SensorModule },
        { EndpointDevice.SME120, EndpointDeviceType.SensorModule },
        { EndpointDevice.SME125, EndpointDeviceType.SensorModule },
        { EndpointDevice.TM15, EndpointDeviceType.TerminalModule },
        { EndpointDevice.TM31, EndpointDeviceType.TerminalModule },
        { EndpointDevice.TM41, EndpointDeviceType.TerminalModule },
        { EndpointDevice.TM41_3, EndpointDeviceType.TerminalModule },
        { EndpointDevice.TM54F, EndpointDeviceType.TerminalModule },
        { EndpointDevice.TM120, EndpointDeviceType.TerminalModule },
        { EndpointDevice.TM150, EndpointDeviceType.TerminalModule },
        { EndpointDevice.TM15_DIDO, EndpointDeviceType.TerminalModule },
        { EndpointDevice.DMC20, EndpointDeviceType.Hub },
        { EndpointDevice.DME20, EndpointDeviceType.Hub },
        { EndpointDevice.VSM10, EndpointDeviceType.Vsm },
        { EndpointDevice.AIM, EndpointDeviceType.Aim },
        { EndpointDevice.ExternalEncoder, EndpointDeviceType.ExternalEncoder },
        { EndpointDevice.CUA31, EndpointDeviceType.FrequencyConverterWithCua },
        { EndpointDevice.CUA32, EndpointDeviceType.FrequencyConverterWithCua },
        { EndpointDevice.UnspecifiedCua, EndpointDeviceType.UnspecifiedFrequencyConverter },
        { EndpointDevice.UnspecifiedSingleAxisParticipant, EndpointDeviceType.UnspecifiedFrequencyConverter }
    };

    /// <summary>
    /// TryGetValue avoids an exception for unmapped devices. None is only the fallback and is not
    /// stored in the table.
    /// </summary>
    public static EndpointDeviceType GetDeviceType(this EndpointDevice endpointDevice)
    {
        return _typeMap.TryGetValue(endpointDevice, out var deviceType) ? deviceType : EndpointDeviceType.None;
    }

    /// <summary>
    /// True for the four devices the table maps to ControlUnit (S120_CU320_2, S120_CU320_2_CM,
    /// Integrated, NX). Also true for the single-axis devices, most of which the table maps to
    /// FrequencyConverterWithCu instead.
    /// </summary>
    public static bool IsControlUnit(this EndpointDevice endpointDevice)
    {
        return endpointDevice.GetDeviceType() == EndpointDeviceType.ControlUnit ||
               endpointDevice.IsSingleAxisControlUnit();
    }

    /// <summary>
    /// Removes single-axis devices from the control units. S120_CU320_2_CM maps to ControlUnit but
    /// is also in the single-axis list, so it is excluded. What remains is S120_CU320_2, Integrated
    /// and NX.
    /// </summary>
    public static bool IsMultiAxisControlUnit(this EndpointDevice endpointDevice)
    {
        return endpointDevice.IsControlUnit() && !endpointDevice.IsSingleAxisControlUnit();
    }

    /// <summary>
    /// Kept apart from the lookup table. Five of these six devices map to FrequencyConverterWithCu,
    /// while S120_CU320_2_CM maps to ControlUnit. Editing one list without the other changes the
    /// results of IsControlUnit and IsMultiAxisControlUnit.
    /// </summary>
    public static bool IsSingleAxisControlUnit(this EndpointDevice endpointDevice) => endpointDevice switch
    {
        EndpointDevice.S120_CU310_2 => true,
        EndpointDevice.S210 => true,
        EndpointDevice.CU305 => true,
        EndpointDevice.G220 => true,
        EndpointDevice.CU250S_2 => true,
        EndpointDevice.S120_CU320_2_CM => true,
        _ => false,
    };

    public static bool IsLineModule(this EndpointDevice endpointDevice)
    {
        return endpointDevice.GetDeviceType() == EndpointDeviceType.LineModule;
    }

    public static bool IsHub(this EndpointDevice endpointDevice)
    {
        return endpointDevice.GetDeviceType() == EndpointDeviceType.Hub;
    }

    public static bool IsDme(this EndpointDevice endpointDevice)
    {
        return endpointDevice == EndpointDevice.DME20;
    }

    /// <summary>
    /// Takes the hubs and removes DME20; with the current table this leaves only DMC20.
    /// </summary>
    public static bool IsDmc(this EndpointDevice endpointDevice)
    {
        return endpointDevice.IsHub() && !endpointDevice.IsDme();
    }

    public static bool IsFrequencyConverterWithCua(this EndpointDevice endpointDevice)
    {
        return endpointDevice.GetDeviceType() == EndpointDeviceType.FrequencyConverterWithCua;
    }

    public static bool IsFrequencyConverterWithCim(this EndpointDevice endpointDevice)
    {
        return endpointDevice.GetDeviceType() == EndpointDeviceType.FrequencyConverterWithCim;
    }

    public static bool IsFrequencyConverterWithCu(this EndpointDevice endpointDevice)
    {
        return endpointDevice.GetDeviceType() == EndpointDeviceType.FrequencyConverterWithCu;
    }

    public static bool IsMotorModule(this EndpointDevice endpointDevice)
    {
        return endpointDevice.GetDeviceType() == EndpointDeviceType.MotorModule;
    }

    public static bool IsMotor(this EndpointDevice endpointDevice)
    {
        return endpointDevice.GetDeviceType() == EndpointDeviceType.Motor;
    }

    public static bool IsSensorModule(this EndpointDevice endpointDevice)
    {
        return endpointDevice.GetDeviceType() == EndpointDeviceType.SensorModule;
    }

    /// <summary>
    /// Covers motor modules and the CUA, CU and CIM converter types. UnspecifiedCua and
    /// UnspecifiedSingleAxisParticipant map to UnspecifiedFrequencyConverter, which none of these
    /// checks matches, so they give false here.
    /// </summary>
    public static bool IsMotorModuleOrFrequencyConverter(this EndpointDevice endpointDevice)
    {
        return endpointDevice.IsMotorModule() || endpointDevice.IsFrequencyConverterWithCua() ||
               endpointDevice.IsFrequencyConverterWithCu() || endpointDevice.IsFrequencyConverterWithCim();
    }

    public static bool IsMotorModuleOrLineModule(this EndpointDevice endpointDevice)
    {
        return endpointDevice.IsMotorModule() || endpointDevice.IsLineModule();
    }

    /// <summary>
    /// The same set as IsMotorModuleOrFrequencyConverter, with line modules added.
    /// </summary>
    public static bool IsConverter(this EndpointDevice endpointDevice)
    {
        return endpointDevice.IsMotorModuleOrLineModule() || endpointDevice.IsFrequencyConverterWithCua() ||
               endpointDevice.IsFrequencyConverterWithCu() || endpointDevice.IsFrequencyConverterWithCim();
    }

    /// <summary>
    /// Drops the FrequencyConverterWithCu devices and keeps motor modules, line modules and the CUA
    /// and CIM converters. For example, CU250S_2 gives false and ALM gives true.
    /// </summary>
    public static bool IsConverterWithoutControlUnit(this EndpointDevice endpointDevice)
    {
        return endpointDevice.IsConverter() && !endpointDevice.IsFrequencyConverterWithCu();
    }

    /// <summary>
    /// Listed directly rather than read from the table; IsSme relies on this list to split the
    /// sensor modules.
    /// </summary>
    public static bool IsSmc(this EndpointDevice endpointDevice) => endpointDevice switch
    {
        EndpointDevice.SMC10 => true,
        EndpointDevice.SMC20 => true,
        EndpointDevice.SMC30 => true,
        EndpointDevice.SMC40 => true,
        _ => false
    };

    /// <summary>
    /// Sensor modules not in the SMC list. With the current table that means SME20, SME25, SME120
    /// and SME125.
    /// </summary>
    public static bool IsSme(this EndpointDevice endpointDevice)
    {
        return endpointDevice.IsSensorModule() && !endpointDevice.IsSmc();
    }

    public static bool IsTerminalModule(this EndpointDevice endpointDevice)
    {
        return endpointDevice.GetDeviceType() == EndpointDeviceType.TerminalModule;
    }

    public static bool IsVsm(this EndpointDevice endpointDevice)
    {
        return endpointDevice.GetDeviceType() == EndpointDeviceType.Vsm;
    }

    public static bool IsAim(this EndpointDevice endpointDevice)
    {
        return endpointDevice.GetDeviceType() == EndpointDeviceType.Aim;
    }

    public static bool IsExternalEncoder(this EndpointDevice endpointDevice)
    {
        return endpointDevice.GetDeviceType() == EndpointDeviceType.ExternalEncoder;
    }

    /// <summary>
    /// The type guard returns None for devices that are not terminal modules, before the switch
    /// runs. Among terminal modules, TM54F is Safety and TM41, TM41_3 and TM15 are HighPerformance.
    /// TM31, TM120, TM150 and TM15_DIDO fall through to Standard.
    /// </summary>
    public static TerminalModuleCategory GetTerminalModuleCategory(this EndpointDevice endpointDevice)
    {
        if (endpointDevice.GetDeviceType() != EndpointDeviceType.TerminalModule)
            return TerminalModuleCategory.None;

        return endpointDevice switch
        {
            EndpointDevice.TM54F => TerminalModuleCategory.Safety,
            EndpointDevice.TM41 or EndpointDevice.TM41_3 or EndpointDevice.TM15 => TerminalModuleCategory
                .HighPerformance,
            _ => TerminalModuleCategory.Standard
        };
    }

    /// <summary>
    /// Returns -1 for devices that are not terminal modules. The numbers do not always follow the
    /// name: TM15_DIDO gives 16 and TM41_3 gives 413, which keeps them distinct from TM15 and TM41.
    /// The default 0 applies to any terminal module missing from this switch.
    /// </summary>
    public static int GetTerminalModuleNumber(this EndpointDevice endpointDevice)
    {
        if (endpointDevice.GetDeviceType() != EndpointDeviceType.TerminalModule)
            return -1;

        return endpointDevice switch
        {
            EndpointDevice.TM15 => 15,
            EndpointDevice.TM15_DIDO => 16,
            EndpointDevice.TM31 => 31,
            EndpointDevice.TM41 => 41,
            EndpointDevice.TM41_3 => 413,
            EndpointDevice.TM120 => 120,
            EndpointDevice.TM150 => 150,
            EndpointDevice.TM54F => 54,
            _ => 0
        };
    }
}
