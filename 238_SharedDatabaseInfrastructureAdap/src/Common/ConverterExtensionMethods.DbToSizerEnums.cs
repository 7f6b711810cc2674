/*
 * Converts enum values read from the database into the matching domain-model enums, using a set of
 * ToSizerEnum extension overloads that C# picks by the type of the receiver. Each method is a
 * standalone mapping with no shared state and no required call order. The only call between them
 * is the nullable connector overload, which unwraps its value and forwards to the non-nullable
 * one. Null or unmatched inputs are handled per method: some fall back to a fixed member or to the
 * target's default value, and others throw ArgumentOutOfRangeException or
 * InvalidEnumArgumentException. The latter comes from System.ComponentModel, which is why that
 * namespace is imported.
 */
using System;
using System.ComponentModel;
using Enums = Shared.Database.Infrastructure.Enums;
using Sizer = Shared;


namespace Shared.Database.Infrastructure.Adapters.Common;

public static partial class ConverterExtensionMethods
{
    #region DB to SizerEnums
    /// <summary>
    /// The receiver is nullable, so a null value matches no named arm and falls through to the
    /// discard, returning Unknown. Any undefined numeric value stored in the column does the same.
    /// Because the Sizer alias points at the Shared namespace, Sizer.Motor here resolves to
    /// Shared.Motor.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.InertiaClass ToSizerEnum(this Enums.InertiaClassDb? inertiaClass)
    {
        return inertiaClass switch
        {
            Enums.InertiaClassDb.HighDynamicLowInertia => Sizer.Motor.DomainModel.Enums.InertiaClass.HighDynamicLowInertia,
            Enums.InertiaClassDb.Compact => Sizer.Motor.DomainModel.Enums.InertiaClass.Compact,
            Enums.InertiaClassDb.HighInertia => Sizer.Motor.DomainModel.Enums.InertiaClass.HighInertia,
            _ => Sizer.Motor.DomainModel.Enums.InertiaClass.Unknown
        };
    }

    /// <summary>
    /// Unlike the inertia mapping, null is mapped explicitly and gives Optional, the same result as
    /// a stored Optional. Any other value that is not one of the three named members throws
    /// ArgumentOutOfRangeException, which carries the parameter name and the offending value.
    /// Callers must therefore be prepared for this conversion to fail on unexpected data.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.Brake ToSizerEnum(this Enums.BrakeDb? brake)
    {
        return brake switch
        {
            null => Sizer.Motor.DomainModel.Enums.Brake.Optional,
            Enums.BrakeDb.Optional => Sizer.Motor.DomainModel.Enums.Brake.Optional,
            Enums.BrakeDb.WithBrake => Sizer.Motor.DomainModel.Enums.Brake.WithBrake,
            Enums.BrakeDb.WithoutBrake => Sizer.Motor.DomainModel.Enums.Brake.WithoutBrake,
            _ => throw new ArgumentOutOfRangeException(nameof(brake), brake, null)
        };
    }

    /// <summary>
    /// Multiple Product certificates allowed where NoCertificate is the default
    /// </summary>
    /// <param name="certificates"></param>
    /// <returns></returns>
    public static Sizer.Common.DomainModel.Commons.Enums.ProductCertificates
        ToSizerEnum(this Enums.ProductCertificateDb? certificates)
    {
        //if no certificate is allowed it doesn't relate to ProductCertificates.NoCertificate
        var sizerProductCertificates = Sizer.Common.DomainModel.Commons.Enums.ProductCertificates.None;

        // A missing value returns None right away, so certificates.Value below is only read once a
        // value is known to exist.
        if (certificates == null)
            return sizerProductCertificates;

        // Checking each flag individually
        if (certificates.Value.HasFlag(Enums.ProductCertificateDb.CE))
            sizerProductCertificates |= Sizer.Common.DomainModel.Commons.Enums.ProductCertificates.CE;

        // Each flag is tested on its own and OR-ed into the result, so combinations survive the
        // conversion. For example, a stored CE | KC sets CE in the CE check and KC in the KC
        // check, and returns the domain CE | KC. Any bit outside these five flags is silently
        // dropped, because nothing copies it across.
        if (certificates.Value.HasFlag(Enums.ProductCertificateDb.ULR_CSA))
            sizerProductCertificates |= Sizer.Common.DomainModel.Commons.Enums.ProductCertificates.ULR_CSA;

        // These checks are independent and their order does not matter, because OR-ing flags is
        // commutative.
        if (certificates.Value.HasFlag(Enums.ProductCertificateDb.CCC_CEL))
            sizerProductCertificates |= Sizer.Common.DomainModel.Commons.Enums.ProductCertificates.CCC_CEL;

        if (certificates.Value.HasFlag(Enums.ProductCertificateDb.EAC))
            sizerProductCertificates |= Sizer.Common.DomainModel.Commons.Enums.ProductCertificates.EAC;

        if (certificates.Value.HasFlag(Enums.ProductCertificateDb.KC))
            sizerProductCertificates |= Sizer.Common.DomainModel.Commons.Enums.ProductCertificates.KC;

        // If none of the five checks matched, the result is still None, the same as for a null
        // input.
        return sizerProductCertificates;
    }

    /// <summary>
    /// This overload takes a non-nullable value, so a null cannot reach it. Only Star and Delta are
    /// accepted; any other numeric value throws InvalidEnumArgumentException, with the raw value
    /// included in the message.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.Connection
        ToSizerEnum(this Enums.ConnectionTypeDb connectionDb) => connectionDb switch
        {
            Enums.ConnectionTypeDb.Star => Sizer.Motor.DomainModel.Enums.Connection.Star,
            Enums.ConnectionTypeDb.Delta => Sizer.Motor.DomainModel.Enums.Connection.Delta,
            _ => throw new InvalidEnumArgumentException($"connectionDb: invalid value:{connectionDb}")
        };

    /// <summary>
    /// Both null and any unlisted value fall back to NoCheck, so this conversion never throws. A
    /// missing value and an explicit NoCheck therefore cannot be told apart after conversion.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.OverloadCheckMethod ToSizerEnum(this Enums.OverloadCheckMethodDb? overloadCheckDb) => overloadCheckDb switch
    {
        null => Sizer.Motor.DomainModel.Enums.OverloadCheckMethod.NoCheck,
        Enums.OverloadCheckMethodDb.NoCheck => Sizer.Motor.DomainModel.Enums.OverloadCheckMethod.NoCheck,
        Enums.OverloadCheckMethodDb.SinamicsModel1 => Sizer.Motor.DomainModel.Enums.OverloadCheckMethod.SinamicsModel1,
        Enums.OverloadCheckMethodDb.MiControl => Sizer.Motor.DomainModel.Enums.OverloadCheckMethod.MiControl,
        Enums.OverloadCheckMethodDb.IDT_K4 => Sizer.Motor.DomainModel.Enums.OverloadCheckMethod.IDT_K4,
        _ => Sizer.Motor.DomainModel.Enums.OverloadCheckMethod.NoCheck,
    };

    /// <summary>
    /// Unmatched values default to Performance rather than throwing, so a stored value with no
    /// mapping reads back as Performance.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.OptimizedFor ToSizerEnum(this Enums.MotorOptimizationDb motorOptimization) => motorOptimization switch
    {
        Enums.MotorOptimizationDb.Performance => Sizer.Motor.DomainModel.Enums.OptimizedFor.Performance,
        Enums.MotorOptimizationDb.EnergyEfficiency => Sizer.Motor.DomainModel.Enums.OptimizedFor.EnergyEfficiency,
        _ => Sizer.Motor.DomainModel.Enums.OptimizedFor.Performance
    };

    /// <summary>
    /// Each database class maps to one named domain member, exactly as listed. The discard returns
    /// default, which is the target enum's zero value, whatever member that happens to be, and not
    /// a dedicated unknown member.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.Enums.TemperatureClass ToSizerEnum(this Enums.TemperatureClassDb temperatureClass)
    {
        return temperatureClass switch
        {
            Enums.TemperatureClassDb.Class130 => Sizer.Common.DomainModel.Commons.Enums.TemperatureClass.B80K,
            Enums.TemperatureClassDb.Class155 => Sizer.Common.DomainModel.Commons.Enums.TemperatureClass.F105K,
            Enums.TemperatureClassDb.Class180 => Sizer.Common.DomainModel.Commons.Enums.TemperatureClass.H130K,
            _ => default,
        };
    }

    /// <summary>
    /// Unmatched values return default, the zero value of the target enum, so callers cannot tell
    /// an unmapped input from whichever member has that value.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.InverterMounting ToSizerEnum(this Enums.InverterMountingDb value) => value switch
        {
            Enums.InverterMountingDb.WallMounted => Sizer.Motor.DomainModel.Enums.InverterMounting.WallMounted,
            Enums.InverterMountingDb.MotorMounted => Sizer.Motor.DomainModel.Enums.InverterMounting.MotorMounted,
            _ => default
        };

    /// <summary>
    /// Unmatched values map to the explicit UNKNOWN member instead of default, so unmapped input
    /// stays distinguishable from Shrinking and Clipping.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.DeratingType ToSizerEnum(this Enums.DeratingTypeDb value) => value switch
    {
        Enums.DeratingTypeDb.Shrinking => Sizer.Motor.DomainModel.Enums.DeratingType.Shrinking,
        Enums.DeratingTypeDb.Clipping => Sizer.Motor.DomainModel.Enums.DeratingType.Clipping,
        _ => Sizer.Motor.DomainModel.Enums.DeratingType.UNKNOWN
    };

    /// <summary>
    /// Each of the three database members maps to the domain member spelled out in words. Anything
    /// else returns default, the zero value of the domain enum.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.SpeedRange ToSizerEnum(this Enums.SpeedRangeDb value) => value switch
    {
        Enums.SpeedRangeDb._1_5 => Sizer.Motor.DomainModel.Enums.SpeedRange.OneToFive,
        Enums.SpeedRangeDb._1_10 => Sizer.Motor.DomainModel.Enums.SpeedRange.OneToTen,
        Enums.SpeedRangeDb._1_87 => Sizer.Motor.DomainModel.Enums.SpeedRange.OneToEightPointSeven,
        _ => default
    };

    /// <summary>
    /// Only X and Y are valid. Any other value throws InvalidEnumArgumentException with a fixed
    /// message that does not include the value itself.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.InterpolationDirection ToSizerEnum(this Enums.InterpolationTypeDb value) => value switch
    {
        Enums.InterpolationTypeDb.X => Sizer.Motor.DomainModel.Enums.InterpolationDirection.X,
        Enums.InterpolationTypeDb.Y => Sizer.Motor.DomainModel.Enums.InterpolationDirection.Y,
        _ => throw new InvalidEnumArgumentException("Unknown value of InterpolationTypeDb")
    };

    /// <summary>
    /// Only Shaft and Flange are accepted, and unknown values throw. This is stricter than the
    /// other mappings that fall back to default.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.GearboxOutputType ToSizerEnum(this Enums.GearboxOutputTypeDb value) => value switch
    {
        Enums.GearboxOutputTypeDb.Shaft => Sizer.Motor.DomainModel.Enums.GearboxOutputType.Shaft,
        Enums.GearboxOutputTypeDb.Flange => Sizer.Motor.DomainModel.Enums.GearboxOutputType.Flange,
        _ => throw new InvalidEnumArgumentException("Unknown value of GearboxOutputTypeDb")
    };

    /// <summary>
    /// Every database member maps to the member of the same name, including Unknown. The discard
    /// also returns Unknown, so undefined stored numbers never throw.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction ToSizerEnum(this Enums.TypeOfConstructionDb typeOfConstructionDb)
        => typeOfConstructionDb switch
        {
            Enums.TypeOfConstructionDb.Booksize => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Booksize,
            Enums.TypeOfConstructionDb.BooksizeCompact => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.BooksizeCompact,
            Enums.TypeOfConstructionDb.Chassis => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Chassis,
            Enums.TypeOfConstructionDb.Chassis_2 => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Chassis_2,
            Enums.TypeOfConstructionDb.Combi => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Combi,
            Enums.TypeOfConstructionDb.Masterdrives => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Masterdrives,
            Enums.TypeOfConstructionDb.Compact => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Compact,
            Enums.TypeOfConstructionDb.Modular => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Modular,
            Enums.TypeOfConstructionDb.Blocksize => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Blocksize,
            Enums.TypeOfConstructionDb.Cabinet => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Cabinet,
            Enums.TypeOfConstructionDb.Unknown => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Unknown,
            _ => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Unknown
        };

    /// <summary>
    /// Only S120 and S220 convert; any other series value throws InvalidEnumArgumentException.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.Enums.SeriesType ToSizerEnum(this Enums.SeriesTypeDb type) => type switch
    {
        Enums.SeriesTypeDb.S120 => Sizer.Common.DomainModel.Commons.Enums.SeriesType.S120,
        Enums.SeriesTypeDb.S220 => Sizer.Common.DomainModel.Commons.Enums.SeriesType.S220,
        _ => throw new InvalidEnumArgumentException("Unknown value of SeriesType")
    };

    /// <summary>
    /// Cold and Warm map directly. Any other value returns default, the zero value of the domain
    /// enum, rather than throwing.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.MotorTemperatureColdWarm ToSizerEnum(this Enums.MotorTemperatureColdWarmDb coldWarmDb)
    {
        return coldWarmDb switch
        {
            Enums.MotorTemperatureColdWarmDb.Cold => Sizer.Motor.DomainModel.Enums.MotorTemperatureColdWarm.Cold,
            Enums.MotorTemperatureColdWarmDb.Warm => Sizer.Motor.DomainModel.Enums.MotorTemperatureColdWarm.Warm,
            _ => default,
        };
    }

    /// <summary>
    /// All twelve listed connectors map one to one by name. The two IX members map to domain
    /// members spelled with a lower-case x. Values outside the list return None, and the nullable
    /// overload below relies on this method.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector
        ToSizerEnum(this Enums.DriveCliqConnectorDb driveCliqConnectorDb)
    {
        return driveCliqConnectorDb switch
        {
            Enums.DriveCliqConnectorDb.RJ45PlugIP20 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.RJ45PlugIP20,
            Enums.DriveCliqConnectorDb.RJ45SocketIP20 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.RJ45SocketIP20,
            Enums.DriveCliqConnectorDb.RJ45PlugIP67 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.RJ45PlugIP67,
            Enums.DriveCliqConnectorDb.RJ45SocketIP67 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.RJ45SocketIP67,
            Enums.DriveCliqConnectorDb.M12PlugIP67 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.M12PlugIP67,
            Enums.DriveCliqConnectorDb.M12SocketIP67 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.M12SocketIP67,
            Enums.DriveCliqConnectorDb.M17FullThreadPlugIP67 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.M17FullThreadPlugIP67,
            Enums.DriveCliqConnectorDb.M17FullThreadSocketIP67 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.M17FullThreadSocketIP67,
            Enums.DriveCliqConnectorDb.M17SpeedConnectPlugIP67 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.M17SpeedConnectPlugIP67,
            Enums.DriveCliqConnectorDb.M17SpeedConnectSocketIP67 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.M17SpeedConnectSocketIP67,
            Enums.DriveCliqConnectorDb.IXPlugIP20 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.IxPlugIP20,
            Enums.DriveCliqConnectorDb.IXSocketIP20 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.IxSocketIP20,
            _ => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.None
        };
    }

    /// <summary>
    /// Almost every device maps to the domain member of the same name, with two exceptions: CU310_2
    /// maps to S120_CU310_2, and both DMC20 and DMC20_3 map to DMC20. Because of that, converting
    /// back could not recover which of the two was stored. Values outside the list return None.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.Enums.EndpointDevice
        ToSizerEnum(this Enums.DriveCliqEndpointDeviceDb endpointDeviceDb)
    {
        return endpointDeviceDb switch
        {
            Enums.DriveCliqEndpointDeviceDb.BLM =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.BLM,
            Enums.DriveCliqEndpointDeviceDb.SLM =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SLM,
            Enums.DriveCliqEndpointDeviceDb.SMM =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SMM,
            Enums.DriveCliqEndpointDeviceDb.DMM =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.DMM,
            Enums.DriveCliqEndpointDeviceDb.DMC20 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.DMC20,
            Enums.DriveCliqEndpointDeviceDb.DME20 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.DME20,
            Enums.DriveCliqEndpointDeviceDb.TM15 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.TM15,
            Enums.DriveCliqEndpointDeviceDb.TM31 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.TM31,
            Enums.DriveCliqEndpointDeviceDb.TM41 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.TM41,
            Enums.DriveCliqEndpointDeviceDb.TM54F =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.TM54F,
            Enums.DriveCliqEndpointDeviceDb.TM120 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.TM120,
            Enums.DriveCliqEndpointDeviceDb.TM150 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.TM150,
            Enums.DriveCliqEndpointDeviceDb.VSM10 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.VSM10,
            Enums.DriveCliqEndpointDeviceDb.SMC10 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SMC10,
            Enums.DriveCliqEndpointDeviceDb.SMC20 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SMC20,
            Enums.DriveCliqEndpointDeviceDb.SMC30 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SMC30,
            Enums.DriveCliqEndpointDeviceDb.SMC40 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SMC40,
            Enums.DriveCliqEndpointDeviceDb.SME20 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SME20,
            Enums.DriveCliqEndpointDeviceDb.SME25 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SME25,
            Enums.DriveCliqEndpointDeviceDb.SME120 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SME120,
            Enums.DriveCliqEndpointDeviceDb.SME125 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SME125,
            Enums.DriveCliqEndpointDeviceDb.S120_CU320_2 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.S120_CU320_2,
            Enums.DriveCliqEndpointDeviceDb.Integrated =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.Integrated,
            Enums.DriveCliqEndpointDeviceDb.NX =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.NX,
            Enums.DriveCliqEndpointDeviceDb.CUA31 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.CUA31,
            Enums.DriveCliqEndpointDeviceDb.AIM =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.AIM,
            Enums.DriveCliqEndpointDeviceDb.CUA32 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.CUA32,
            Enums.DriveCliqEndpointDeviceDb.CIM =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.CIM,
            Enums.DriveCliqEndpointDeviceDb.CU310_2 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.S120_CU310_2,
            Enums.DriveCliqEndpointDeviceDb.CU305 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.CU305,
            Enums.DriveCliqEndpointDeviceDb.CU250S_2 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.CU250S_2,
            Enums.DriveCliqEndpointDeviceDb.G220 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.G220,
            Enums.DriveCliqEndpointDeviceDb.S120_CU320_2_CM =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.S120_CU320_2_CM,
            Enums.DriveCliqEndpointDeviceDb.S210 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.S210,
            Enums.DriveCliqEndpointDeviceDb.TM41_3 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.TM41_3,
            Enums.DriveCliqEndpointDeviceDb.DMC20_3 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.DMC20,
            _ => Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.None
        };
    }

    /// <summary>
    /// The ports in the X100–X105, X200–X205, X400–X402 and X500–X505 ranges each map to the domain
    /// port with the same name. Any other value, including numbers outside those ranges, returns
    /// None.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.DriveCliq.Port
        ToSizerEnum(this Enums.PortDb portDb)
    {
        return portDb switch
        {
            Enums.PortDb.X100 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X100,
            Enums.PortDb.X101 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X101,
            Enums.PortDb.X102 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X102,
            Enums.PortDb.X103 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X103,
            Enums.PortDb.X104 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X104,
            Enums.PortDb.X105 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X105,
            Enums.PortDb.X200 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X200,
            Enums.PortDb.X201 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X201,
            Enums.PortDb.X202 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X202,
            Enums.PortDb.X203 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X203,
            Enums.PortDb.X204 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X204,
            Enums.PortDb.X205 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X205,
            Enums.PortDb.X400 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X400,
            Enums.PortDb.X401 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X401,
            Enums.PortDb.X402 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X402,
            Enums.PortDb.X500 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X500,
            Enums.PortDb.X501 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X501,
            Enums.PortDb.X502 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X502,
            Enums.PortDb.X503 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X503,
            Enums.PortDb.X504 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X504,
            Enums.PortDb.X505 => Sizer.Common.DomainModel.Commons.DriveCliq.Port.X505,
            _ => Sizer.Common.DomainModel.Commons.DriveCliq.Port.None
        };
    }

    /// <summary>
    /// A null value returns None, the same result the non-nullable overload gives for an unmatched
    /// value. For a non-null value, .Value has the non-nullable type, so overload resolution picks
    /// the method above instead of calling this one again. That means the call does not recurse.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector
        ToSizerEnum(this Enums.DriveCliqConnectorDb? driveCliqConnectorDb)
    {
        return driveCliqConnectorDb == null
            ? Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.None
            : driveCliqConnectorDb.Value.ToSizerEnum();
    }

    /// <summary>
    /// Megabit and Gigabit map directly, and anything else returns None, so this conversion never
    /// throws.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.Enums.Speed
        ToSizerEnum(this Enums.DriveCliqSpeedDb driveCliqSpeedDb)
    {
        return driveCliqSpeedDb switch
        {
            Enums.DriveCliqSpeedDb.Megabit => Sizer.Common.DomainModel.Commons.Enums.Speed.Megabit,
            Enums.DriveCliqSpeedDb.Gigabit => Sizer.Common.DomainModel.Commons.Enums.Speed.Gigabit,
            _ => Sizer.Common.DomainModel.Commons.Enums.Speed.None
        };
    }
    /// <summary>
    /// Unmatched values fall back to Fixed, so an unknown step converts to the same result as an
    /// explicit Fixed.
    /// </summary>
    public static Sizer.DQ.DomainModel.Enums.DriveCliqLengthStep ToSizerEnum(this Enums.DriveCliqLengthStepDb driveCliqLengthStepDb) => driveCliqLengthStepDb switch
    {
        Enums.DriveCliqLengthStepDb.Fixed => Sizer.DQ.DomainModel.Enums.DriveCliqLengthStep.Fixed,
        Enums.DriveCliqLengthStepDb.OneDecimeter => Sizer.DQ.DomainModel.Enums.DriveCliqLengthStep.OneDecimeter,
        Enums.DriveCliqLengthStepDb.OneMeterThen5Meters => Sizer.DQ.DomainModel.Enums.DriveCliqLengthStep.OneMeterThen5Meters,
        _ => Sizer.DQ.DomainModel.Enums.DriveCliqLengthStep.Fixed,
    };

    #endregion
}
