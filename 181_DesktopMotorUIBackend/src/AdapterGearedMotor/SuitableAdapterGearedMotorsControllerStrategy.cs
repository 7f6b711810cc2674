/*
 * Builds the input for the search for suitable adapter geared motors on an axis. The constructor
 * adds notification 30006 to the inherited motor notification set. GetInputData combines four
 * parts built by helpers: load data, portfolio and dimensioning settings with voltage data,
 * auxiliary interfaces, and filter and sorting settings. The last of these include whether only
 * motors with an optimal gear ratio are wanted. Every per-axis provider is looked up by the axis
 * id.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Adapter;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor;

public class SuitableAdapterGearedMotorsControllerStrategy : AbstractSuitableMotorControllerStrategy<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult>
{
    /// <summary>
    /// This notification id is added to the inherited motor notification set, alongside whatever
    /// ids the base already watches.
    /// </summary>
    private const int OptimalGearRatioNoSettingChangedNotification = 30006;

    private readonly IConverterDataProviderFactory _converterDataProviderFactory;
    private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
    private readonly IAxisDataForMotorFactory _axisDataFactory;

    public SuitableAdapterGearedMotorsControllerStrategy(
        IAxis axis,
        IChangeObserver changeObserver,
        IConverterDataProviderFactory converterDataProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IAxisDataForMotorFactory axisDataFactory)
        : base(axis, changeObserver)
    {
        _converterDataProviderFactory = converterDataProviderFactory;
        _loadDataProviderFactory = loadDataProviderFactory;
        _axisDataFactory = axisDataFactory;

        // The set is extended in the constructor, so it already holds this id before any later use
        // of MotorNotifications.
        MotorNotifications.Add(OptimalGearRatioNoSettingChangedNotification);
    }

    public override FindSuitableAdapterGearedMotorsInput GetInputData()
    {
        var loadRelatedData = GetLoadRelatedData();
        var portfolioAndDimSpecSettings = GetPortfolioAndDimSpecSettings();
        var auxiliaryInterfaces = GetAuxiliaryInterfaces();
        var filterAndSortingSettings = GetFilterAndSortingSettings();

        var serviceInput = new FindSuitableAdapterGearedMotorsInput(loadRelatedData, portfolioAndDimSpecSettings, auxiliaryInterfaces, filterAndSortingSettings);
        return serviceInput;
    }

    private AuxiliaryInterfaces GetAuxiliaryInterfaces()
    {
        var converterPortfolio = _converterDataProviderFactory.GetConverterDataProvider(Axis.Id);
        var checkMotorConverterCombination = new Shared.Axis.DomainServices.AxisValidationChecks(null);
        var axisData = _axisDataFactory.GetAxisDataForMotor(Axis.Id);
        return new AuxiliaryInterfaces(converterPortfolio, checkMotorConverterCombination, axisData, null);
    }

    private FilterAndSortingSettings GetFilterAndSortingSettings()
    {
        var productFilterSettings = GetProductFilterSettings();
        var sortingCriteria = GetSortingCriteria();
        // With no motor the search keeps to optimal gear ratios only, because the flag defaults to
        // true.
        var onlyWithOptimalGearRatio = Motor?.GetOptimalGearRatioOnly() ?? true;

        var filterAndSortingSettings = new FilterAndSortingSettings(productFilterSettings, sortingCriteria, onlyWithOptimalGearRatio);
        return filterAndSortingSettings;
    }

    private PortfolioAndDimSpecSettings GetPortfolioAndDimSpecSettings()
    {
        var dataToDetermneMotorVoltages = GetDataToDetermineMotorVoltages();

        // This reader uses the writable Motor, while the selected-base-type strategy passes
        // ReadOnlyMotor.
        var motorInputReader = new ServiceInputReaderFromAdapter(Axis, Motor);
        var portfolioSettings = motorInputReader.ReadMotorPortfolioSettings();
        var gearedDimensioningSpecifications = motorInputReader.ReadGearedDimensioningSpecifications();

        var portfolioAndDimSpecSettings = new PortfolioAndDimSpecSettings(portfolioSettings, gearedDimensioningSpecifications.MotorDimSpecs, gearedDimensioningSpecifications.GearedSpecificDimSpecs, dataToDetermneMotorVoltages);
        return portfolioAndDimSpecSettings;
    }

    private DataToDetermineMotorVoltages GetDataToDetermineMotorVoltages()
    {
        // Unlike the selected-base-type strategy there is no 400 V fallback here: both values come
        // straight from the axis portfolio settings.
        var standardSupplySystem = Axis.GetPortfolioSettings().GetStandardSupplySystem();
        var permanentlyDivergentSupplyVoltage = Axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value;
        var dataToDetermineMotorVoltages = new DataToDetermineMotorVoltages(standardSupplySystem, permanentlyDivergentSupplyVoltage);
        return dataToDetermineMotorVoltages;
    }

    private LoadRelatedData GetLoadRelatedData()
    {
        // A new load data provider is created from the axis id on each call, so every search reads
        // the current load data.
        var loadDataProviderForRotaryMotors = _loadDataProviderFactory.Create(Axis.Id);
        var loadRelatedData = new LoadRelatedData(loadDataProviderForRotaryMotors);
        return loadRelatedData;
    }
}
