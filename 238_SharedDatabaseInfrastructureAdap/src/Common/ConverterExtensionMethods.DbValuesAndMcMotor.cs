/*
 * Converts domain-model enum values into the database-side enums and integer codes used for stored
 * motor, drive and gearbox data, and builds a domain MotorBasicData from a stored McMotorBasicDb
 * row. Each mapping is a standalone switch expression with no shared state, so the methods can be
 * called in any order. The mappings differ in how they treat a value that has no explicit arm:
 * some fall back to a default member, some return null and some throw ArgumentOutOfRangeException.
 * The row conversion chains other extension conversions with null-to-default rules for missing
 * columns.
 */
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
        /// Maps each named connector to its database counterpart one to one, with the Ix members
        /// mapping to the IX-spelled database members. None and any unlisted value are both stored
        /// as RJ45PlugIP20, so once stored, a missing connector cannot be told apart from an RJ45
        /// IP20 plug.
        /// </summary>
        public static DriveCliqConnectorDb ToDbEnum(
            this Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector driveCliqConnector)
        {
            return driveCliqConnector switch
            {
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.RJ45PlugIP20 => DriveCliqConnectorDb.RJ45PlugIP20,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.RJ45SocketIP20 => DriveCliqConnectorDb.RJ45SocketIP20,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.RJ45PlugIP67 => DriveCliqConnectorDb.RJ45PlugIP67,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.RJ45SocketIP67 => DriveCliqConnectorDb.RJ45SocketIP67,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.M12PlugIP67 => DriveCliqConnectorDb.M12PlugIP67,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.M12SocketIP67 => DriveCliqConnectorDb.M12SocketIP67,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.M17FullThreadPlugIP67 => DriveCliqConnectorDb.M17FullThreadPlugIP67,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.M17FullThreadSocketIP67 => DriveCliqConnectorDb.M17FullThreadSocketIP67,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.M17SpeedConnectPlugIP67 => DriveCliqConnectorDb.M17SpeedConnectPlugIP67,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.M17SpeedConnectSocketIP67 => DriveCliqConnectorDb.M17SpeedConnectSocketIP67,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.IxPlugIP20 => DriveCliqConnectorDb.IXPlugIP20,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.IxSocketIP20 => DriveCliqConnectorDb.IXSocketIP20,
                Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector.None =>
                    DriveCliqConnectorDb.RJ45PlugIP20,
                _ => DriveCliqConnectorDb.RJ45PlugIP20
            };
        }

        /// <summary>
        /// Any length step without an arm falls back to Fixed instead of throwing.
        /// </summary>
        public static DriveCliqLengthStepDb ToDbEnum(this Shared.DQ.DomainModel.Enums.DriveCliqLengthStep driveCliqLengthStep)
        {
            return driveCliqLengthStep switch
            {
                Shared.DQ.DomainModel.Enums.DriveCliqLengthStep.Fixed => DriveCliqLengthStepDb.Fixed,
                Shared.DQ.DomainModel.Enums.DriveCliqLengthStep.OneDecimeter => DriveCliqLengthStepDb.OneDecimeter,
                Shared.DQ.DomainModel.Enums.DriveCliqLengthStep.OneMeterThen5Meters => DriveCliqLengthStepDb.OneMeterThen5Meters,
                _ => DriveCliqLengthStepDb.Fixed
            };
        }

        /// <summary>
        /// Maps three domain values onto two stored ones: Yes and YesWithoutEmergency both become
        /// WithBrake, so the difference between them is not kept in the database. No becomes
        /// WithoutBrake, and every other value becomes Optional.
        /// </summary>
        public static BrakeDb ToDbEnum(this Shared.Motor.DomainModel.Enums.BrakeRequired brake)
        {
            return brake switch
            {
                Shared.Motor.DomainModel.Enums.BrakeRequired.No => BrakeDb.WithoutBrake,
                Shared.Motor.DomainModel.Enums.BrakeRequired.Yes => BrakeDb.WithBrake,
                Shared.Motor.DomainModel.Enums.BrakeRequired.YesWithoutEmergency => BrakeDb.WithBrake,
                _ => BrakeDb.Optional
            };
        }

        /// <summary>
        /// Maps four accessory kinds by name; any other value is stored as CabinetBushing.
        /// </summary>
        public static DriveCliqAccessoryTypeDb ToDbEnum(
            this Shared.DQ.DomainModel.Enums.DriveCliqAccessoryType accessory)
        {
            return accessory switch
            {
                Shared.DQ.DomainModel.Enums.DriveCliqAccessoryType.CabinetBushing or Shared.DQ.DomainModel.Enums.DriveCliqAccessoryType.CabinetBushing => DriveCliqAccessoryTypeDb.CabinetBushing,
                Shared.DQ.DomainModel.Enums.DriveCliqAccessoryType.Coupler => DriveCliqAccessoryTypeDb.Coupler,
                Shared.DQ.DomainModel.Enums.DriveCliqAccessoryType.MountingFlange => DriveCliqAccessoryTypeDb.MountingFlange,
                Shared.DQ.DomainModel.Enums.DriveCliqAccessoryType.HighFrequencyClamp => DriveCliqAccessoryTypeDb.HighFrequencyClamp,
                _ => DriveCliqAccessoryTypeDb.CabinetBushing
            };
        }

        /// <summary>
        /// An output option without an arm throws ArgumentOutOfRangeException carrying both the
        /// parameter name and the value, so a new domain member must get an arm here before it can
        /// be stored.
        /// </summary>
        public static OutputOptionsDb ToDbEnum(this Shared.Converter.DomainModel.Common.Enums.OutputOptions options)
        {
            return options switch
            {
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.MotorReactor => OutputOptionsDb.MotorReactor,
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.TwoMotorReactors => OutputOptionsDb.TwoMotorReactors,
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.SinusFilter => OutputOptionsDb.SinusFilter,
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.DuDtFilter => OutputOptionsDb.DuDtFilter,
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.DuDtFilterCompact => OutputOptionsDb.DuDtFilterCompact,
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.ThreeMotorReactors => OutputOptionsDb.ThreeMotorReactors,
                Shared.Converter.DomainModel.Common.Enums.OutputOptions.VPM => OutputOptionsDb.VPM,
                _ => throw new ArgumentOutOfRangeException(nameof(options), options, null)
            };
        }

        /// <summary>
        /// Only None, the zone 1 value and the zone 2 value have database members; any other gas
        /// protection value throws, reporting only the parameter name.
        /// </summary>
        public static ExplosionProtectionGasDb ToDbEnum(
            this ExplosionProtectionGasPortfolio exProtectionGasPortfolio)
        {
            return exProtectionGasPortfolio switch
            {
                ExplosionProtectionGasPortfolio.None => ExplosionProtectionGasDb.None,
                ExplosionProtectionGasPortfolio.Ex_db_Zone1 => ExplosionProtectionGasDb.Zone1,
                ExplosionProtectionGasPortfolio.Ex_ec_Zone2 => ExplosionProtectionGasDb.Zone2,
                _ => throw new ArgumentOutOfRangeException(nameof(exProtectionGasPortfolio))
            };
        }

        /// <summary>
        /// The arms test disjoint constants, so their order (zone 22 before zone 21) has no effect
        /// on the result; unlisted dust protection values throw.
        /// </summary>
        public static ExplosionProtectionDustDb ToDbEnum(
            this ExplosionProtectionDustPortfolio exProtectionDustPortfolio)
        {
            return exProtectionDustPortfolio switch
            {
                ExplosionProtectionDustPortfolio.None => ExplosionProtectionDustDb.None,
                ExplosionProtectionDustPortfolio.Ex_tc_Zone22 => ExplosionProtectionDustDb.Zone22,
                ExplosionProtectionDustPortfolio.Ex_tb_Zone21 => ExplosionProtectionDustDb.Zone21,
                _ => throw new ArgumentOutOfRangeException(nameof(exProtectionDustPortfolio))
            };
        }

        /// <summary>
        /// Only Standard and FoodQuality lubricants can be stored; any other value throws.
        /// </summary>
        public static LubricantTypeDb ToDbEnum(this Shared.Motor.DomainModel.Enums.GearLubricant gearLubricant)
        {
            return gearLubricant switch
            {
                Shared.Motor.DomainModel.Enums.GearLubricant.Standard => LubricantTypeDb.Standard,
                Shared.Motor.DomainModel.Enums.GearLubricant.FoodQuality => LubricantTypeDb.FoodQuality,
                _ => throw new ArgumentOutOfRangeException(nameof(gearLubricant))
            };
        }

        /// <summary>
        /// Axial and Angled are the only output directions with stored counterparts; anything else
        /// throws.
        /// </summary>
        public static GearboxOutputDirectionDb ToDbEnum(
            this Shared.Common.DomainModel.Commons.Enums.GearboxOutputDirection outputDirection)
        {
            return outputDirection switch
            {
                Shared.Common.DomainModel.Commons.Enums.GearboxOutputDirection.Axial => GearboxOutputDirectionDb.Axial,
                Shared.Common.DomainModel.Commons.Enums.GearboxOutputDirection.Angled => GearboxOutputDirectionDb.Angled,
                _ => throw new ArgumentOutOfRangeException(nameof(outputDirection))
            };
        }

        /// <summary>
        /// Eco, Precision and BalancedLine map by name; any other category throws rather than
        /// taking a default.
        /// </summary>
        public static GearboxPlanetaryCategoryDb ToDbEnum(
            this Shared.Common.DomainModel.Commons.Enums.GearboxPlanetaryCategory gearboxPlanetaryCategory)
        {
            return gearboxPlanetaryCategory switch
            {
                Shared.Common.DomainModel.Commons.Enums.GearboxPlanetaryCategory.Eco => GearboxPlanetaryCategoryDb.Eco,
                Shared.Common.DomainModel.Commons.Enums.GearboxPlanetaryCategory.Precision => GearboxPlanetaryCategoryDb.Precision,
                Shared.Common.DomainModel.Commons.Enums.GearboxPlanetaryCategory.BalancedLine => GearboxPlanetaryCategoryDb.BalancedLine,
                _ => throw new ArgumentOutOfRangeException(nameof(gearboxPlanetaryCategory))
            };
        }

        /// <summary>
        /// Returns the number after the M as a plain int instead of a database enum, so M4 gives 4
        /// and the stored value ranges from 1 to 6; any other mounting position throws.
        /// </summary>
        public static int ToDbValue(this Shared.Motor.DomainModel.Enums.MountingPositions mountingPositions)
        {
            return mountingPositions switch
            {
                Shared.Motor.DomainModel.Enums.MountingPositions.M1 => 1,
                Shared.Motor.DomainModel.Enums.MountingPositions.M2 => 2,
                Shared.Motor.DomainModel.Enums.MountingPositions.M3 => 3,
                Shared.Motor.DomainModel.Enums.MountingPositions.M4 => 4,
                Shared.Motor.DomainModel.Enums.MountingPositions.M5 => 5,
                Shared.Motor.DomainModel.Enums.MountingPositions.M6 => 6,
                _ => throw new ArgumentOutOfRangeException(nameof(mountingPositions))
            };
        }

        /// <summary>
        /// Returns null instead of throwing for anything other than Gen2 or Gen3, for example
        /// ControlUnitGeneration.None, which lets callers store a missing generation as a null
        /// column.
        /// </summary>
        public static CuGenerationDb? ToDbValue(this ControlUnitGeneration cuGeneration)
        {
            return cuGeneration switch
            {
                ControlUnitGeneration.Gen2 => CuGenerationDb.Gen2,
                ControlUnitGeneration.Gen3 => CuGenerationDb.Gen3,
                _ => null
            };
        }

        /// <summary>
        /// Same two-value mapping as ToDbValue, but into ModeDb; every other generation again
        /// yields null.
        /// </summary>
        public static ModeDb? ToModeDbValue(this ControlUnitGeneration cuGeneration)
        {
            return cuGeneration switch
            {
                ControlUnitGeneration.Gen2 => ModeDb.Gen2,
                ControlUnitGeneration.Gen3 => ModeDb.Gen3,
                _ => null
            };
        }

        /// <summary>
        /// Reverses ToModeDbValue: a null mode or any ModeDb other than Gen2 or Gen3 gives
        /// ControlUnitGeneration.None, so None stores as null and reads back as None.
        /// </summary>
        public static ControlUnitGeneration ToSizerEnum(this ModeDb? mode)
        {
            return mode switch
            {
                ModeDb.Gen2 => ControlUnitGeneration.Gen2,
                ModeDb.Gen3 => ControlUnitGeneration.Gen3,
                _ => ControlUnitGeneration.None
            };
        }

        /// <summary>
        /// Technologies without an arm are stored as Asynchronous.
        /// </summary>
        public static MotorTechnologyDb ToDbEnum(this MotorTechnology tech)
        {
            return tech switch
            {
                MotorTechnology.Asynchronous => MotorTechnologyDb.Asynchronous,
                MotorTechnology.Synchron => MotorTechnologyDb.Synchron,
                MotorTechnology.Reluctance => MotorTechnologyDb.Reluctance,
                _ => MotorTechnologyDb.Asynchronous
            };
        }

        /// <summary>
        /// Converts each column of the stored row into its domain form. Columns treated as required
        /// are cast with the null-forgiving operator, optional numeric columns stay nullable, and a
        /// few fields get fixed values that do not come from the row. The certificates row is
        /// passed separately and may be null.
        /// </summary>
        public static MotorBasicData ConvertToMotorBasicData(
            this McMotorBasicDb motorBasicDb, ProductCertificateDb? certificates)
        {
            var seriesId = motorBasicDb.SeriesId;
            var seriesName = motorBasicDb.SeriesName;
            var technology = motorBasicDb.Technology.ToSizerEnum();
            // A stored method always wins. When the column is null, the method is derived from the
            // technology: Reluctance gives CurrentMap, and every other technology gives Algorithm.
            // The chosen database value is then converted to the domain enum.
            var currentCalculationMethod = (motorBasicDb.CurrentCalculationMethod ??
                                           (motorBasicDb.Technology == MotorTechnologyDb.Reluctance
                                               ? CurrentCalculationMethodDb.CurrentMap
                                               : CurrentCalculationMethodDb.Algorithm)).ToSizerEnum();
            var motorType = motorBasicDb.Type.ToSizerEnum();
            var cooling = motorBasicDb.CoolingMethod.ToSizerEnum();
            // The temperature class is not read from the row and is always passed as null.
            var temperature = null as TemperatureClass?;
            // The null-forgiving operator only silences the compiler's nullable warning and adds
            // no runtime check, so ShaftHeight is assumed to be present; the same assumption
            // applies to inertia, thermal time constant, altitude and ambient temperature below.
            var shaftHeight = (SZDouble)motorBasicDb.ShaftHeight!;
            var shaftHeightString = motorBasicDb.ShaftHeightString;

            // The pole count keeps the column's own type; the null-forgiving operator does no
            // conversion or check.
            var numberOfPoles = motorBasicDb.NumberOfPoles!;
            var inertia = (SZDouble)motorBasicDb.MotorInertia!;
            var thermalTimeConstant = (SZDouble)motorBasicDb.ThermalTimeConstant!;
            // A missing thermal time constant factor defaults to 1.
            var thermalTimeConstantFactor = motorBasicDb.ThermalTimeConstantFactor ?? 1;
            // Each optional numeric column follows the same pattern: null stays null, and any
            // other value is converted to SZDouble. The ternary needs the explicit SZDouble? cast
            // on the null branch so that both branches share a nullable type.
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
            var inertiaClass = motorBasicDb.InertiaClass.ToSizerEnum();
            var brake = motorBasicDb.Brake.ToSizerEnum();
            // Treated as required in the same way as shaft height, with no runtime null check.
            var maxAltitude = (SZDouble)motorBasicDb.MaxAltitude!;
            var maxAmbientTemperature = (SZDouble)motorBasicDb.MaxAmbientTemperature!;
            var coolantTempRated = motorBasicDb.CoolantTempRated == null
                ? (SZDouble?)null
                : (SZDouble)motorBasicDb.CoolantTempRated;
            var explosionProtectionGasPortfolio =
                motorBasicDb.ExplosionProtectionGas.ToSizerEnum();
            var explosionProtectionDustPortfolio =
                motorBasicDb.ExplosionProtectionDust.ToSizerEnum();
            // The torque and speed derating curves are converted separately, each through
            // ToSizerCurve.
            var deratingCurveTorque = motorBasicDb.DeratingCurveTorque.ToSizerCurve();
            var deratingCurveSpeed =
                motorBasicDb.DeratingCurveRotationSpeed.ToSizerCurve();
            // The derating type and the AM family flag are fixed at UNKNOWN and false whatever the
            // row holds.
            var deratingType = Shared.Motor.DomainModel.Enums.DeratingType.UNKNOWN;
            var isAMMotorFamily = false;
            // A missing internal motor type becomes an empty string, so the constructor never
            // receives null for it.
            var internalMotorType = motorBasicDb.InternalMotorType ?? string.Empty;
            var deviceVersion = motorBasicDb.DeviceVersion;
            // Because ToSizerEnum is an extension method, it is called even when certificates is
            // null; how null is handled is left to that conversion.
            var probatedCertificates = certificates.ToSizerEnum();

            // All 35 arguments are passed by position, so their order must match the
            // MotorBasicData constructor's parameter list exactly. Swapping two values of the same
            // type, such as two SZDouble? inductances, would still compile but would put the
            // values in the wrong fields.
            return new MotorBasicData(seriesId, seriesName, technology, currentCalculationMethod, motorType, cooling,
                temperature, shaftHeight, shaftHeightString, numberOfPoles, inertia, thermalTimeConstant,
                thermalTimeConstantFactor, windingTimeConstant, windingErrorLimit, voltageConstant,
                strandResistanceCold, rotatingFieldInductanceTransverse,
                rotatingFieldInductanceLongitudinal, inductanceOfSeriesReactor, ironLoss, inertiaClass, brake,
                maxAltitude, maxAmbientTemperature, coolantTempRated, explosionProtectionGasPortfolio,
                explosionProtectionDustPortfolio,
                deratingCurveTorque, deratingCurveSpeed, deratingType, isAMMotorFamily,
                internalMotorType, deviceVersion, probatedCertificates);
        }
    }
}
