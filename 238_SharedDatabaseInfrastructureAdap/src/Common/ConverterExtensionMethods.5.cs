using System;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Enums;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;

namespace Shared.Database.Infrastructure.Adapters.Common
{
    public static partial class ConverterExtensionMethods
    {
        /// <summary>
        /// Any connector value not listed falls back to IN instead of failing, so a value added to
        /// the domain enum later is stored as IN unless it gets its own case here.
        /// </summary>
        public static DriveCliqConnectorDb ToDbEnum(
            this Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector driveCliqConnector)
        {
            return driveCliqConnector switch
            {
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.IN => DriveCliqConnectorDb.IN,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.OUT => DriveCliqConnectorDb.OUT,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.INOUT => DriveCliqConnectorDb.INOUT,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.OUT_IN_Converter =>
                    DriveCliqConnectorDb.OUT_IN_Converter,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.SUB_IN => DriveCliqConnectorDb.SUB_IN,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.SUB_OUT => DriveCliqConnectorDb.SUB_OUT,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.SUB_INOUT =>
                    DriveCliqConnectorDb.SUB_INOUT,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.IN_SUB_OUT =>
                    DriveCliqConnectorDb.IN_SUB_OUT,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.IN_SUB_pole_OUT =>
                    DriveCliqConnectorDb.IN_SUB_pole_OUT,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.IN_SUB_pole2_OUT =>
                    DriveCliqConnectorDb.IN_SUB_pole2_OUT,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.OUT_IN_SUB =>
                    DriveCliqConnectorDb.OUT_IN_SUB,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.pole_OUT_IN_SUB =>
                    DriveCliqConnectorDb.pole_OUT_IN_SUB,
                _ => DriveCliqConnectorDb.IN
            };
        }

        /// <summary>
        /// Unknown length steps are stored as Radius, the same as the first case.
        /// </summary>
        public static DriveCliqLengthStepDb ToDbEnum(this Shared.DQ.DomainModel.Enums.DriveCliqLengthStep driveCliqLengthStep)
        {
            return driveCliqLengthStep switch
            {
                Shared.DQ.DomainModel.Enums.DriveCliqLengthStep.Radius => DriveCliqLengthStepDb.Radius,
                Shared.DQ.DomainModel.Enums.DriveCliqLengthStep.FourFifthsRadius => DriveCliqLengthStepDb.FourFifthsRadius,
                Shared.DQ.DomainModel.Enums.DriveCliqLengthStep.HalfRadius => DriveCliqLengthStepDb.HalfRadius,
                _ => DriveCliqLengthStepDb.Radius
            };
        }

        /// <summary>
        /// Both kinds of brake, electrically releasable and hand released, are stored as YES, so
        /// the kind cannot be read back from the database value. Anything else becomes NoValue.
        /// </summary>
        public static BrakeDb ToDbEnum(this Shared.Motor.DomainModel.Enums.BrakeRequired brake)
        {
            return brake switch
            {
                Shared.Motor.DomainModel.Enums.BrakeRequired.NO => BrakeDb.NO,
                Shared.Motor.DomainModel.Enums.BrakeRequired.Yes_electrically_releasable => BrakeDb.YES,
                Shared.Motor.DomainModel.Enums.BrakeRequired.Yes_hand_released => BrakeDb.YES,
                _ => BrakeDb.NoValue
            };
        }

        /// <summary>
        /// Fan and brake both map to MotorAccessory, and any unlisted accessory falls back to
        /// MotorAccessory too, while Do_not_use is stored as NoValue.
        /// </summary>
        public static DriveCliqAccessoryTypeDb ToDbEnum(
            this Shared.DQ.DomainModel.Enums.DriveCliqAccessoryType accessory)
        {
            return accessory switch
            {
                Shared.DQ.DomainModel.Enums.DriveCliqAccessoryType.motorFan or Shared.DQ.DomainModel.Enums.DriveCliqAccessoryType.motorBrake => DriveCliqAccessoryTypeDb.MotorAccessory,
                Shared.DQ.DomainModel.Enums.DriveCliqAccessoryType.encoder => DriveCliqAccessoryTypeDb.Encoder,
                Shared.DQ.DomainModel.Enums.DriveCliqAccessoryType.Lwl_in => DriveCliqAccessoryTypeDb.Lwlin,
                Shared.DQ.DomainModel.Enums.DriveCliqAccessoryType.Do_not_use => DriveCliqAccessoryTypeDb.NoValue,
                _ => DriveCliqAccessoryTypeDb.MotorAccessory
            };
        }

        /// <summary>
        /// Unlike the connector mappings, an output option that is not listed throws instead of
        /// falling back to a default.
        /// </summary>
        public static OutputOptionsDb ToDbEnum(this Shared.Converter.DomainModel.Common.Enums.OutputOptions options)
        {
            return options switch
            {
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.B01 => OutputOptionsDb.B01,
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.B02 => OutputOptionsDb.B02,
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.B03 => OutputOptionsDb.B03,
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.B04 => OutputOptionsDb.B04,
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.B05 => OutputOptionsDb.B05,
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.B06 => OutputOptionsDb.B06,
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.B07 => OutputOptionsDb.B07,
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.B08 => OutputOptionsDb.B08,
                _ => throw new ArgumentOutOfRangeException(nameof(options), options, null)
            };
        }

        /// <summary>
        /// Gas and dust protection portfolios map one to one and throw for any value outside the
        /// three known states.
        /// </summary>
        public static ExplosionProtectionGasDb ToDbEnum(
            this ExplosionProtectionGasPortfolio exProtectionGasPortfolio)
        {
            return exProtectionGasPortfolio switch
            {
                ExplosionProtectionGasPortfolio.standard => ExplosionProtectionGasDb.Standard,
                ExplosionProtectionGasPortfolio.nonStandard => ExplosionProtectionGasDb.NonStandard,
                ExplosionProtectionGasPortfolio.notAvailable => ExplosionProtectionGasDb.NotAvailable,
                _ => throw new ArgumentOutOfRangeException(nameof(exProtectionGasPortfolio))
            };
        }

        public static ExplosionProtectionDustDb ToDbEnum(
            this ExplosionProtectionDustPortfolio exProtectionDustPortfolio)
        {
            return exProtectionDustPortfolio switch
            {
                ExplosionProtectionDustPortfolio.standard => ExplosionProtectionDustDb.Standard,
                ExplosionProtectionDustPortfolio.nonStandard => ExplosionProtectionDustDb.NonStandard,
                ExplosionProtectionDustPortfolio.notAvailable => ExplosionProtectionDustDb.NotAvailable,
                _ => throw new ArgumentOutOfRangeException(nameof(exProtectionDustPortfolio))
            };
        }

        /// <summary>
        /// Only oil and lifetime lubrication exist in the database; any other value throws.
        /// </summary>
        public static LubricantTypeDb ToDbEnum(this Shared.Motor.DomainModel.Enums.GearLubricant gearLubricant)
        {
            return gearLubricant switch
            {
                Shared.Motor.DomainModel.Enums.GearLubricant.oilLubrication => LubricantTypeDb.OilLubrication,
                Shared.Motor.DomainModel.Enums.GearLubricant.lifeTimeLubricated => LubricantTypeDb.lifeTimeLubricated,
                _ => throw new ArgumentOutOfRangeException(nameof(gearLubricant))
            };
        }

        /// <summary>
        /// Only CW and CCW are accepted; any other direction throws.
        /// </summary>
        public static GearboxOutputDirectionDb ToDbEnum(
            this Shared.Common.DomainModel.Commons.Enums.GearboxOutputDirection outputDirection)
        {
            return outputDirection switch
            {
                Shared.Common.DomainModel.Commons.Enums.GearboxOutputDirection.CW => GearboxOutputDirectionDb.CW,
                Shared.Common.DomainModel.Commons.Enums.GearboxOutputDirection.CCW => GearboxOutputDirectionDb.CCW,
                _ => throw new ArgumentOutOfRangeException(nameof(outputDirection))
            };
        }

        /// <summary>
        /// Only the three listed planetary categories can be stored; any other value throws.
        /// </summary>
        public static GearboxPlanetaryCategoryDb ToDbEnum(
            this Shared.Common.DomainModel.Commons.Enums.GearboxPlanetaryCategory gearboxPlanetaryCategory)
        {
            return gearboxPlanetaryCategory switch
            {
                Shared.Common.DomainModel.Commons.Enums.GearboxPlanetaryCategory.i1a => GearboxPlanetaryCategoryDb.i1a,
                Shared.Common.DomainModel.Commons.Enums.GearboxPlanetaryCategory.i55a => GearboxPlanetaryCategoryDb.i55a,
                Shared.Common.DomainModel.Commons.Enums.GearboxPlanetaryCategory.i10a => GearboxPlanetaryCategoryDb.i10a,
                _ => throw new ArgumentOutOfRangeException(nameof(gearboxPlanetaryCategory))
            };
        }

        /// <summary>
        /// Mounting positions are stored as plain integers from 1 to 6 in the listed order, so
        /// these numbers must stay stable for existing rows to keep their meaning.
        /// </summary>
        public static int ToDbValue(this Shared.Motor.DomainModel.Enums.MountingPositions mountingPositions)
        {
            return mountingPositions switch
            {
                Shared.Motor.DomainModel.Enums.MountingPositions.IM_B5 => 1,
                Shared.Motor.DomainModel.Enums.MountingPositions.IM_B35 => 2,
                Shared.Motor.DomainModel.Enums.MountingPositions.IM_B14 => 3,
                Shared.Motor.DomainModel.Enums.MountingPositions.IM_B34 => 4,
                Shared.Motor.DomainModel.Enums.MountingPositions.IM_V1 => 5,
                Shared.Motor.DomainModel.Enums.MountingPositions.IM_V15 => 6,
                _ => throw new ArgumentOutOfRangeException(nameof(mountingPositions))
            };
        }

        /// <summary>
        /// Returns null for any generation other than the two listed, including None, so callers
        /// have to handle a missing database value.
        /// </summary>
        public static CuGenerationDb? ToDbValue(this ControlUnitGeneration cuGeneration)
        {
            return cuGeneration switch
            {
                ControlUnitGeneration.cu320 => CuGenerationDb.cu320,
                ControlUnitGeneration.cu320_2 => CuGenerationDb.cu320_2,
                _ => null
            };
        }

        /// <summary>
        /// The stored mode is what carries the control unit generation: cu320 is saved as
        /// enhanced_fast_mode and cu320_2 as extended_mode. Any other generation gives null.
        /// </summary>
        public static ModeDb? ToModeDbValue(this ControlUnitGeneration cuGeneration)
        {
            return cuGeneration switch
            {
                ControlUnitGeneration.cu320 => ModeDb.enhanced_fast_mode,
                ControlUnitGeneration.cu320_2 => ModeDb.extended_mode,
                _ => null
            };
        }

        /// <summary>
        /// Reverses ToModeDbValue; a null or unknown mode reads back as None, so None survives a
        /// round trip through the database as null.
        /// </summary>
        public static ControlUnitGeneration ToSizerEnum(this ModeDb? mode)
        {
            return mode switch
            {
                ModeDb.enhanced_fast_mode => ControlUnitGeneration.cu320,
                ModeDb.extended_mode => ControlUnitGeneration.cu320_2,
                _ => ControlUnitGeneration.None
            };
        }

        /// <summary>
        /// Anything other than synchronous or reluctance, including values added later, is stored
        /// as Asynchronous.
        /// </summary>
        public static MotorTechnologyDb ToDbEnum(this MotorTechnology tech)
        {
            return tech switch
            {
                MotorTechnology.SynchronousMotor => MotorTechnologyDb.SynchronousMotor,
                MotorTechnology.Reluctance => MotorTechnologyDb.Reluctance,
                _ => MotorTechnologyDb.Asynchronous
            };
        }

        public static MotorBasicData ConvertToMotorBasicData(
            this McMotorBasicDb motorBasicDb, ProductCertificateDb? certificates)
        {
            var seriesId = (int)motorBasicDb.SeriesId;
            var seriesName = motorBasicDb.SeriesName;
            var technology = motorBasicDb.Technology.ToSizerEnum();
            // If the record stores no calculation method, reluctance motors fall back to Vector
            // and every other technology to Linear; an explicit stored value always wins over this
            // default.
            var currentCalculationMethod = (motorBasicDb.CurrentCalculationMethod ??
                                           (motorBasicDb.Technology == MotorTechnologyDb.Reluctance
                                               ? CurrentCalculationMethodDb.Vector
                                               : CurrentCalculationMethodDb.Linear)).ToSizerEnum();
            var motorType = motorBasicDb.Type.ToSizerEnum();
            var cooling = motorBasicDb.CoolingMethod.ToSizerEnum();
            // The temperature class is never taken from the record; it is always passed on as
            // null.
            var temperature = null as TemperatureClass?;
            // ShaftHeight, NumberOfPoles, MotorInertia, ThermalTimeConstant, MaxAltitude and
            // MaxAmbientTemperature are read with the null-forgiving operator, so a record missing
            // any of them fails here instead of producing motor data with a gap.
            var shaftHeight = (SZDouble)motorBasicDb.ShaftHeight!;
            var shaftHeightString = motorBasicDb.ShaftHeightString;

            var numberOfPoles = (int)motorBasicDb.NumberOfPoles!;
            var inertia = (SZDouble)motorBasicDb.MotorInertia!;
            var thermalTimeConstant = (SZDouble)motorBasicDb.ThermalTimeConstant!;
            // A missing factor defaults to 1, which leaves the thermal time constant unscaled.
            var thermalTimeConstantFactor = motorBasicDb.ThermalTimeConstantFactor ?? 1;
            // Optional electrical and thermal values stay null when the record has none, so a
            // missing value is never turned into zero.
            var windingTimeConstant = motorBasicDb.WindingTimeConstant == null
                ? (SZDouble?)null
                : (SZDouble)motorBasicDb.WindingTimeConstant;
            var windingErrorLimit = motorBasicDb.WindingTempErrorLimit == null
                ? (SZDouble?)null
                : (SZDouble)motorBasicDb.WindingTempErrorLimit;
            var voltageConstant = motorBasicDb.VoltageConstant == null
                ? (SZDouble?)null
                : (SZDouble)motorBasicDb.VoltageConstant;
            var strandResistanceCold = motorBasicDb.StrandResistanceCold == null
                ? (SZDouble?)null
                : (SZDouble)motorBasicDb.StrandResistanceCold;
            var rotatingFieldInductanceTransverse = motorBasicDb.RotatingFieldInductanceTransverse == null
                ? (SZDouble?)null
                : (SZDouble)motorBasicDb.RotatingFieldInductanceTransverse;
            var rotatingFieldInductanceLongitudinal = motorBasicDb.RotatingFieldInductanceLongitudinal == null
                ? (SZDouble?)null
                : (SZDouble)motorBasicDb.RotatingFieldInductanceLongitudinal;
            var inductanceOfSeriesReactor = motorBasicDb.InductanceOfSeriesReactor == null
                ? (SZDouble?)null
                : (SZDouble)motorBasicDb.InductanceOfSeriesReactor;
            var ironLoss = motorBasicDb.IronPowerLoss == null
                ? (SZDouble?)null
                : (SZDouble)motorBasicDb.IronPowerLoss;
            var intertiaClass = motorBasicDb.InertiaClass.ToSizerEnum();
            var brake = motorBasicDb.Brake.ToSizerEnum();
            var reference = (SZDouble)motorBasicDb.MaxAltitude!;
            var maxAmbientTemperature = (SZDouble)motorBasicDb.MaxAmbientTemperature!;
            var coolantTempRated = motorBasicDb.CoolantTempRated == null
                ? (SZDouble?)null
                : (SZDouble)motorBasicDb.CoolantTempRated;
            var explosionProtectionGasPortfolio =
                motorBasicDb.ExplosionProtectionGas.ToSizerEnum();
            var explosionProtectionDustPortfolio =
                motorBasicDb.ExplosionProtectionDust.ToSizerEnum();
            var deratingCurveTorque = motorBasicDb.DeratingCurveTorque.ToSizerCurve();
            var deratingCurveSpeed =
                motorBasicDb.DeratingCurveRotationSpeed.ToSizerCurve();
            // The derating type is always Undefined and the motor is never flagged as part of the
            // AM family here, whatever the record holds.
            var deratingType = Shared.Motor.DomainModel.Enums.DeratingType.Undefined;
            var isAMMotorFamily = false;
            // A missing internal motor type becomes an empty string, so MotorBasicData never
            // receives null for it.
            var internalMotorType = motorBasicDb.InternalMotorType ?? string.Empty;
            var deviceVersion = motorBasicDb.DeviceVersion;
            // Certificates may be null, and the null is handed straight to the conversion.
            var probatedCertificates = certificates.ToSizerEnum();

            // The arguments are positional and several neighbours share a type, so their order has
            // to match the MotorBasicData constructor exactly; swapping two SZDouble values would
            // still compile.
            return new MotorBasicData(seriesId, seriesName, technology, currentCalculationMethod, motorType, cooling,
                temperature, shaftHeight, shaftHeightString, numberOfPoles, inertia, thermalTimeConstant,
                thermalTimeConstantFactor, windingTimeConstant, windingErrorLimit, voltageConstant,
                strandResistanceCold, rotatingFieldInductanceTransverse,
                rotatingFieldInductanceLongitudinal, inductanceOfSeriesReactor, ironLoss, intertiaClass, brake,
                reference, maxAmbientTemperature, coolantTempRated, explosionProtectionGasPortfolio,
                explosionProtectionDustPortfolio,
                deratingCurveTorque, deratingCurveSpeed, deratingType, isAMMotorFamily,
                internalMotorType, deviceVersion, probatedCertificates);
        }
    }
}
