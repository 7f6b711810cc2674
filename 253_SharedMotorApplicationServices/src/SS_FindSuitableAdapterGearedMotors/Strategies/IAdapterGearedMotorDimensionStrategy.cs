/*
 * Defines the strategy contract for finding adapter geared motor combinations. Its single method
 * receives the selection settings, product filters, loads at the gearbox output, candidate motors,
 * gearboxes, adapters, brakes and motor/converter combination data. It also receives the
 * calculation and check services it needs, and it returns a read-only list of
 * AdapterGearedMotorData.
 */
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors.Strategies;

public interface IAdapterGearedMotorDimensionStrategy
{
    /// <summary>
    /// All data and services arrive as arguments. The adapters map is keyed by string and the
    /// combination data by int. Progress and cancellation come in through progressReporter and
    /// cancelToken, requiredListSize is passed alongside the candidate lists, and callers get the
    /// result back as a read-only list.
    /// </summary>
    IReadOnlyList<AdapterGearedMotorData> DetermineGearedMotors(MotorPortfolioSelectionSettings motorPortfolioSettings
        , GearedDimensioningSpecifications dimensioningSpecifications
        , ProductFilterSettings motorProductFilters, AllLoadsAtStage loadsOnGearboxOutput,
        IReadOnlyList<MotorProductDataWithThermalParameter> motorProductsWithThermalParam,
        MotorVoltageData4SearchServices motorVoltageHelper,
        IReadOnlyList<GearBoxProductData> gearBoxes,
        Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters, IReadOnlyList<MechanicalBrakeProductData> brakeProducts,
        IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> combinationDataDictionary,
        IHydraCalculator hydraCalculator, bool isMechanicalSystemAvailable,
        bool withEmergencyCheck, StandardSupplySystem stdSupplySystem,
        ProgressReporter progressReporter,
        CancellationToken cancelToken,
        IMotorCurveDataProvider motorCurveDataProvider,
        IDeraterFactoryProvider deraterFactoryProvider,
        IMotorDimSpecChecks motorDimSpecChecks,
        IGearboxDimSpecChecks gearboxDimSpecChecks,
        IConverterDataProvider converterDataProvider,
        ICheckMotorConverterCombination checkMotorConverterCombination,
        IAxisDataForMotors axisDataForMotors, int requiredListSize);
}
