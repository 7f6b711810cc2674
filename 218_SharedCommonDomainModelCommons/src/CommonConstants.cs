/*
 * Holds compile-time constants shared by visualization and the calculation engine: defaults, lower
 * and upper bounds, significant-digit counts, conversion factors and fixed text keys for supply
 * system, cables, portfolio selection, DRIVE-CLiQ, group drives and foreign motor input. Many
 * settings come in pairs, a standard value and a counterpart suffixed ExtraLowVoltage, so code
 * picking a default must take the member that matches the voltage level. Being const, every value
 * is copied into each consuming assembly at build time, so a change here reaches other assemblies
 * only after they are rebuilt. The class has no state and no methods.
 */
using Siemens.Sizer.UnitHandling.Ids;
using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Silences the naming-style inspection for the whole class, since many names here mix digits
    /// into words, such as Factor9550 or DcLinkVoltageValue4Vpm820.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class CommonConstants
    {
        #region Motor Result

        /// <summary>
        /// Total of motors displayed into motor result view
        /// </summary>
        /// <remarks> Changing this constant will log an exception in CalculationEngine and the motor result view will be blank </remarks>
        public const int MotorResultListSize = 50;

        #endregion

        #region common values for Visualization and calculation engine

        /// <summary>
        /// Equals 60 / (2π), the factor between speed in rpm and angular velocity in rad/s;
        /// Factor9550 is the same value times 1000.
        /// </summary>
        public const double FactorTorqueToPower = 9.549296585513721;
        /// <summary>
        /// Torque in Nm times speed in rpm divided by this gives power in kW, e.g. 100 Nm at 1500
        /// rpm: 150000 / 9549.3 ≈ 15.7 kW.
        /// </summary>
        public const double Factor9550 = 9549.29658551372;
        /// <summary>
        /// The linear counterpart, 60 s/min times 1000 W/kW: force in N times velocity in m/min
        /// over 60000 gives kW, e.g. 1000 N at 120 m/min → 2 kW.
        /// </summary>
        public const double FactorForLinearDrivenPower = 60000.0;
        /// <summary>
        /// Low voltage is the default level; each constant suffixed ExtraLowVoltage holds the value
        /// for the other level.
        /// </summary>
        public const SupplySystemVoltageLevel DefaultSupplySystemVoltageLevel = SupplySystemVoltageLevel.LowVoltage;

        /// <summary>
        /// Held as a plain string rather than an enum, so comparisons against it depend on exact
        /// spelling.
        /// </summary>
        public const string DefaultCountryPreselection = "Europe";

        //
        //
        // Supply System Design
        // ================================================================================================

        // default line voltage - fixed initial value:
        public const int DefaultStandardVoltageOfSupplySystem = 400;
        public const byte DefaultStandardVoltageOfSupplySystemSigDigits = 3; // nearly useless for DUs with 0 or 5 at the end, as valid line voltages may be 395 or 300 V
        /// <summary>
        /// The 400 default line voltage lies inside the 10.0 to 900.0 range that follows.
        /// </summary>
        public const UnitId DefaultStandardVoltageOfSupplySystemUserUnitId = UnitId.ElectricPotential_Volt;
        public const double MinStandardVoltageOfSupplySystem = 10.0;
        public const double MaxStandardVoltageOfSupplySystem = 900.0;

        /// <summary>
        /// Declared int like the standard line-voltage default, and still inside the 10.0 to 900.0
        /// range.
        /// </summary>
        public const int DefaultStandardVoltageOfSupplySystemExtraLowVoltage = 24;

        // default permanent divergent power supply voltage on motor side - fixed initial value.
        public const double DefaultPermanentlyDivergentSupplyVoltage = 400.0;
        public const byte DefaultPermanentlyDivergentSupplyVoltageSigDigits = 3; // nearly useless for DUs with 0 or 5 at the end, as valid divergent power supply voltages may be 395 or 300 V
        /// <summary>
        /// Same unit, range and significance as the line voltage, so both voltages are bounded
        /// alike.
        /// </summary>
        public const UnitId DefaultPermanentlyDivergentSupplyVoltageUserUnitId = UnitId.ElectricPotential_Volt;
        public const double MinPermanentlyDivergentSupplyVoltage = 10.0;
        public const double MaxPermanentlyDivergentSupplyVoltage = 900.0;

        /// <summary>
        /// Declared double, unlike the int line-voltage counterpart, though both hold 24.
        /// </summary>
        public const double DefaultPermanentlyDivergentSupplyVoltageExtraLowVoltage = 24;

        // default extra current for line module - fixed initial value
        public const double DefaultExtraCurrent = 0.0; // in A
        public const byte DefaultExtraCurrentSigDigits = 3;
        public const UnitId DefaultExtraCurrentUserUnitId = UnitId.ElectricCurrent_Ampere;
        /// <summary>
        /// Extra current bounds for the 24 V case are 0.0 to 99.0; the 0.0 default sits at the
        /// lower bound.
        /// </summary>
        public const double MinExtraCurrentFor24V = 0.0;
        public const double MaxExtraCurrentFor24V = 99.0;

        public const int DcLinkVoltageValue4Vpm820 = 820;
        public const int DcLinkVoltageValue4Vpm410 = 410;

        // default required pulse frequency for frequency converter - fixed initial value
        public const int DefaultRequiredPulseFrequency = 0; // request value - fixed initial value
        /// <summary>
        /// Negative sentinel for an absent converter series id, distinct from the zero the
        /// pulse-frequency default uses.
        /// </summary>
        public const int DefaultFrequencyConverterSeriesIdNotAvailable = -1;

        public const int DefaultMainsPhases = 3; // Gleichrichterphasen
        /// <summary>
        /// Two separate constants both hold 0 mains phases for extra-low voltage, against 3 for the
        /// standard supply; mains frequency repeats this pattern, 0 against 50.
        /// </summary>
        public const int MainsPhasesExtraLowVoltage = 0;
        public const int DefaultMainsPhasesExtraLowVoltage = 0;

        public const int DefaultMainsFrequency = 50;
        public const int MainsFrequencyExtraLowVoltage = 0;
        public const int DefaultMainsFrequencyExtraLowVoltage = 0;

        /// <summary>
        /// Altitude defaults to 1000 on both levels, while ambient temperature differs: 40
        /// standard, 25 extra-low voltage.
        /// </summary>
        public const int DefaultInstallationAltitude = 1000; // in m ü NN
        public const int DefaultInstallationAltitudeExtraLowVoltage = 1000;

        public const int DefaultAmbientTemperature = 40; // in C°
        public const int DefaultAmbientTemperatureExtraLowVoltage = 25;

        /// <summary>
        /// All four combined flags default to true on both voltage levels.
        /// </summary>
        public const bool DefaultCombinedInstallationAltitude = true;
        public const bool DefaultCombinedInstallationAltitudeExtraLowVoltage = true;
        public const bool DefaultCombinedTemperature = true;
        public const bool DefaultCombinedTemperatureExtraLowVoltage = true;

        /// <summary>
        /// CE is the default only for the standard level; the extra-low-voltage default asks for no
        /// certificate.
        /// </summary>
        public const ProductCertificates DefaultProductCertificates = ProductCertificates.CE;
        public const ProductCertificates DefaultProductCertificatesExtraLowVoltage = ProductCertificates.None;

        //ConnectionCables
        public const double DefaultCableLength = 5.0;//in m
        /// <summary>
        /// Assumed motor cable length for extra-low voltage, 3.0 against the standard 5.0.
        /// </summary>
        public const double DefaultExtraLowVoltageAssumedMotorCableLength = 3.0;
        public const int DefaultPowerCableAmbientTemperature = 40; // in C°
        /// <summary>
        /// Cable lengths range from 1.0 to 999.0 with two decimal places, e.g. 12.35; both
        /// defaults, 5.0 and 3.0, lie inside.
        /// </summary>
        public const double MinCableLength = 1.0;//in m
        public const double MaxCableLength = 999.0;//in m
        public const int DecimalPlacesForCableLength = 2;
        public const int MaxDirectEncoderCountPerAxis = 2;

        // SmartLine
        public const int MinimumSwitchingOperations = 1;

        #endregion

        #region Simpe Selection

        #region Service Factor

        /// <summary>
        /// The default of 1.0 equals the separate 1.0 service-factor limit below it, so the default
        /// already meets that limit.
        /// </summary>
        public const double DefaultServiceFactor = 1.0;
        public const double ServiceFactorLimitForSimogearAtex1And21 = 1.0;
        public const double MinimumServiceFactor = 0.0; // unlimited

        #endregion

        #region Load Factor

        public const double DefaultLoadFactorForSimpleSelection = 1.0;
        public const double MinimumLoadFactorForSimpleSelection = 0.0; // unlimited
        /// <summary>
        /// Base load and overload factors share the upper bound 50.0 and the lower bound 0.0, with
        /// the 1.0 default between them.
        /// </summary>
        public const double MaximumBaseLoadFactorForSimpleSelection = 50.0;
        public const double MaximumOverloadFactorForSimpleSelection = 50.0;
        /// <summary>
        /// Three significant digits, the same count used for voltages, extra current and the
        /// inertia ratio limit.
        /// </summary>
        public const byte SimpleLoadFactorSignificance = 3;

        #endregion

        #region Simple Load Case

        public const bool DefaultCheckboxState = false;

        #endregion

        #region Gearbox

        /// <summary>
        /// Declared long, unlike the int DecimalPlacesForCableLength; passing it where an int is
        /// expected needs an explicit cast.
        /// </summary>
        public const long DecimalPlaces4GearBoxRatio = 2;

        #endregion

        #endregion

        /// <summary>
        /// CombiDefaultControlMode at the end of the class repeats Servo as a separate constant, so
        /// changing one leaves the other unchanged.
        /// </summary>
        public const ControlMode DefaultControlMode = ControlMode.Servo;

        /// <summary>
        /// MinCoolantTemperature bounds the coolant temperature from below at 20.0.
        /// </summary>
        public const CoolantTemperatureSelection DefaultCoolantTemperatureSelection = CoolantTemperatureSelection.CatalogValue;
        public const double MinCoolantTemperature = 20.0;

        // Portfolio Selection
        public const ExplosionProtectionGasPortfolio DefaultExplosionProtectionGas = ExplosionProtectionGasPortfolio.None;
        /// <summary>
        /// Portfolio defaults: no explosion protection, direct coupling, standard category, any
        /// output direction and planetary category; extra-low-voltage gearbox counterparts hold the
        /// same values.
        /// </summary>
        public const ExplosionProtectionDustPortfolio DefaultExplosionProtectionDust = ExplosionProtectionDustPortfolio.None;
        public const GearboxCoupling DefaultGearboxCoupling = GearboxCoupling.Direct;
        public const GearboxCoupling DefaultGearboxCouplingExtraLowVoltage = GearboxCoupling.Direct;
        public const GearboxCategory DefaultGearboxCategory = GearboxCategory.Standard;
        public const GearboxCategory DefaultGearboxCategoryExtraLowVoltage = GearboxCategory.Standard;
        public const GearboxOutputDirection DefaultGearboxOutputDirection = GearboxOutputDirection.Any;
        public const GearboxOutputDirection DefaultGearboxOutputDirectionExtraLowVoltage = GearboxOutputDirection.Any;
        public const GearboxPlanetaryCategory DefaultGearboxPlanetaryCategory = GearboxPlanetaryCategory.Any;
        public const GearboxPlanetaryCategory DefaultGearboxPlanetaryCategoryExtraLowVoltage = GearboxPlanetaryCategory.Any;
        public const bool DefaultGearboxChecked = false;
        public const bool DefaultPlanetarySelected = false;

        /// <summary>
        /// Motor solution and axis drive type differ by level: servo and single axis for standard,
        /// brushless motor and external axis for extra-low voltage.
        /// </summary>
        public const MotorSolution DefaultMotorSolution = MotorSolution.Servo;
        public const MotorSolution DefaultMotorSolutionExtraLowVoltage = MotorSolution.ExtraLowVoltageBrushless;
        public const TechnologyFieldbus DefaultTechnologyFieldbus = TechnologyFieldbus.Any;
        public const TechnologyFieldbus DefaultTechnologyFieldBusExtraLowVoltage = TechnologyFieldbus.Any;
        /// <summary>
        /// Cabinet mounting is the installation default on both levels; fieldbus and
        /// regenerative-brake filters default to Any.
        /// </summary>
        public const PortfolioInstallation DefaultPortfolioInstallation = PortfolioInstallation.CentralCabinetMounted;
        public const PortfolioInstallation DefaultPortfolioInstallationExtraLowVoltage = PortfolioInstallation.CentralCabinetMounted;
        public const PortfolioFcMounting DefaultPortfolioFcMounting = PortfolioFcMounting.Irrelevant;
        public const AxisDriveType DefaultPortfolioAxisDriveType = AxisDriveType.SingleAxis;
        public const AxisDriveType DefaultPortfolioAxisDriveTypeExtraLowVoltage = AxisDriveType.ExtraLowVoltageExternalAxis;
        public const LineModule DefaultPortfolioLineModule = LineModule.Irrelevant;
        public const TechnologyRegenerativeBrake DefaultTechnologyRegenerativeBrake = TechnologyRegenerativeBrake.Any;
        public const TechnologyRegenerativeBrake DefaultTechnologyRegenerativeBrakeExtraLowVoltage = TechnologyRegenerativeBrake.Any;
        /// <summary>
        /// No safety function or actual-value sensing by default, while the integrity level
        /// defaults to SIL2.
        /// </summary>
        public const SafetyFunctions DefaultSafetyFunction = SafetyFunctions.None;
        public const TechnologyMotionControl DefaultTechnologyMotionControl = TechnologyMotionControl.Any;
        public const TechnologyNumericalControlType DefaultTechnologyNumericalControl = TechnologyNumericalControlType.HighlyProductiveMachineTools;
        public const TechnologySpeedControlMode DefaultTechnologySpeedControlMode = TechnologySpeedControlMode.Any;
        public const AlmRegulationMode DefaultAlmRegulation = AlmRegulationMode.Active;
        public const SafetyActualValueSensing DefaultSafetyActualValueSensing = SafetyActualValueSensing.None;
        public const SILLevel DefaultSafetyIntegrityLevel = SILLevel.SIL2;

        // default inertia ratio limits
        public const double DefaultInertiaRatioLimit3Phase = 7; // 3 phase
        /// <summary>
        /// Both defaults, 3 and 7, fall inside the 0.01 to 10000.0 range below.
        /// </summary>
        public const double DefaultInertiaRatioLimit = 3; // 1 phase
        public const byte InertiaRatioLimitSignificance = 3; // determines precision for comparison with limit
        public const double MinimumInertiaRatioLimit = 0.01;
        public const double MaximumInertiaRatioLimit = 10000.0;

        // Show standard/type in material list
        public const string NormalText4UI = "Normal"; // Must be equal to Siemens.Sizer.Article_Web_App.Shared.Components.GearBoxControl.cs
        /// <summary>
        /// Further material-list labels beside Normal; these are display strings, so their spelling
        /// is what the UI shows.
        /// </summary>
        public const string CTypeText4UI = "C-Type";
        public const string DTypeText4UI = "D-Type";
        public const double OffsetPerCableExtension = 2.0; // offset, which is added to extension cables for mechanical purposes: more static friction.
        public const double MinimumDCLinkPowerFactor = 0.0;
        public const double MaximumDCLinkPowerFactor = 1.0;

        public const string NotSelectedId = "NotSelectedId";

        #region Power Fluctuations

        /// <summary>
        /// The 15 percent fluctuation preset exists, but fluctuations start disabled on both
        /// voltage levels.
        /// </summary>
        public const int DefaultFluctuationsPercent = 15;
        public const bool DefaultFluctuationsEnabled = false;
        public const bool DefaultFluctuationsEnabledExtraLowVoltage = false;

        #endregion

        #region DriveCliq

        /// <summary>
        /// DRIVE-CLiQ lengths rise from 0.11 for a short cable over the 1.0 default to 5.0 outside
        /// the cabinet, all below the 100.0 maximum.
        /// </summary>
        public const double DriveCliqShortCableLength = 0.11;
        public const double DriveCliqDefaultCableLength = 1.0;
        public const double DriveCliqOutsideCabinetCableLength = 5.0; // MLFB needs always a cable - even I only need a terminator

        public const double DriveCliqDefaultExtensionCableLength = 5.0;
        /// <summary>
        /// Equals the default extension and additional cable lengths, all 5.0.
        /// </summary>
        public const double DriveCliqConnectorLength = 5.00;
        public const double DriveCliqMaximumPermissibleLength = 100.0;

        /// <summary>
        /// Equals 1 / 0.75 ≈ 1.333; multiplying a length by it gives the length of which that one
        /// is 75 %, e.g. 30 → 40.
        /// </summary>
        public const double DriveCliqTrailableLengthModifier = 1.0 / 0.75;

        public const double DriveCliqDefaultAdditionalCableLength = 5.0;

        #endregion //DriveCliQ

        #region AuxiliaryCurrentConsumption

        /// <summary>
        /// Consumer keys; the intrinsic type is keyed 24V rather than by its name, and module keys
        /// are upper case.
        /// </summary>
        public const string AuxiliaryCurrentConsumptionTypeBrake = "Brake";
        public const string AuxiliaryCurrentConsumptionTypeEncoder = "Encoder";

        public const string AuxiliaryCurrentConsumptionTypeIntrinsic = "24V";

        public const string AuxiliaryCurrentConsumptionTypeCu = "CU";
        public const string AuxiliaryCurrentConsumptionTypeAop30 = "AOP30";
        public const string AuxiliaryCurrentConsumptionTypeCbc10 = "CBC10";
        public const string AuxiliaryCurrentConsumptionTypeCbc20 = "CBC20";
        public const string AuxiliaryCurrentConsumptionTypeTb30 = "TB30";
        public const string AuxiliaryCurrentConsumptionTypeTm31 = "TM31";
        public const string AuxiliaryCurrentConsumptionTypeTm54f = "TM54F";
        public const string AuxiliaryCurrentConsumptionTypeTm150 = "TM150";
        public const string AuxiliaryCurrentConsumptionTypeVsm10 = "VSM10";
        public const string AuxiliaryCurrentConsumptionTypeSmc10 = "SMC10";
        public const string AuxiliaryCurrentConsumptionTypeSmc20 = "SMC20";
        public const string AuxiliaryCurrentConsumptionTypeSmc30 = "SMC30";

        #endregion //AuxiliaryCurrentConsumption

        #region Advanced

        #region Linear Motor

        public const double MaxTraversingDistanceMinimum = 0.1;
        public const double MaxTraversingDistanceMaximum = 200.0;
        /// <summary>
        /// Both air-gap defaults, 0.0009 and 0.0008, lie inside the 0.0006 to 0.00106 range.
        /// </summary>
        public const double AirGapDefaultWaterCool = 0.0009;
        public const double AirGapDefaultNaturalCool = 0.0008;
        public const double AirGapMinimum = 0.0006;
        public const double AirGapMaximum = 0.00106;

        #endregion //Linear Motor

        #region GroupDrive

        /// <summary>
        /// Group drive is off by default with one motor; the motor-count range is 2 to 50.
        /// </summary>
        public const bool DefaultGroupDriveSelection = false;
        public const int DefaultNumberOfMotors = 1;
        public const int MinimumNumberOfMotors = 2;
        public const int MaximumNumberOfMotors = 50;

        /// <summary>
        /// Load distribution uses a scale topped by 100.0: drivetrain-specific values take the full
        /// 100.0, symmetric load half of it.
        /// </summary>
        public const double MaximumLoadDistribution = 100.0;

        public const double LoadDistributionOfDrivetrainSpecificValues = 100.0;

        public const double LoadDistributionOfSymmetricLoad = 50.0;

        /// <summary>
        /// Asymmetric payload ranges from 50.0 to 100.0, so its 50.0 default is the lowest allowed
        /// value.
        /// </summary>
        public const double DefaultLoadDistributionOfAsymmetricPayload = 50.0;

        public const double MinimumLoadDistributionOfAsymmetricPayload = 50.0;
        public const double MaximumLoadDistributionOfAsymmetricPayload = 100.0;

        public const int NumberOfMainDriveSystems = 1;
        public const int NumberOfSubDriveSystems = 1;

        public const double DefaultLoadDistributionOfMovingLoad = 50.0;
        public const double MaximumLoadDistributionOfMovingLoad = 100.0;

        /// <summary>
        /// Tension torque may be negative; the range is symmetric, ±99999.99, around the 0.0
        /// default.
        /// </summary>
        public const double DefaultTensionTorque = 0.0;
        public const double MinimumTensionTorque = -99999.99;
        public const double MaximumTensionTorque = 99999.99;

        /// <summary>
        /// The integer literal converts implicitly to 50.0, matching the non-DC-link defaults.
        /// </summary>
        public const double DefaultLoadDistributionOfAsymmetricPayloadForDcLink = 50;

        public const double DefaultLoadDistributionOfMovingLoadForDcLink = 50;

        #endregion //GroupDrive

        #endregion //Advanced

        #region AlienMotorSelection

        /// <summary>
        /// The only generic minimum in this group; pole count and pole pitch carry their own, 2.0
        /// and 0.001.
        /// </summary>
        public const double AlienMotorDataMinimum = 0.01;
        public const double AlienRatedLoadFactorMaximum = 50.0;
        /// <summary>
        /// Upper bounds group by quantity: 1000000.0 for torques and forces, 50000.0 for speeds and
        /// velocities, 10000.0 for power, currents and voltage constant.
        /// </summary>
        public const double AlienRatedPowerMaximum = 10000.0;
        public const double AlienRatedTorqueMaximum = 1000000.0;
        public const double AlienRatedForceMaximum = 1000000.0;
        public const double AlienMaxTorqueMaximum = 1000000.0;
        public const double AlienMaxForceMaximum = 1000000.0;
        public const double AlienStaticTorqueMaximum = 1000000.0;
        public const double AlienStaticForceMaximum = 1000000.0;
        public const double AlienRatedSpeedMaximum = 50000.0;
        public const double AlienVelocityAtRatedForceMaximum = 50000.0;
        public const double AlienMaxSpeedMaximum = 50000.0;
        public const double AlienMaxVelocityMaximum = 50000.0;
        public const double AlienVelocityAtMaxForceMaximum = 50000.0;
        public const double AlienRatedCurrentMaximum = 10000.0;
        public const double AlienMaxCurrentMaximum = 10000.0;
        public const double AlienStallCurrentMaximum = 10000.0;
        public const double AlienEfficiencyMaximum = 100.0;
        public const double AlienPoleCountMinimum = 2.0;
        public const double AlienPoleCountMaximum = 200.0;
        public const double AlienPolePitchMinimum = 0.001;
        public const double AlienPolePitchMaximum = 0.1;
        public const double AlienRatedFrequencyMaximum = 1000.0;
        public const double AlienStrandResistanceColdMaximum = 100000.0;
        public const double AlienVoltageConstantMaximum = 10000.0;
        public const double AlienMinPulseFrequencyMaximum = 16000.0;

        #endregion //AlienMotorSelection

        #region Define Simple Load

        /// <summary>
        /// Simple load input range 0.01 to 99999.99; the upper bound equals the tension torque
        /// maximum.
        /// </summary>
        public const double DefineSimpleLoadMinimum = 0.01;
        public const double DefineSimpleLoadMaximum = 99999.99;

        #endregion //Define Simple Load

        #region Combi

        public const ControlMode CombiDefaultControlMode = ControlMode.Servo;

        #endregion //Combi
    }
}
