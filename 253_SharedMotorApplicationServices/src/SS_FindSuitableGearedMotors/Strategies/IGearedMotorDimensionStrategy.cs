namespace Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors.Strategies
{
    using Shared.Axis.DomainModel;
    using Shared.Common.ApplicationServices.Commons.Progress;
    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Common.DomainModel.Commons.ProductFilter;
    using Shared.Motor.DomainModel;
    using Shared.Motor.DomainModel.Curves;
    using Shared.Motor.DomainModel.GearedMotor;
    using Shared.Motor.DomainModel.MechanicalBrake;
    using Shared.Motor.DomainModel.ProductData;
    using Shared.Motor.DomainServices.EnvironmentalAdjustments;
    using Shared.Motor.DomainServices.GearBoxCalculations;
    using Shared.Motor.DomainServices.Hydra;
    using Shared.Motor.DomainServices.Interfaces;
    using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
    using Shared.Motor.DomainServices.MotorCalculations;
    using Shared.Motor.DomainServices.MotorVoltage;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Interface for geared motor dimensioning strategies.
    /// Each implementation handles a specific motor type/configuration.
    /// </summary>
    public interface IGearedMotorDimensionStrategy
    {
        /// <summary>
        /// Determines suitable geared motors for a specific motor type and configuration.
        /// </summary>
        IReadOnlyList<GearedMotorOrDriveSystemData> DetermineGearedMotors(
            MotorPortfolioSelectionSettings motorPortfolioSettings,
            GearedDimensioningSpecifications dimensioningSpecifications,
            ProductFilterSettings motorProductFilters,
            AllLoadsAtStage loadsOnGearboxOutput,
            IReadOnlyList<MotorProductDataWithThermalParameter> motorProductsWithThermalParam,
            MotorVoltageData4SearchServices motorVoltageHelper,
            IReadOnlyList<GearBoxProductData> gearBoxes,
            IReadOnlyList<MechanicalBrakeProductData> brakeProducts,
            IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> combinationDataDictionary,
            IHydraCalculator hydraCalculator,
            bool isMechanicalSystemAvailable,
            bool withEmergencyCheck,
            StandardSupplySystem stdSupplySystem,
            ProgressReporter progressReporter,
            CancellationToken cancelToken,
            IMotorCurveDataProvider motorCurveDataProvider,
            IDeraterFactoryProvider deraterFactoryProvider,
            IMotorDimSpecChecks4FindSuitable motorDimSpecChecks4FindSuitable,
            IGearboxDimSpecChecks4FindSuitable gearboxDimSpecChecks4FindSuitable,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors,
            int requiredListSize);
    }
}
