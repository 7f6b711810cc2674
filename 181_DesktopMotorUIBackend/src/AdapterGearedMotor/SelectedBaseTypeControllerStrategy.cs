/*
 * Gathers the input for the service that returns details of the selected adapter geared motor base
 * type, and builds an alternative result from the motor's current selection. GetInputData collects
 * the read-only motor's selected data id, load data, geared dimensioning specs and portfolio
 * settings read through the adapter reader, supply-voltage settings, converter data and axis data.
 * The per-axis providers are looked up by axis id, and a fresh validation-check object is created
 * on each call. CreateAlternativeResult reuses the stored result and swaps in the order number and
 * product family now selected on the motor.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor;

public class SelectedBaseTypeControllerStrategy : AbstractSelectedBaseTypeControllerStrategy<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult>
{
    private readonly IConverterDataProviderFactory _converterDataProviderFactory;
    private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
    private readonly IAxisDataForMotorFactory _axisDataForMotorFactory;

    public SelectedBaseTypeControllerStrategy(IAxis axis, IChangeObserver changeObserver, IConverterDataProviderFactory converterDataProviderFactory, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IConfigurationResultsProviderFactory configResultsProviderFactory, IAxisDataForMotorFactory axisDataForMotorFactory) : base(axis, changeObserver, configResultsProviderFactory)
    {
        _converterDataProviderFactory = converterDataProviderFactory;
        _loadDataProviderFactory = loadDataProviderFactory;
        _axisDataForMotorFactory = axisDataForMotorFactory;
    }

    /// <summary>
    /// A null result counts as having no data id.
    /// </summary>
    public override bool IsDataIdAvailableOnResult => Result?.DataId != null;
    /// <summary>
    /// Comparing with true makes both a null result and a null flag count as not available.
    /// </summary>
    public override bool IsProductAvailableInDatabase => Result?.ProductAvailableInDatabase == true;

    public override GetAdapterGearedMotorDetailsInput GetInputData()
    {
        // motorElectricalData
        var motorProductDataId = ReadOnlyMotor?.GetSelectedBaseTypeDataId();

        // loadRelatedData
        var loadDataProviderForRotaryMotors = _loadDataProviderFactory.Create(Axis.Id);
        var loadRelatedData = new LoadRelatedData(loadDataProviderForRotaryMotors);

        // dimensioningSpecData
        var motorInputReader = new ServiceInputReaderFromAdapter(Axis, ReadOnlyMotor);
        var gearedDimensioningSpecifications = motorInputReader.ReadGearedDimensioningSpecifications();
        var portfolioSettings = motorInputReader.ReadMotorPortfolioSettings();

        // dataToDetermneMotorVoltages
        var standardSupplySystem = StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz;

        if (Axis != null)
        {
            standardSupplySystem = Axis.GetPortfolioSettings().GetStandardSupplySystem();
        }

        var converterDataProvider = _converterDataProviderFactory.GetConverterDataProvider(Axis.Id);
        // A new validation-check instance is created on every call rather than shared.
        var checkMotorConverterCombination = new Shared.Axis.DomainServices.AxisValidationChecks(null);

        var configurationResultsProvider = ConfigResultsProviderFactory.CreateForAdapterGearedMotor(Axis.Id);
        var permanentlyDivergentSupplyVoltage = Axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value;
        // The standard supply system and the permanently divergent supply voltage together drive
        // the motor voltage determination.
        var dataToDetermineMotorVoltages = new DataToDetermineMotorVoltages(standardSupplySystem, permanentlyDivergentSupplyVoltage);

        var loadDistributionMotorOrderNumbers = motorInputReader.LoadDistributionMotorOrderNumbers();
        var loadDistributionType = motorInputReader.GetLoadDistributionType();

        var axisDataForMotor = _axisDataForMotorFactory.GetAxisDataForMotor(Axis.Id);

        // The geared dimensioning specs are split into motor-specific and gearbox-specific parts
        // and bundled with the portfolio settings and voltage data.
        return new GetAdapterGearedMotorDetailsInput(motorProductDataId, loadRelatedData, new PortfolioAndDimSpecSettings(portfolioSettings, gearedDimensioningSpecifications.MotorDimSpecs, gearedDimensioningSpecifications.GearedSpecificDimSpecs, dataToDetermineMotorVoltages), new AuxiliaryInterfaces(converterDataProvider, checkMotorConverterCombination, axisDataForMotor, null), configurationResultsProvider, true, loadDistributionMotorOrderNumbers, loadDistributionType);
    }

    protected override GetAdapterGearedMotorDetailsResult CreateAlternativeResult()
    {
        // Only the order number and product family come from the read-only motor; every other
        // field is copied from the stored result, so both _result and ReadOnlyMotor must be
        // non-null here.
        return new GetAdapterGearedMotorDetailsResult(ReadOnlyMotor.GetSelectedBaseTypeOrderNumber(), _result.GearBoxOrderNumber, ReadOnlyMotor.GetSelectedBaseTypeProductFamily(), _result.MotorVoltageData, _result.GearedMotorCatalogData, _result.GearedMotorData, _result.DataId, _result.MotorConsequences, _result.GearboxConsequences, _result.IsSpeedLimitedDueToVectorControl, _result.IsOperationalDataAvailable, _result.ProductAvailableInDatabase, _result.HasSuccessorProduct, _result.GearboxDataForPrinting, _result.UseThermalModel, _result.ConfigurationChanges, _result.LoadDistributionMotorSidesMatch, _result.LoadDistributionType);
    }
}
