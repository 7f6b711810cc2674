/*
 * Assembles the input for the suitable-geared-motor search from the axis and its motor. Load data
 * comes from a provider created for the axis id. Portfolio settings and dimensioning
 * specifications are read through an adapter reader, supply voltages come from the axis portfolio
 * settings, and the filter and sorting settings include the optimal-ratio flag. Each GetInputData
 * call builds every part again from the current axis state.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;

namespace Desktop.Motor.UI.Backend.GearedMotor;

public class SuitableGearedMotorsControllerStrategy 
  : AbstractSuitableMotorControllerStrategy<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>
{
  /// <summary>
  /// Used to create a fresh load data provider for the axis on each input build.
  /// </summary>
  private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
  public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

  public SuitableGearedMotorsControllerStrategy(
    IAxis axis,
    IChangeObserver changeObserver,
    ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
    IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
  : base(axis, changeObserver)
  {
    AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
    _loadDataProviderFactory = loadDataProviderFactory;
    // Adds this notification to the MotorNotifications collection inherited from the base,
    // alongside whatever the base registers.
    MotorNotifications.Add((int)Desktop.Common.Infrastructure.Commons.Observer.MotorNotifications.MotorProductSelectionValidityChanged);
  }

  public override FindSuitableGearedMotorsInput GetInputData()
  {
    // The four parts are gathered independently and combined into one input object.
    LoadRelatedData loadRelatedData = GetLoadRelatedData();
    PortfolioAndDimSpecSettings portfolioAndDimSpecSettings = GetPortfolioAndDimSpecSettings();
    AuxiliaryInterfaces auxiliaryInterfaces = AuxiliaryInterfacesFactory.Create(Axis);
    FilterAndSortingSettings filterAndSortingSettings = GetFilterAndSortingSettings();

    var findSuitableGearedMotorsInput =
      new FindSuitableGearedMotorsInput(loadRelatedData,
                                        portfolioAndDimSpecSettings,
                                        auxiliaryInterfaces,
                                        filterAndSortingSettings);

    return findSuitableGearedMotorsInput;
  }

  private FilterAndSortingSettings GetFilterAndSortingSettings()
  {
    ProductFilterSettings productFilterSettings = GetProductFilterSettings();
    SortingCriteria sortingCriteria = GetSortingCriteria();
    // Defaults to true without a motor, matching the default the drive-system controller reports.
    bool showOptimalRatioOnly = Motor?.GetOptimalGearRatioOnly() ?? true;

    var filterAndSortingSettings =
      new FilterAndSortingSettings(productFilterSettings,
                                   sortingCriteria,
                                   showOptimalRatioOnly);

    return filterAndSortingSettings;
  }

  private PortfolioAndDimSpecSettings GetPortfolioAndDimSpecSettings()
  {
    DataToDetermineMotorVoltages dataToDetermineMotorVoltages = GetDataToDetermineMotorVoltages();

    // The motor is null-forgiven here, so building the input requires the axis to have a motor.
    var serviceInputReader = 
      new ServiceInputReaderFromAdapter(Axis, Motor!);

    MotorPortfolioSelectionSettings motorPortfolioSettings = serviceInputReader.ReadMotorPortfolioSettings();
    GearedDimensioningSpecifications dimensioningSpecifications = serviceInputReader.ReadGearedDimensioningSpecifications();

    // Motor dimensioning specifications are expected to be present; the geared-specific part is
    // passed as read.
    var portfolioAndDimSpecSettings = new PortfolioAndDimSpecSettings(
      motorPortfolioSettings,
      dimensioningSpecifications.MotorDimSpecs!,
      dimensioningSpecifications.GearedSpecificDimSpecs,
      dataToDetermineMotorVoltages);

    return portfolioAndDimSpecSettings;
  }


  private DataToDetermineMotorVoltages GetDataToDetermineMotorVoltages()
  {
    // Portfolio settings must exist, and the permanently divergent supply voltage must have a
    // value, because .Value is read directly.
    var standardSupplySystem = 
      Axis.GetPortfolioSettings()!.GetStandardSupplySystem();

    double permanentlyDivergentSupplyVoltage =
      Axis.GetPortfolioSettings()!.GetPermanentlyDivergentSupplyVoltage()!.Value;

    return new(standardSupplySystem, permanentlyDivergentSupplyVoltage);
  }

  private LoadRelatedData GetLoadRelatedData()
  {
    // A new provider is created from the axis id on every call.
    Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor.ILoadDataProviderForRotaryMotors? loadDataConverter =
      _loadDataProviderFactory.Create(Axis.Id);

    return new (loadDataConverter);
  }
}
