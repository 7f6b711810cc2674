/*
 * Checks operational data for linear motors. Voltage data is resolved for a base type built from
 * the product id's order number. The linear motor is then looked up by product id, the voltage for
 * operational data and curves, and the dimensioning specifications, and its IsOpDataAvailable flag
 * is returned. A null id gives false, while missing voltage data or no matching motor gives true.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorVoltage;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

public class OpDataAvailabilityChecker4Linear : IOpDataAvailabilityChecker
{
  public OpDataAvailabilityChecker4Linear(
    IDBAdapterForLinearMotors dbAdapter,
    LinearMotorProductDataId dataId,
    IConverterDataProvider converterDataProvider,
    IMotorVoltageDeterminator4Linear motorVoltageDeterminator,
    LinearMotorDimSpecs dimSpecs)
  {
    Precondition.IsNotNull(dbAdapter, nameof(dbAdapter));
    Precondition.IsNotNull(converterDataProvider, nameof(converterDataProvider));
    Precondition.IsNotNull(motorVoltageDeterminator, nameof(motorVoltageDeterminator));
    DataId = dataId;
    DbAdapter = dbAdapter;
    ConverterDataProvider = converterDataProvider;
    MotorVoltageDeterminator = motorVoltageDeterminator;
    DimSpecs = dimSpecs;
  }

  private IDBAdapterForLinearMotors DbAdapter { get; }

  private IMotorVoltageDeterminator4Linear MotorVoltageDeterminator { get; }

  private IConverterDataProvider ConverterDataProvider { get; }

  private LinearMotorDimSpecs DimSpecs { get; }

  private LinearMotorProductDataId DataId { get; }

  public bool IsOperationalDataAvailable()
  {
    if (DataId == null)
    {
      return false;
    }
    // The base type id is formed from the order number alone, with both remaining product id parts
    // empty.
    var voltageInformation =
      MotorVoltageDeterminator.GetRelevantMotorVoltageData(
        new MotorBaseTypeId(new ProductId(DataId.OrderNumber, string.Empty, "")),
        ConverterDataProvider);
    if (voltageInformation == null)
    {
      return true;
    }
    // Only VoltageForOperationalDataAndCurves is taken from the voltage data; the rest of it does
    // not affect the lookup.
    var motor = DbAdapter.GetMotorByConditions(DataId,
      voltageInformation.VoltageForOperationalDataAndCurves, DimSpecs);
    if (motor == null)
    {
      return true;
    }

    if (!motor.IsOpDataAvailable)
    {
      return false;
    }

    return true;
  }
}
