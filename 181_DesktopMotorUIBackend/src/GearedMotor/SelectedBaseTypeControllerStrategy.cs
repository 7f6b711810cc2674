/*
 * Geared-motor version of the selected base-type strategy. It builds the geared-motor details
 * input from the axis and the read-only motor, and answers database-availability and data-id
 * questions from the last result. CreateAlternativeResult rebuilds a result from the motor's
 * selected order number and product family. All other fields are copied from the previous result,
 * with fixed defaults when there is none.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Common.DomainModel.Commons.Enums;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.GearedMotor;

public class SelectedBaseTypeControllerStrategy
  : AbstractSelectedBaseTypeControllerStrategy<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>
{
  private ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }
  public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

  public SelectedBaseTypeControllerStrategy(
    IAxis axis,
    IChangeObserver changeObserver,
    ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
    IConfigurationResultsProviderFactory configResultsProviderFactory,
    IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
    : base(axis, changeObserver, configResultsProviderFactory)
  {
    LoadDataProviderFactory = loadDataProviderFactory;
    AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
  }

  /// <summary>
  /// False when there is no result or its availability flag is null.
  /// </summary>
  public override bool IsProductAvailableInDatabase =>
    Result?.ProductAvailableInDatabase ?? false;

  /// <summary>
  /// True only when a result exists and it carries a DataId.
  /// </summary>
  public override bool IsDataIdAvailableOnResult =>
    Result is not null && Result.DataId is not null;

  /// <summary>
  /// A new factory is built per call. The two true flags and the trailing null are positional
  /// arguments of ServiceInputFactory.
  /// </summary>
  public override GetGearedMotorDetailsInput GetInputData()
  {
    return new ServiceInputFactory(Axis, ReadOnlyMotor,
                                   true,
                                   true,
                                   ConfigResultsProviderFactory,
                                   LoadDataProviderFactory,
                                   AuxiliaryInterfacesFactory,
                                   null).CreateGetGearedMotorDetailsInput();
  }

  protected override GetGearedMotorDetailsResult CreateAlternativeResult()
  {
    // The order number is null-forgiven, so the motor is expected to have a selected base type.
    // Missing values default to false for the boolean flags, true for
    // LoadDistributionMotorSidesMatch and None for LoadDistributionType, while
    // configurationChanges is always default.
    return new GetGearedMotorDetailsResult(
      ReadOnlyMotor.GetSelectedBaseTypeOrderNumber()!,
      ReadOnlyMotor.GetSelectedBaseTypeProductFamily(),
      Result?.MotorVoltageData,
      Result?.GearedMotorCatalogData,
      gearedMotorOrDrivesystemData: Result?.GearedMotorData,
      dataId: Result?.DataId,
      motorConsequences: Result?.MotorConsequences,
      isSpeedLimitedDueToVectorControl: Result?.IsSpeedLimitedDueToVectorControl ?? false,
      isOperationalDataAvailable: Result?.IsOperationalDataAvailable ?? false,
      productAvailableInDatabase: Result?.ProductAvailableInDatabase,
      hasSuccessorProduct: Result?.HasSuccessorProduct ?? false,
      null,
      false,
      configurationChanges: default, 
      Result?.LoadDistributionMotorSidesMatch ?? true,
      Result?.LoadDistributionType ?? LoadDistributionType.None,
      Result?.IntegratedComponentsData,
      Result?.MotorRegenerativePowers);
  }
}
