/*
 * Maps motor database rows into the domain model's motor objects, one conversion per entity type.
 * ToSizerObject builds operational data from a single McMotorOperationalDb row.
 * ConvertToMotorBasicData builds basic data from a StdMotorBasicDb row plus an optional
 * certificate row. Neither method reads shared state or depends on call order. Enum and curve
 * fields go through ToSizerEnum and ToSizerCurve extension conversions. Numeric values are cast to
 * SZDouble, and values the rows do not supply are filled with fixed constants or defaults.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;

namespace Shared.Database.Infrastructure.Adapters.Common;

public static partial class ConverterExtensionMethods
{
    #region OperationalType

    /// <summary>
    /// Convert into SIZER type.
    /// </summary>
    public static Shared.Motor.DomainModel.ProductData.MotorOperationalData ToSizerObject(this McMotorOperationalDb data)
    {
        // Several arguments are fixed here rather than read from the row: frequency is always 50,
        // maxCurveFactorY is 1, and isPulseEdgeModulation and isDaisyChain are false. Efficiency
        // classes, optimization target, temperature class, speed range and the other default
        // arguments get their type's default value. Nullable columns are cast to SZDouble? and
        // required ones to SZDouble. The three text columns become an empty string when null. The
        // interpolation type uses a null-conditional conversion, so a row without
        // CurrentInterpolType passes null while the four torque and current points are still
        // passed through.
        return new Shared.Motor.DomainModel.ProductData.MotorOperationalData(
            freqConvSeriesId: data.FreqConvSeriesId,
            connection: data.Connection.ToSizerEnum(),
            frequency: (SZDouble)50d,
            optimizedFor: default,
            pulseFrequency: (SZDouble?)data.PulseFrequency,
            efficiencyClassEu: default,
            efficiencyClassUs: default,
            efficiencyClassChina: default,
            isPulseEdgeModulation: false,
            referenceVoltage: (SZDouble)data.ReferenceVoltage,
            windingVoltage: default, // NOT in DB
            temperatureClass: default,
            operationalOrderNumber: data.OperationalOrderNumber ?? string.Empty,
            operationalShortOptions: data.OperationalShortOptions ?? string.Empty,
            operationalExtensionTexts: data.OperationalExtensionTexts ?? string.Empty,
            ident: data.Ident,
            overloadCheckMethod: data.OverloadCheckMethod.ToSizerEnum(),
            maxCurrentTimeConstant: (SZDouble?)data.MaxCurrentTimeConstant,
            k4HeatingFactor: (SZDouble?)data.K4HeatingFactor,
            k4CoolingFactor: (SZDouble?)data.K4CoolingFactor,
            minVoltage: (SZDouble)data.MinVoltage,
            maxVoltage: (SZDouble)data.MaxVoltage,
            referenceVoltage4RatedCurrent: default, // NOT taken from MC !! Because we can't allow other derated results from inverter !!
            maxDcLinkVoltage: (SZDouble)data.MaxDcLinkVoltage,
            ratedPower: (SZDouble)data.RatedPower,
            ratedPowerCatalog: default, // NOT in DB
            ratedTorque: (SZDouble)data.RatedTorque,
            maxTorque: (SZDouble?)data.MaxTorque,
            stallTorque: (SZDouble?)data.StallTorque,
            ratedSpeed: (SZDouble)data.RatedSpeed,
            maxSpeed: (SZDouble)data.MaxSpeed,
            ratedCurrent: (SZDouble)data.RatedCurrent,
            maxCurrent: (SZDouble)data.MaxCurrent,
            stallCurrent: (SZDouble?)data.StallCurrent,
            magnetisingCurrent: (SZDouble?)data.MagnetizingCurrent,
            shortCircuitCurrent: (SZDouble?)data.ShortCircuitCurrent,
            ratedFrequency: (SZDouble?)data.RatedFrequency,
            efficiency: (SZDouble)data.Efficiency,
            maxCurveFactorY: (SZDouble)1d,
            allow_vpm: data.AllowVpm,
            maxSpeedInv_410: (SZDouble?)data.MaxSpeedInv_410,
            maxSpeedInv_820: (SZDouble?)data.MaxSpeedInv_820,
            inverterMounting: default, // Adapter don't know.
            speedRange: default,
            isDaisyChain: false,
            staticTorqueThermal: (SZDouble?)data.StaticTorqueThermal,
            staticSpeedThermal: (SZDouble?)data.StaticSpeedThermal,
            defaultResistancePerMeter: (SZDouble?)data.DefaultResistancePerMeter,
            brake: data.Brake.ToSizerEnum(),
            currentInterpolationData: new MotorCurrentInterpolationData(
                torquePoint1: (SZDouble?)data.CurrentInterpolTorque1,
                currentPoint1: (SZDouble?)data.CurrentInterpolCurrent1,
                torquePoint2: (SZDouble?)data.CurrentInterpolTorque2,
                currentPoint2: (SZDouble?)data.CurrentInterpolCurrent2,
                interpolationType: data.CurrentInterpolType?.ToSizerEnum()
            )
        );
    }
    #endregion

    #region MotorBasic

    #region Helper
    /// <summary>
    /// Convert <see cref="StdMotorBasicDb"/> and <see cref="ProductCertificateDb"/> to <see cref="MotorBasicData"/>.
    /// </summary>
    /// <param name="motorBasicDb">The standard motor basic DB.</param>
    /// <param name="certificates">The certificates of this motor.</param>
    public static MotorBasicData ConvertToMotorBasicData(this StdMotorBasicDb motorBasicDb, ProductCertificateDb? certificates)
    {
        // Arguments are positional, so their order must match the MotorBasicData constructor
        // exactly. When CurrentCalculationMethod is null, the method is chosen from the
        // technology: for example, a Synchron motor with no stored method gets Algorithm, and any
        // other technology gets CurrentMap. A stored value always wins over this fallback. The
        // unnamed 1d, the run of null SZDouble? values, the default InertiaClass and the null
        // after MaxAmbientTemperature are not taken from the row. The rotation-speed derating
        // curve is always null, and a null InternalMotorType becomes an empty string. The
        // certificates argument is handed to ToSizerEnum as it is, including null.
        return new MotorBasicData(
            motorBasicDb.SeriesId,
            motorBasicDb.SeriesName,
            motorBasicDb.Technology.ToSizerEnum(),
            motorBasicDb.CurrentCalculationMethod is not null ? motorBasicDb.CurrentCalculationMethod.Value.ToSizerEnum()
                : (motorBasicDb.Technology == MotorTechnologyDb.Synchron) 
                    ? CurrentCalculationMethodDb.Algorithm.ToSizerEnum()
                    : CurrentCalculationMethodDb.CurrentMap.ToSizerEnum(),
            motorBasicDb.Type.ToSizerEnum(),
            motorBasicDb.CoolingMethod.ToSizerEnum(),
            motorBasicDb.TemperatureClass.ToSizerEnum(),
            (SZDouble)motorBasicDb.ShaftHeight,
            motorBasicDb.ShaftHeightString,
            motorBasicDb.NumberOfPoles,
            (SZDouble)motorBasicDb.MotorInertia,
            (SZDouble)motorBasicDb.ThermalTimeConstant,
            1d,
            default(SZDouble?),
            default(SZDouble?),
            default(SZDouble?),
            default(SZDouble?),
            default(SZDouble?),
            default(SZDouble?),
            default(SZDouble?),
            default(SZDouble?),
            default(InertiaClass),
            motorBasicDb.Brake.ToSizerEnum(),
            (SZDouble)motorBasicDb.MaxAltitude,
            (SZDouble)motorBasicDb.MaxAmbientTemperature,
            default(SZDouble?),
            motorBasicDb.ExplosionProtectionGas.ToSizerEnum(), // from explosionProtection
            motorBasicDb.ExplosionProtectionDust.ToSizerEnum(), // from explosionProtection
            motorBasicDb.DeratingCurveTorque.ToSizerCurve(),
            deratingCurveRotationSpeed: null,
            motorBasicDb.DeratingType.ToSizerEnum(),
            motorBasicDb.IsPauseReduced,
            motorBasicDb.InternalMotorType ?? string.Empty,
            motorBasicDb.DeviceVersion,
            certificates.ToSizerEnum()
        );
    }
    #endregion

    #endregion
}
