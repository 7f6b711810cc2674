/*
 * Bundles the product data, curve data, checkers, specs, load and voltage data and converter data
 * that a linear motor calculation needs into one parameter object. Every value is set once in the
 * constructor, and get-only properties expose it, so none can be reassigned later. A consumer
 * therefore receives the whole input as one argument rather than sixteen.
 */
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;

namespace Shared.Motor.DomainServices.MotorCalculationLinear
{
    public class CalculateLinearMotorInput
    {
        public LinearMotorPrimaryAndSecondaryProductData MotorPrimaryAndSecondaryData { get; }
        public IMotorCurveDataContent MotorCurveDataContent { get; }
        /// <summary>
        /// This is a separate instance of the same interface as MotorCurveDataContent, and the
        /// constructor neither relates nor compares the two.
        /// </summary>
        public IMotorCurveDataContent MotorCurveDataContentWithStf { get; }
        public IFilterApplication FilterApplication { get; }
        public IPortfolioSelectionCheckerLinear PortfolioSelectionChecker { get; }
        public MotorPortfolioSelectionSettings MotorPortfolioSettings { get; }
        public ILinearMotorDimSpecChecks MotorDimSpecChecks { get; }
        public LinearMotorDimSpecs MotorDimSpecs { get; }
        public LinearMotorConfigConsequences MotorConfigConsequences { get; }
        public ILoadDataProviderForLinearMotors LoadDataProvider { get; }
        public IMotorOrDriveSystemVoltageData MotorOrDriveSystemVoltageData { get; }
        /// <summary>
        /// This is the only constructor argument with a default, so it stays null whenever the
        /// caller omits it.
        /// </summary>
        public LinearMotorDataAdjusted? AdjustedMotorData { get; }

        /// <summary>
        /// The two read-only lists hold the caller's list references, not copies, because the
        /// constructor assigns them directly.
        /// </summary>
        public IReadOnlyList<MotorFreqConvCombinationData> CombinationsAllowed { get; }
        public IReadOnlyList<MotorConverterConfCombination> ConfigCombinationConstraints { get; }
        public IConverterDataProvider ConverterDataProvider { get; }
        public ICheckMotorConverterCombination CheckMotorConverterCombination { get; }

        /// <summary>
        /// Each argument is stored as given, with no null checks or validation. The lists are kept
        /// by reference, so whatever the caller passes is what consumers see.
        /// </summary>
        public CalculateLinearMotorInput(LinearMotorPrimaryAndSecondaryProductData motorPrimaryAndSecondaryData, IMotorCurveDataContent motorCurveDataContent,
            IMotorCurveDataContent motorCurveDataContentWithStf, IFilterApplication suitabilityFilterApplication, IPortfolioSelectionCheckerLinear portfolioChecker,
            MotorPortfolioSelectionSettings motorPortfolioSettings, ILinearMotorDimSpecChecks motorDimSpecChecks, LinearMotorDimSpecs motorDimSpecs,
            LinearMotorConfigConsequences motorConfigConsequences, ILoadDataProviderForLinearMotors loadDataProvider,
            IMotorOrDriveSystemVoltageData motorOrDriveSystemVoltageData, IReadOnlyList<MotorFreqConvCombinationData> combinationsAllowed,
            IReadOnlyList<MotorConverterConfCombination> configCombinationConstraints, IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination, LinearMotorDataAdjusted? adjustedMotorData = null)
        {
            MotorPrimaryAndSecondaryData = motorPrimaryAndSecondaryData;
            MotorCurveDataContent = motorCurveDataContent;
            MotorCurveDataContentWithStf = motorCurveDataContentWithStf;
            // The parameter is named suitabilityFilterApplication while the property is
            // FilterApplication, and both refer to the same object.
            FilterApplication = suitabilityFilterApplication;
            PortfolioSelectionChecker = portfolioChecker;
            MotorPortfolioSettings = motorPortfolioSettings;
            MotorDimSpecChecks = motorDimSpecChecks;
            MotorDimSpecs = motorDimSpecs;
            MotorConfigConsequences = motorConfigConsequences;
            LoadDataProvider = loadDataProvider;
            MotorOrDriveSystemVoltageData = motorOrDriveSystemVoltageData;
            CombinationsAllowed = combinationsAllowed;
            ConverterDataProvider = converterDataProvider;
            CheckMotorConverterCombination = checkMotorConverterCombination;
            AdjustedMotorData = adjustedMotorData;
            // This is assigned last, out of parameter order, which has no effect because each
            // assignment is independent.
            ConfigCombinationConstraints = configCombinationConstraints;
        }
    }
}
