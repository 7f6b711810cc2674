/*
 * Turns linear-motor database entities into the motor domain's data objects through extension
 * methods. Each ToSizerObject copies the entity's columns into a domain constructor by position.
 * Nested curves, certificates and the interpolation type go through other ToSizerCurve and
 * ToSizerEnum overloads in the same expression. The cooling-method mapping runs in both
 * directions. The secondary-type mapping runs one way only and is private, used by the
 * secondary-section conversion. An unmatched enum value falls back to WaterCooling or Standard
 * instead of throwing.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.LinearMotor;
using Shared.Database.Infrastructure.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductDataLinear;
using System;

namespace Shared.Database.Infrastructure.Adapters.Common
{
    /// <summary>
    /// Holds no fields or state, so its conversions can be called in any order and from any thread
    /// without coordination.
    /// </summary>
    public static class ConverterExtensionsLinearMotor
    {
        #region LinearMotorPrimaryData

        /// <summary>
        /// Arguments are passed by position, so their order must match the
        /// LinearMotorPrimaryBasicData constructor exactly; swapping two neighbours of the same
        /// type, such as Length and Width, compiles but silently exchanges the values. A null
        /// entity throws on the first property read, because an extension method still runs when
        /// called on null.
        /// </summary>
        public static LinearMotorPrimaryBasicData ToSizerObject(this LinearMotorPrimarySectionDb dbObject) =>
            new LinearMotorPrimaryBasicData(
                dbObject.SeriesId,
                dbObject.SeriesName,
                dbObject.SecondarySection,
                dbObject.SecondarySectionExt,
                dbObject.Mass,
                dbObject.LengthActive,
                dbObject.Length,
                dbObject.Width,
                dbObject.Height,
                dbObject.MinimalDistanceForJanus,
                dbObject.AirGap,
                dbObject.AirGapOffsetCover,
                dbObject.VoltageConstant,
                dbObject.StrandResistanceCold,
                dbObject.RotatingFieldInductanceTransverse,
                dbObject.RotatingFieldInductanceLongitudinal,
                dbObject.InductanceOfSeriesReactor,
                dbObject.PowerLossIron,
                dbObject.AltitudeMax,
                dbObject.TemperatureMax,
                dbObject.DeratingAirGapAttractionForce.ToSizerCurve(),
                dbObject.DeratingAirGapMotorForce.ToSizerCurve(),
                dbObject.Version,
                dbObject.Certificates.ToSizerEnum());

        /// <summary>
        /// ThermalTimeConstantFactor is nullable and defaults to 1 when unset, so a stored null
        /// becomes 1 and a stored 1.3 stays 1.3. The two force/current column pairs and the
        /// interpolation type are bundled into a nested LinearMotorCurrentInterpolationData instead
        /// of being passed as flat arguments.
        /// </summary>
        public static LinearMotorPrimaryOpData ToSizerObject(this LinearMotorPrimaryOperationalDb dbObject) =>
            new LinearMotorPrimaryOpData(dbObject.CoolingMethod.ToSizerEnum(),
                                         dbObject.RefVoltage,
                                         dbObject.Ident,
                                         dbObject.VoltageMin,
                                         dbObject.VoltageMax,
                                         dbObject.MaxDcLinkVoltage,
                                         dbObject.P_Rated,
                                         dbObject.F_Attr,
                                         dbObject.F_Rated,
                                         dbObject.F_Max,
                                         dbObject.F_0,
                                         dbObject.F_0_Thermal,
                                         dbObject.V_0_Thermal,
                                         dbObject.V_at_FRated,
                                         dbObject.V_at_FMax,
                                         dbObject.V_Max,
                                         dbObject.I_Rated,
                                         dbObject.I_Max,
                                         dbObject.I_0,
                                         dbObject.I_ShortCircuit,
                                         dbObject.Efficiency,
                                         dbObject.ThermalTimeConstant,
                                         dbObject.ThermalTimeConstantFactor.GetValueOrDefault(1),
                                         dbObject.DeratingCurveForce.ToSizerCurve(),
                                         new LinearMotorCurrentInterpolationData(dbObject.CurrentInterpolForce1,
                                                                                   dbObject.CurrentInterpolCurrent1,
                                                                                   dbObject.CurrentInterpolForce2,
                                                                                   dbObject.CurrentInterpolCurrent2,
                                             dbObject.CurrentInterpolType.ToSizerEnum()));

        /// <summary>
        /// Values pass through unchanged, with no defaulting or unit conversion here, so any
        /// scaling must already match what LinearMotorWaterCoolingData expects. Power-cooler and
        /// precision-cooler columns sit side by side in the argument list and are easy to swap by
        /// position.
        /// </summary>
        public static LinearMotorWaterCoolingData ToSizerObject(this LinearMotorWaterCoolingDb dbObject) =>
            new LinearMotorWaterCoolingData(dbObject.PrecisionCoolerAvailable,
                                            dbObject.MassPrecisionCooler,
                                            dbObject.WidthWithPrecisionCooler,
                                            dbObject.HeightWithPrecisionCooler,
                                            dbObject.CoolantTempRated,
                                            dbObject.MaxDissipatedThermalOutputPowerCooler,
                                            dbObject.PressureDropPowerCooler,
                                            dbObject.FlowRatePowerCooler,
                                            dbObject.MaxDissipatedThermalOutputPrecisionCooler,
                                            dbObject.PressureDropPrecisionCooler,
                                            dbObject.FlowRatePrecisionCooler);

        /// <summary>
        /// The secondary type is the only value transformed here, through the private mapper at the
        /// end of the class; every other column is forwarded by position. That includes the
        /// cooling-profile, endpiece and pressure-drop figures, whose relative order must match the
        /// constructor.
        /// </summary>
        public static LinearMotorSecondaryData ToSizerObject(this LinearMotorSecondarySectionDb dbObject) =>
            new LinearMotorSecondaryData(
                dbObject.SecondarySectionType.ToSizerEnum(),
                dbObject.CoolingProfileCount,
                dbObject.PolePitch,
                dbObject.Mass,
                dbObject.MassCoolingProfilesProportional,
                dbObject.MassContinuousCoverProportional,
                dbObject.MassSegmentedCoverProportional,
                dbObject.MassEndpieceContinuousCover,
                dbObject.MassEndpieceParallelCooling,
                dbObject.MassEndpieceSingleSidedCooling,
                dbObject.Length,
                dbObject.LengthEndpieceContinuousCover,
                dbObject.LengthEndpieceParallelCooling,
                dbObject.LengthEndpieceSingleSidedCooling,
                dbObject.Width,
                dbObject.WidthWithCoolingProfiles,
                dbObject.Heigth,
                dbObject.HeigthWithCoolingProfiles,
                dbObject.MaxDissipatedThermalOutputCoolingProfile,
                dbObject.PressureDropPerMeterCoolingProfile,
                dbObject.PressureDropCouplingPoint,
                dbObject.PressureDropCombiDistributer,
                dbObject.PressureDropCombiAdapter,
                dbObject.PressureDropCombiEndPiece,
                dbObject.FlowRateCoolingProfile);

        #endregion LinearMotorPrimaryData

        #region CoolingMethodLinearMotor

        /// <summary>
        /// The names differ between the two layers: NaturalCooling in the database maps to
        /// SelfCooling in the domain. Any other value falls back to WaterCooling, for example an
        /// undefined number cast into the enum. A round trip of SelfCooling through ToDbEnum and
        /// back returns SelfCooling.
        /// </summary>
        public static CoolingMethodLinearMotor ToSizerEnum(this LinearMotorCoolingMethodsDb value) =>
            value switch
            {
                LinearMotorCoolingMethodsDb.WaterCooling => CoolingMethodLinearMotor.WaterCooling,
                LinearMotorCoolingMethodsDb.NaturalCooling => CoolingMethodLinearMotor.SelfCooling,
                _ => CoolingMethodLinearMotor.WaterCooling,
            };

        /// <summary>
        /// This is the inverse of the mapping above, sending SelfCooling back to NaturalCooling.
        /// Any value not listed also becomes WaterCooling, so for the two named members the two
        /// mappings stay symmetric.
        /// </summary>
        public static LinearMotorCoolingMethodsDb ToDbEnum(this CoolingMethodLinearMotor value) =>
            value switch
            {
                CoolingMethodLinearMotor.WaterCooling => LinearMotorCoolingMethodsDb.WaterCooling,
                CoolingMethodLinearMotor.SelfCooling => LinearMotorCoolingMethodsDb.NaturalCooling,
                _ => LinearMotorCoolingMethodsDb.WaterCooling,
            };

        #endregion CoolingMethodLinearMotor

        #region SecondarySectionType

        /// <summary>
        /// Private because the only caller is the secondary-section conversion, and no reverse
        /// mapping exists. Any value other than Extended, including an undefined one, yields
        /// Standard.
        /// </summary>
        private static SecondarySectionType ToSizerEnum(this LinearMotorSecondaryTypeDb value) =>
            value switch
            {
                LinearMotorSecondaryTypeDb.Standard => SecondarySectionType.Standard,
                LinearMotorSecondaryTypeDb.Extended => SecondarySectionType.Extended,
                _ => SecondarySectionType.Standard,
            };

        #endregion SecondarySectionType
    }
}
