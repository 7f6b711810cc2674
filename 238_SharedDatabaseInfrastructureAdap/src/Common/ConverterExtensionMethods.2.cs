using System;
using System.ComponentModel;
using Enums = Shared.Database.Infrastructure.Enums;
using Sizer = Shared;


namespace Shared.Database.Infrastructure.Adapters.Common;

public static partial class ConverterExtensionMethods
{
    #region DB to SizerEnums
    /// <summary>
    /// Null and any unlisted code both land in the discard arm and map to NoInertiaClass, so this
    /// conversion never throws.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.InertiaClass ToSizerEnum(this Enums.InertiaClassDb? inertiaClass)
    {
        return inertiaClass switch
        {
            Enums.InertiaClassDb.NoInertiaClass => Sizer.Motor.DomainModel.Enums.InertiaClass.NoInertiaClass,
            Enums.InertiaClassDb.Normal => Sizer.Motor.DomainModel.Enums.InertiaClass.Normal,
            Enums.InertiaClassDb.High => Sizer.Motor.DomainModel.Enums.InertiaClass.High,
            Enums.InertiaClassDb.VeryHigh => Sizer.Motor.DomainModel.Enums.InertiaClass.VeryHigh,
            _ => Sizer.Motor.DomainModel.Enums.InertiaClass.NoInertiaClass
        };
    }

    /// <summary>
    /// Null means no brake was stored and maps to NoBrake, but an unlisted non-null code throws
    /// ArgumentOutOfRangeException instead of falling back.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.Brake ToSizerEnum(this Enums.BrakeDb? brake)
    {
        return brake switch
        {
            null => Sizer.Motor.DomainModel.Enums.Brake.NoBrake,
            Enums.BrakeDb.NoBrake => Sizer.Motor.DomainModel.Enums.Brake.NoBrake,
            Enums.BrakeDb.Standard => Sizer.Motor.DomainModel.Enums.Brake.Standard,
            Enums.BrakeDb.HighPerformance => Sizer.Motor.DomainModel.Enums.Brake.HighPerformance,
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

        // A null set of certificates is treated the same as an empty one and yields None rather
        // than an error.
        if (certificates == null)
            return sizerProductCertificates;

        // Checking each flag individually
        if (certificates.Value.HasFlag(Enums.ProductCertificateDb.UL))
            sizerProductCertificates |= Sizer.Common.DomainModel.Commons.Enums.ProductCertificates.UL;

        // Each flag is tested on its own so that a stored combination such as UL together with cUL
        // keeps both bits in the result; a switch would only match exact single values.
        if (certificates.Value.HasFlag(Enums.ProductCertificateDb.cUL))
            sizerProductCertificates |= Sizer.Common.DomainModel.Commons.Enums.ProductCertificates.cUL;

        if (certificates.Value.HasFlag(Enums.ProductCertificateDb.CCC))
            sizerProductCertificates |= Sizer.Common.DomainModel.Commons.Enums.ProductCertificates.CCC;

        if (certificates.Value.HasFlag(Enums.ProductCertificateDb.GOST))
            sizerProductCertificates |= Sizer.Common.DomainModel.Commons.Enums.ProductCertificates.GOST;

        if (certificates.Value.HasFlag(Enums.ProductCertificateDb.Kvoteny))
            sizerProductCertificates |= Sizer.Common.DomainModel.Commons.Enums.ProductCertificates.Kvoteny;

        // Any Db flag bits not tested above are dropped silently, so a new certificate added to
        // the Db enum is lost here until a matching check is added.
        return sizerProductCertificates;
    }

    /// <summary>
    /// Only STAR and DELTA are accepted; any other stored value throws
    /// InvalidEnumArgumentException, so a new connection code must be added here before it is read
    /// from the database.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.Connection
        ToSizerEnum(this Enums.ConnectionTypeDb connectionDb) => connectionDb switch
        {
            Enums.ConnectionTypeDb.STAR => Sizer.Motor.DomainModel.Enums.Connection.Star,
            Enums.ConnectionTypeDb.DELTA => Sizer.Motor.DomainModel.Enums.Connection.Delta,
            _ => throw new InvalidEnumArgumentException($"connectionDb: invalid value:{connectionDb}")
        };

    /// <summary>
    /// Null, Motor and any unlisted code all map to UseMotorValues, so motor values are the
    /// fallback for checking overload.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.OverloadCheckMethod ToSizerEnum(this Enums.OverloadCheckMethodDb? overloadCheckDb) => overloadCheckDb switch
    {
        null => Sizer.Motor.DomainModel.Enums.OverloadCheckMethod.UseMotorValues,
        Enums.OverloadCheckMethodDb.Motor => Sizer.Motor.DomainModel.Enums.OverloadCheckMethod.UseMotorValues,
        Enums.OverloadCheckMethodDb.Converter => Sizer.Motor.DomainModel.Enums.OverloadCheckMethod.UseConverterValues,
        Enums.OverloadCheckMethodDb.Never => Sizer.Motor.DomainModel.Enums.OverloadCheckMethod.Never,
        Enums.OverloadCheckMethodDb.Always => Sizer.Motor.DomainModel.Enums.OverloadCheckMethod.Always,
        _ => Sizer.Motor.DomainModel.Enums.OverloadCheckMethod.UseMotorValues,
    };

    /// <summary>
    /// Any code other than Efficiency, including unlisted ones, converts to Volume.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.OptimizedFor ToSizerEnum(this Enums.MotorOptimizationDb motorOptimization) => motorOptimization switch
    {
        Enums.MotorOptimizationDb.Volume => Sizer.Motor.DomainModel.Enums.OptimizedFor.Volume,
        Enums.MotorOptimizationDb.Efficiency => Sizer.Motor.DomainModel.Enums.OptimizedFor.Efficency,
        _ => Sizer.Motor.DomainModel.Enums.OptimizedFor.Volume
    };

    /// <summary>
    /// Unlisted codes return the default of the target enum, which is whatever member has the value
    /// zero there, not one of the three listed classes unless that class is zero.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.Enums.TemperatureClass ToSizerEnum(this Enums.TemperatureClassDb temperatureClass)
    {
        return temperatureClass switch
        {
            Enums.TemperatureClassDb.TC130 => Sizer.Common.DomainModel.Commons.Enums.TemperatureClass.TC130,
            Enums.TemperatureClassDb.TC155 => Sizer.Common.DomainModel.Commons.Enums.TemperatureClass.TC155,
            Enums.TemperatureClassDb.TC180 => Sizer.Common.DomainModel.Commons.Enums.TemperatureClass.TC180,
            _ => default,
        };
    }

    /// <summary>
    /// Unlisted codes return the zero value of the target enum rather than throwing.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.InverterMounting ToSizerEnum(this Enums.InverterMountingDb value) => value switch
        {
            Enums.InverterMountingDb.DouKe => Sizer.Motor.DomainModel.Enums.InverterMounting.DouKe,
            Enums.InverterMountingDb.SxKa => Sizer.Motor.DomainModel.Enums.InverterMounting.SxKa,
            _ => default
        };

    /// <summary>
    /// Anything that is not one of the two named derating types, including unknown codes, converts
    /// to NoDerating.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.DeratingType ToSizerEnum(this Enums.DeratingTypeDb value) => value switch
    {
        Enums.DeratingTypeDb.Socanosin => Sizer.Motor.DomainModel.Enums.DeratingType.Socanosin,
        Enums.DeratingTypeDb.Sonosin => Sizer.Motor.DomainModel.Enums.DeratingType.Sonosin,
        _ => Sizer.Motor.DomainModel.Enums.DeratingType.NoDerating
    };

    /// <summary>
    /// Unlisted codes return the zero value of the target enum, which need not be any of the three
    /// listed ranges.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.SpeedRange ToSizerEnum(this Enums.SpeedRangeDb value) => value switch
    {
        Enums.SpeedRangeDb.Abs600 => Sizer.Motor.DomainModel.Enums.SpeedRange.Abs600,
        Enums.SpeedRangeDb.Abs200 => Sizer.Motor.DomainModel.Enums.SpeedRange.Abs200,
        Enums.SpeedRangeDb.Abs100 => Sizer.Motor.DomainModel.Enums.SpeedRange.Abs100,
        _ => default
    };

    /// <summary>
    /// The direction is named after the source quantity: a Torque code becomes Torque2Power and a
    /// Power code becomes Power2Torque. Other values throw.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.InterpolationDirection ToSizerEnum(this Enums.InterpolationTypeDb value) => value switch
    {
        Enums.InterpolationTypeDb.Torque => Sizer.Motor.DomainModel.Enums.InterpolationDirection.Torque2Power,
        Enums.InterpolationTypeDb.Power => Sizer.Motor.DomainModel.Enums.InterpolationDirection.Power2Torque,
        _ => throw new InvalidEnumArgumentException("Unknown value of InterpolationTypeDb")
    };

    /// <summary>
    /// Only Key and Shrink are accepted; any other stored value throws
    /// InvalidEnumArgumentException.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.GearboxOutputType ToSizerEnum(this Enums.GearboxOutputTypeDb value) => value switch
    {
        Enums.GearboxOutputTypeDb.Key => Sizer.Motor.DomainModel.Enums.GearboxOutputType.Key,
        Enums.GearboxOutputTypeDb.Shrink => Sizer.Motor.DomainModel.Enums.GearboxOutputType.Shrink,
        _ => throw new InvalidEnumArgumentException("Unknown value of GearboxOutputTypeDb")
    };

    /// <summary>
    /// Any code outside Type_I to Type_X converts to NoType rather than throwing.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction ToSizerEnum(this Enums.TypeOfConstructionDb typeOfConstructionDb)
        => typeOfConstructionDb switch
        {
            Enums.TypeOfConstructionDb.Type_I => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Type_I,
            Enums.TypeOfConstructionDb.Type_II => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Type_II,
            Enums.TypeOfConstructionDb.Type_III => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Type_III,
            Enums.TypeOfConstructionDb.Type_IV => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Type_IV,
            Enums.TypeOfConstructionDb.Type_V => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Type_V,
            Enums.TypeOfConstructionDb.Type_VI => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Type_VI,
            Enums.TypeOfConstructionDb.Type_VII => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Type_VII,
            Enums.TypeOfConstructionDb.Type_VIII => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Type_VIII,
            Enums.TypeOfConstructionDb.Type_IX => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Type_IX,
            Enums.TypeOfConstructionDb.Type_X => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.Type_X,
            _ => Sizer.Common.DomainModel.Commons.Enums.TypeOfConstruction.NoType
        };

    /// <summary>
    /// Only the two listed series are accepted; any other value throws
    /// InvalidEnumArgumentException.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.Enums.SeriesType ToSizerEnum(this Enums.SeriesTypeDb type) => type switch
    {
        Enums.SeriesTypeDb.Siemens => Sizer.Common.DomainModel.Commons.Enums.SeriesType.Siemens,
        Enums.SeriesTypeDb.Competition => Sizer.Common.DomainModel.Commons.Enums.SeriesType.Competition,
        _ => throw new InvalidEnumArgumentException("Unknown value of SeriesType")
    };

    /// <summary>
    /// The Cold code maps to the differently named NormalCold member. Unlisted codes return the
    /// zero value of the target enum.
    /// </summary>
    public static Sizer.Motor.DomainModel.Enums.MotorTemperatureColdWarm ToSizerEnum(this Enums.MotorTemperatureColdWarmDb coldWarmDb)
    {
        return coldWarmDb switch
        {
            Enums.MotorTemperatureColdWarmDb.Cold => Sizer.Motor.DomainModel.Enums.MotorTemperatureColdWarm.NormalCold,
            Enums.MotorTemperatureColdWarmDb.Warm => Sizer.Motor.DomainModel.Enums.MotorTemperatureColdWarm.Warm,
            _ => default,
        };
    }

    /// <summary>
    /// Codes without a matching connector convert to NoConnector. The nullable overload below
    /// relies on this method for non-null input.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector
        ToSizerEnum(this Enums.DriveCliqConnectorDb driveCliqConnectorDb)
    {
        return driveCliqConnectorDb switch
        {
            Enums.DriveCliqConnectorDb.X100 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.X100,
            Enums.DriveCliqConnectorDb.X101 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.X101,
            Enums.DriveCliqConnectorDb.X200 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.X200,
            Enums.DriveCliqConnectorDb.X201 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.X201,
            Enums.DriveCliqConnectorDb.X202 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.X202,
            Enums.DriveCliqConnectorDb.X203 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.X203,
            Enums.DriveCliqConnectorDb.X204 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.X204,
            Enums.DriveCliqConnectorDb.X205 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.X205,
            Enums.DriveCliqConnectorDb.X400 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.X400,
            Enums.DriveCliqConnectorDb.X401 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.X401,
            Enums.DriveCliqConnectorDb.X402 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.X402,
            Enums.DriveCliqConnectorDb.X500 => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.X500,
            _ => Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.NoConnector
        };
    }

    /// <summary>
    /// Each device code maps to the member of the same name; any unlisted code converts to None, so
    /// a device missing here is read back as having no endpoint device.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.Enums.EndpointDevice
        ToSizerEnum(this Enums.DriveCliqEndpointDeviceDb endpointDeviceDb)
    {
        return endpointDeviceDb switch
        {
            Enums.DriveCliqEndpointDeviceDb.ActorProtectionModule =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.ActorProtectionModule,
            Enums.DriveCliqEndpointDeviceDb.ArmatureShortCircuitModule =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.ArmatureShortCircuitModule,
            Enums.DriveCliqEndpointDeviceDb.CompactExpansionModule =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.CompactExpansionModule,
            Enums.DriveCliqEndpointDeviceDb.ControlSupplyModule =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.ControlSupplyModule,
            Enums.DriveCliqEndpointDeviceDb.GateDriveUnit =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.GateDriveUnit,
            Enums.DriveCliqEndpointDeviceDb.ReactiveCurrentCompensationModuleMotorB =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.ReactiveCurrentCompensationModuleMotorB,
            Enums.DriveCliqEndpointDeviceDb.ServoDriver =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.ServoDriver,
            Enums.DriveCliqEndpointDeviceDb.SignalizationManagementModule =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SignalizationManagementModule,
            Enums.DriveCliqEndpointDeviceDb.SINAMICSControlUnit =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SINAMICSControlUnit,
            Enums.DriveCliqEndpointDeviceDb.SINAMICSExpansionModule =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SINAMICSExpansionModule,
            Enums.DriveCliqEndpointDeviceDb.SINAMICSLine =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SINAMICSLine,
            Enums.DriveCliqEndpointDeviceDb.SINAMICSLink =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SINAMICSLink,
            Enums.DriveCliqEndpointDeviceDb.SINAMICSPowerModule =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SINAMICSPowerModule,
            Enums.DriveCliqEndpointDeviceDb.SINAMICSReduced =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SINAMICSReduced,
            Enums.DriveCliqEndpointDeviceDb.SINAMICSS110ControlUnit =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SINAMICSS110ControlUnit,
            Enums.DriveCliqEndpointDeviceDb.SINAMICSS120ControlUnit =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SINAMICSS120ControlUnit,
            Enums.DriveCliqEndpointDeviceDb.SINAMICSS150 =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SINAMICSS150,
            Enums.DriveCliqEndpointDeviceDb.SINAMICSSensorDataHub =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SINAMICSSensorDataHub,
            Enums.DriveCliqEndpointDeviceDb.SINAMICSSensorModuleChassis =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SINAMICSSensorModuleChassis,
            Enums.DriveCliqEndpointDeviceDb.SINAMICSSensorModuleIntegrated =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SINAMICSSensorModuleIntegrated,
            Enums.DriveCliqEndpointDeviceDb.SINAMICSSensorModuleExternal =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.SINAMICSSensorModuleExternal,
            Enums.DriveCliqEndpointDeviceDb.ASIOnboard =>
                Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.ASIOnboard,
            _ => Sizer.Common.DomainModel.Commons.Enums.EndpointDevice.None
        };
    }

    /// <summary>
    /// The port list is longer than the connector list above, with X102 to X105 and X501 to X505;
    /// unlisted codes convert to NoPort.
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
            _ => Sizer.Common.DomainModel.Commons.DriveCliq.Port.NoPort
        };
    }

    /// <summary>
    /// Null is handled here so that callers holding a nullable column get NoConnector, the same
    /// value an unknown non-null code produces.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector
        ToSizerEnum(this Enums.DriveCliqConnectorDb? driveCliqConnectorDb)
    {
        // Calling ToSizerEnum on the unwrapped Value picks the non-nullable overload, so this does
        // not recurse into itself.
        return driveCliqConnectorDb == null
            ? Sizer.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.NoConnector
            : driveCliqConnectorDb.Value.ToSizerEnum();
    }

    /// <summary>
    /// Codes other than Slow and High convert to NoSpeed.
    /// </summary>
    public static Sizer.Common.DomainModel.Commons.Enums.Speed
        ToSizerEnum(this Enums.DriveCliqSpeedDb driveCliqSpeedDb)
    {
        return driveCliqSpeedDb switch
        {
            Enums.DriveCliqSpeedDb.Slow => Sizer.Common.DomainModel.Commons.Enums.Speed.Slow,
            Enums.DriveCliqSpeedDb.High => Sizer.Common.DomainModel.Commons.Enums.Speed.High,
            _ => Sizer.Common.DomainModel.Commons.Enums.Speed.NoSpeed
        };
    }
    /// <summary>
    /// Only three cable lengths are mapped; any other length code converts to NoDriveCliqCable, the
    /// same value as an explicit no-cable code.
    /// </summary>
    public static Sizer.DQ.DomainModel.Enums.DriveCliqLengthStep ToSizerEnum(this Enums.DriveCliqLengthStepDb driveCliqLengthStepDb) => driveCliqLengthStepDb switch
    {
        Enums.DriveCliqLengthStepDb.NoDriveCliqCable => Sizer.DQ.DomainModel.Enums.DriveCliqLengthStep.NoDriveCliqCable,
        Enums.DriveCliqLengthStepDb.Cable0_5m => Sizer.DQ.DomainModel.Enums.DriveCliqLengthStep.Cable0_5m,
        Enums.DriveCliqLengthStepDb.Cable20m => Sizer.DQ.DomainModel.Enums.DriveCliqLengthStep.Cable20m,
        _ => Sizer.DQ.DomainModel.Enums.DriveCliqLengthStep.NoDriveCliqCable,
    };

    #endregion
}
