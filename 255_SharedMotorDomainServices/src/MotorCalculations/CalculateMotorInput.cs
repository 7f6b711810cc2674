/*
 * Collects everything a motor calculation reads into one object: own and alternative motor data
 * and curves, adjusted data, filter and portfolio checkers, dimensioning specifications,
 * configuration consequences, fixed loads, voltage data, motor/converter combinations, and axis,
 * brake and gearbox data. Every property is get-only and is set once by the constructor, so an
 * instance can be passed between calculation steps without its properties being reassigned.
 * Services, checkers and lists are kept as the references passed in. Nothing is validated,
 * computed or copied here.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.MotorCalculations
{
    // Class represents all calculation relevant input data.
    // They are ideally to be independent of other data types and also be independent from e.g. OptimizeDriveData

    public class CalculateMotorInput
    {
        public MotorProductData MotorProductData { get; }                            // own motor data
        public IMotorCurveDataContent MotorCurveDataContent { get; }                 // own motor curve data
        public MotorProductData AlternativeMotorProductData { get; }                 // alternative motor product data (fan brake motors)
        public IMotorCurveDataContent AlternativeMotorCurveDataContent { get; }      // alternative motor curve data (fan brake motors)

        public IMotorCurveDataContent MotorCurveDataContentWithStf { get; }          // own motor data scaled by the stf of the motor

        public MotorDataAdjusted AdjustedMotorData { get; }                          // Adjusted Motor Data

        /// <summary>
        /// Set from the constructor parameter suitabilityFilterApplication, and
        /// PortfolioSelectionChecker from portfolioChecker. Property and parameter names differ
        /// here, so search by the property name when tracing usage.
        /// </summary>
        public IFilterApplication FilterApplication { get; }
        public IPortfolioSelectionChecker PortfolioSelectionChecker { get; }

        public MotorPortfolioSelectionSettings MotorPortfolioSettings { get; }
        public IMotorDimSpecChecks MotorDimSpecChecks { get; }
        public MotorDimensioningSpecifications MotorDimSpecs { get; }
        public MotorConfigurationConsequences MotorConfigConsequences { get; }
        /// <summary>
        /// Only stored here; whether limits from configuration and brake are applied is decided by
        /// whatever code reads this flag.
        /// </summary>
        public bool UseLimitsFromConfigAndBrake { get; }
        // Loads independent of optimization parameters:
        public AllLoadsAtStage LoadsOnMotorOutput { get; }        // represents all loads with fixed values
        public IMotorOrDriveSystemVoltageData MotorOrDriveSystemVoltageData { get; }

        /// <summary>
        /// Both combination lists are exposed through IReadOnlyList, so consumers cannot add or
        /// remove entries through these properties. The caller's underlying list instances are
        /// still shared, not copied.
        /// </summary>
        public IReadOnlyList<MotorFreqConvCombinationData> CombinationsAllowed { get; }
        public IReadOnlyList<MotorConverterConfCombination> ConfigCombinationConstraints { get; }
        public IConverterDataProvider ConverterDataProvider { get; }
        public ICheckMotorConverterCombination CheckMotorConverterCombination { get; }
        public IAxisDataForMotors AxisDataForMotors { get; }
        public MechanicalBrakeProductData BrakeProductData { get; }

        public GearBoxProductData GearboxProductData { get; }
   
        /// <summary>
        /// The parameters arrive in a different order from the property declarations: gearbox data
        /// comes sixth and adjusted data last. Match arguments by name when extending this
        /// signature. No argument is null-checked. adjustedMotorData is optional and defaults to
        /// null, which leaves AdjustedMotorData null for callers that omit it.
        /// </summary>
        public CalculateMotorInput(MotorProductData motorProductData,
            IMotorCurveDataContent motorCurveDataContent,
            MotorProductData alternativeMotorProductData,
            IMotorCurveDataContent alternativeMotorCurveDataContent,
            IMotorCurveDataContent motorCurveDataContentWithStf,
            GearBoxProductData gearboxProductData,
            IFilterApplication suitabilityFilterApplication,
            IPortfolioSelectionChecker portfolioChecker,
            MotorPortfolioSelectionSettings motorPortfolioSettings,
            IMotorDimSpecChecks motorDimSpecChecks,
            MotorDimensioningSpecifications motorDimSpecs,
            MotorConfigurationConsequences motorConfigConsequences,
            bool useLimitsFromConfigAndBrake,
            AllLoadsAtStage loadsOnMotorOutput,
            IMotorOrDriveSystemVoltageData motorOrDriveSystemVoltageData,
            IReadOnlyList<MotorFreqConvCombinationData> combinationsAllowed,
            IReadOnlyList<MotorConverterConfCombination> configCombinationConstraints,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors,
            MechanicalBrakeProductData brakeProductData,
            MotorDataAdjusted adjustedMotorData = null)
        {
            MotorProductData = motorProductData;
            MotorCurveDataContent = motorCurveDataContent;
            AlternativeMotorProductData = alternativeMotorProductData;
            AlternativeMotorCurveDataContent = alternativeMotorCurveDataContent;
            MotorCurveDataContentWithStf = motorCurveDataContentWithStf;
            GearboxProductData = gearboxProductData;
            FilterApplication = suitabilityFilterApplication;
            PortfolioSelectionChecker = portfolioChecker;
            MotorPortfolioSettings = motorPortfolioSettings;
            MotorDimSpecChecks = motorDimSpecChecks;
            MotorDimSpecs = motorDimSpecs;
            MotorConfigConsequences = motorConfigConsequences;
            UseLimitsFromConfigAndBrake = useLimitsFromConfigAndBrake;
            LoadsOnMotorOutput = loadsOnMotorOutput;
            MotorOrDriveSystemVoltageData = motorOrDriveSystemVoltageData;
            CombinationsAllowed = combinationsAllowed;
            ConverterDataProvider = converterDataProvider;
            CheckMotorConverterCombination = checkMotorConverterCombination;
            AxisDataForMotors = axisDataForMotors;
            BrakeProductData = brakeProductData;
            AdjustedMotorData = adjustedMotorData;
            // Assigned after the other properties but independent of them; no setter has logic, so
            // the order of these assignments has no effect.
            ConfigCombinationConstraints = configCombinationConstraints;
        }
    }
}
