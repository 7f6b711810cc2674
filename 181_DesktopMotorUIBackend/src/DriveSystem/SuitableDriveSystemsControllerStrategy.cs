/*
 * Gathers the input for a search for suitable drive systems on one axis and keeps the search tied
 * to axis changes. GetInputData composes four parts: load data from the load provider factory,
 * portfolio and dimensioning settings read through a ServiceInputReaderFromAdapter, auxiliary
 * interfaces (converter data, a motor–converter combination check and axis data), and filter and
 * sorting settings. The strategy registers a fixed set of axis notification ids plus one extra
 * motor notification id. It re-registers for motor events when notification 20002 arrives.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.DomainServices;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.DriveSystem;

public class SuitableDriveSystemsControllerStrategy
    : AbstractSuitableMotorControllerStrategy<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>
{
    public IConverterDataProviderForDriveSystemFactory ConverterDataProviderForDriveSystemFactory { get; }
    public ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }
    private IAxisDataForMotorFactory AxisDataFactory { get; }

    /// <summary>
    /// These axis notification ids are passed to the change observer in RegisterForAxisEvents. Only
    /// 20002 and 60000 get their own handling in HandleAxisChanges.
    /// </summary>
    private readonly HashSet<int> _axisNotifications =
    [
        20002,
        20014,
        60000,
        60600,
        60601,
        60602,
        60603,
        60604,
        60605,
        60606,
        60607,
        20114,
        20113
    ];

    public SuitableDriveSystemsControllerStrategy(IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IAxisDataForMotorFactory axisDataFactory, IAxis axis, IChangeObserver changeObserver)
        : base(axis, changeObserver)
    {
        ConverterDataProviderForDriveSystemFactory = converterDataProviderForDriveSystemFactory;
        LoadDataProviderFactory = loadDataProviderFactory;
        AxisDataFactory = axisDataFactory;
        // Adds one id to the motor notification set kept by the base strategy.
        MotorNotifications.Add(30006);
    }

    public override FindSuitableDriveSystemsInput GetInputData()
    {
        var loadRelatedData = GetLoadRelatedData();
        var portfolioAndDimSpecSettings = GetPortfolioAndDimSpecSettings();
        var auxiliaryInterfaces = GetAuxiliaryInterfaces();
        var filterAndSortingSettings = GetFilterAndSortingSettings();
        return new FindSuitableDriveSystemsInput(loadRelatedData, portfolioAndDimSpecSettings, auxiliaryInterfaces, filterAndSortingSettings);
    }

    private AuxiliaryInterfaces GetAuxiliaryInterfaces()
    {
        var converterDataProvider = ConverterDataProviderForDriveSystemFactory
            .CreateConverterDataProvider(Axis.Id);
        // A new AxisValidationChecks, constructed with null, is created on every call. The fourth
        // AuxiliaryInterfaces value is also left null.
        ICheckMotorConverterCombination checkMotorConverterCombinations = new AxisValidationChecks(null);
        var dataForCalculation = AxisDataFactory.GetAxisDataForMotor(Axis.Id);
        return new AuxiliaryInterfaces(converterDataProvider, checkMotorConverterCombinations, dataForCalculation, null);
    }

    private FilterAndSortingSettings GetFilterAndSortingSettings()
    {
        var productFilterSettings = GetProductFilterSettings();
        var sortingCriteria = GetSortingCriteria();
        // Without a motor, the filter falls back to optimal gear ratios only (true).
        var optimalGearRatioOnly = Motor?.GetOptimalGearRatioOnly() ?? true;
        return new FilterAndSortingSettings(productFilterSettings, sortingCriteria, optimalGearRatioOnly);
    }

    private PortfolioAndDimSpecSettings GetPortfolioAndDimSpecSettings()
    {
        var dataToDetermineMotorVoltages = GetDataToDetermineMotorVoltages();
        // Portfolio settings and dimensioning specs are read from the axis and motor adapters. The
        // dimensioning result is then split into its motor part and its geared part.
        var serviceInputReaderFromAdapter = new Desktop.Motor.Infrastructure.Factories.ServiceInputFactories.ServiceInputReaderFromAdapter(Axis, Motor);
        var motorPortfolioSettings = serviceInputReaderFromAdapter.ReadMotorPortfolioSettings();
        var dimSpec = serviceInputReaderFromAdapter.ReadGearedDimensioningSpecifications();
        return new PortfolioAndDimSpecSettings(motorPortfolioSettings, dimSpec.MotorDimSpecs, dimSpec.GearedSpecificDimSpecs, dataToDetermineMotorVoltages);
    }

    private DataToDetermineMotorVoltages GetDataToDetermineMotorVoltages()
    {
        var standardSupplySystem = Axis.GetPortfolioSettings().GetStandardSupplySystem();
        var permanentlyDivergentSupplyVoltage = Axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage();
        // The divergent supply voltage is unwrapped with Value, so it must be set in the portfolio
        // settings or this throws InvalidOperationException.
        return new DataToDetermineMotorVoltages(standardSupplySystem, permanentlyDivergentSupplyVoltage!.Value);
    }

    private LoadRelatedData GetLoadRelatedData()
    {
        return new LoadRelatedData(LoadDataProviderFactory.Create(Axis.Id));
    }

    public override void RegisterForAxisEvents()
    {
        ChangeObserver.Register(this, Axis.Id, _axisNotifications);
    }

    public override void UnRegisterForAxisEvents()
    {
        ChangeObserver.UnRegister(this, Axis.Id);
    }

    protected override void HandleAxisChanges(OccurredNotifications occurredNotifications)
    {
        // A null notification set is ignored.
        if (occurredNotifications == null)
        {
            return;
        }

        // The two checks run independently, so one notification set carrying both 20002 and 60000
        // triggers both reactions.
        if (occurredNotifications.GetNotificationIds().Contains(20002))
        {
            OnDriveSystemCreatedOrRemoved();
        }

        if (occurredNotifications.GetNotificationIds().Contains(60000))
        {
            OnLoadCreatedOrRemoved();
        }
    }

    public void OnDriveSystemCreatedOrRemoved()
    {
        // Fetches the axis motor again, so event registration follows whichever motor the axis
        // holds now.
        RegisterForMotorEvents(Axis.GetMotor());
    }
}
