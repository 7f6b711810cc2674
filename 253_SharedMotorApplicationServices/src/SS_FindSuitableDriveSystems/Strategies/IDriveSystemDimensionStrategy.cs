namespace Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems.Strategies
{
    using Shared.Common.ApplicationServices.Commons.Progress;
    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Common.DomainModel.Commons.ProductFilter;
    using Shared.Motor.DomainModel;
    using Shared.Motor.DomainModel.Curves;
    using Shared.Motor.DomainModel.GearedMotor;
    using Shared.Motor.DomainModel.MechanicalBrake;
    using Shared.Motor.DomainModel.ProductData;
    using Shared.Motor.DomainModel.VoltageData;
    using Shared.Motor.DomainServices.EnvironmentalAdjustments;
    using Shared.Motor.DomainServices.GearBoxCalculations;
    using Shared.Motor.DomainServices.Hydra;
    using Shared.Motor.DomainServices.Interfaces;
    using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
    using Shared.Motor.DomainServices.MotorCalculations;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Interface for drive system dimensioning strategies.
    /// Each implementation handles a specific motor type/configuration.
    /// </summary>
    public interface IDriveSystemDimensionStrategy
    {
        /// <summary>
        /// Determines suitable drive systems for a specific motor type and configuration.
        /// </summary>
        IReadOnlyList<GearedMotorOrDriveSystemData> DetermineDriveSystems(
            MotorPortfolioSelectionSettings motorPortfolioSettings,
            GearedDimensioningSpecifications dimensioningSpecifications,
            ProductFilterSettings motorProductFilters,
            AllLoadsAtStage loadsOnGearboxOutput,
            IReadOnlyList<MotorProductDataWithThermalParameter> motorProductsWithThermalParam,
            DriveSystemVoltageData driveSystemVoltageData,
            IReadOnlyList<GearBoxProductData> gearBoxes,
            IReadOnlyList<MechanicalBrakeProductData> brakeProducts,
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
