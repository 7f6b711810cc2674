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
        // Builds the operating-data object from one catalogue row. Nullable order-number,
        // short-option and extension-text columns become empty strings, so callers never get null
        // for these. Several values are not read from the row and are set here instead: optimized
        // shaft height is always 50, rated power factor is always 1, and the heat-pump and
        // power-balance flags are false. The altitude limit, trigger voltage, rated torque and
        // inverter mounting are left at default. The catalogue rated torque goes into its own
        // separate parameter, ratedTorqueFromMc, so it is never treated as the rated torque. The
        // current-interpolation block is passed on as it is; a null interpolation type stays null
        // rather than being replaced by a default.
        return new Shared.Motor.DomainModel.ProductData.MotorOperationalData(
            freqConvSeriesId: data.FreqConvSeriesId,
            connection: data.Connection.ToSizerEnum(),
            optimizedShaftHeight: (SZDouble)50d,
            optimizedFor: default,
            pulseFrequency: data.PulseFrequency,
            efficiencyClass: default,
            irnNormEfficiencyClass: default,
            ec4EfficiencyClass: default,
            isMadeFromKnBRequestedFromInverter: false,
            referenceVoltage: data.ReferenceVoltage,
            triggerVoltage: default, // NOT in DB
            temperatureClass: default,
            operationalOrderNumber: data.OperationalOrderNumber ?? string.Empty,
            operationalShortOptions: data.OperationalShortOptions ?? string.Empty,
            operationalExtensionTexts: data.OperationalExtensionTexts ?? string.Empty,
            operationalIdent: data.Ident,
            overloadCheckMethod: data.OverloadCheckMethod.ToSizerEnum(),
            maxCurrentTimeConstant: data.MaxCurrentTimeConstant,
            k4Heating: data.K4HeatingFactor,
            k4Cooling: data.K4CoolingFactor,
            minVoltage: data.MinVoltage,
            maxVoltage: data.MaxVoltage,
            maxAltitude: default, // NOT taken from MC !! Because we can't allow other derated results from inverter !!
            maxDcLinkVoltage: data.MaxDcLinkVoltage,
            ratedPower: data.RatedPower,
            ratedTorque: default, // NOT in DB
            ratedTorqueFromMc: data.RatedTorque,
            maxTorque: data.MaxTorque,
            stallTorque: data.StallTorque,
            ratedSpeed: data.RatedSpeed,
            maxSpeed: data.MaxSpeed,
            ratedCurrent: data.RatedCurrent,
            maxCurrent: data.MaxCurrent,
            stallCurrent: data.StallCurrent,
            magnetizingCurrent: data.MagnetizingCurrent,
            shortCircuitCurrent: data.ShortCircuitCurrent,
            ratedFrequency: data.RatedFrequency,
            efficiency: data.Efficiency,
            ratedPowerFactor: (SZDouble)1d,
            allowVpm: data.AllowVpm,
            maxSpeedInvCh410: data.MaxSpeedInv_410,
            maxSpeedInvCh820: data.MaxSpeedInv_820,
            inverterMounting: default, // Adapter don't know.
            speedRange: default,
            usePowerBalanceCore: false,
            staticTorqueThermal: data.StaticTorqueThermal,
            staticSpeedThermal: data.StaticSpeedThermal,
            defaultResistancePerMeter: data.DefaultResistancePerMeter,
            brake: data.Brake.ToSizerEnum(),
            currentInterpol: new MotorCurrentInterpolationData(
                currentInterpolTorque1: data.CurrentInterpolTorque1,
                currentInterpolCurrent1: data.CurrentInterpolCurrent1,
                currentInterpolTorque2: data.CurrentInterpolTorque2,
                currentInterpolCurrent2: data.CurrentInterpolCurrent2,
                currentInterpolType: data.CurrentInterpolType?.ToSizerEnum()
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
        // Builds basic motor data from a series row and its optional certificates. The arguments
        // are positional, so any reordering in the MotorBasicData constructor silently swaps
        // values here. When the current-calculation method is missing, it is derived from the
        // technology: a two-pole PMSM uses current plus flux linkage, and every other technology
        // uses current only. A stored method always wins over this derivation. The fixed value 1
        // and the run of null values fill constructor slots that this row does not provide. The 3D
        // derating curve is always null. A null internal motor type becomes an empty string. The
        // certificates argument may be null and is handed on to ToSizerEnum unchanged.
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
            motorBasicDb.ShaftHeight,
            motorBasicDb.ShaftHeightString,
            motorBasicDb.NumberOfPoles,
            motorBasicDb.MotorInertia,
            motorBasicDb.ThermalTimeConstant,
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
            motorBasicDb.MaxAltitude,
            motorBasicDb.MaxAmbientTemperature,
            default(SZDouble?),
            motorBasicDb.ExplosionProtectionGas.ToSizerEnum(), // from explosionProtection
            motorBasicDb.ExplosionProtectionDust.ToSizerEnum(), // from explosionProtection
            motorBasicDb.DeratingCurveTorque.ToSizerCurve(),
            derateaCurve3D: null,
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
