/*
 * Reports whether operational data exists for one motor. IsOperationalDataAvailable asks the
 * voltage determinator for the voltage information that applies to the motor base type, using the
 * converter data provider. It then asks the database adapter for the matching motor and returns
 * that motor's IsOperationalDataAvailable flag. Which adapter overload is used depends on whether
 * the motor solution type identifies motors by connection, and only that overload also takes the
 * motor connection and the standard supply system. A missing product id gives false, while missing
 * voltage information or no matching motor gives true.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
  public class OpDataAvailabilityChecker : IOpDataAvailabilityChecker
  {
    internal readonly IDBAdapterForMotors _dbAdapterForMotors;

    internal readonly Shared.Motor.DomainModel.ProductData.MotorProductDataId _motorProductDataId;

    internal readonly IConverterDataProvider _converterDataProvider;

    internal readonly Shared.Motor.DomainServices.MotorVoltage.IMotorVoltageDeterminator
      _motorVoltageDeterminator;

    internal readonly Shared.Motor.DomainModel.MotorDimensioningSpecifications _dimSpecs;

    internal readonly Shared.Motor.DomainModel.MotorPortfolioSelectionSettings
      _motorPortfolioSettings;

    internal readonly int _fcSeriesId;

    internal readonly StandardSupplySystem _standardSupplySystem;

    public OpDataAvailabilityChecker(
      IDBAdapterForMotors dbAdapterForMotors,
      Shared.Motor.DomainModel.ProductData.MotorProductDataId motorProductDataId,
      IConverterDataProvider converterDataProvider,
      Shared.Motor.DomainServices.MotorVoltage.IMotorVoltageDeterminator
        motorVoltageDeterminator,
      Shared.Motor.DomainModel.MotorDimensioningSpecifications dimSpecs,
      Shared.Motor.DomainModel.MotorPortfolioSelectionSettings motorPortfolioSettings,
      int fcSeriesId,
      StandardSupplySystem standardSupplySystem)
    {
      // Only the three service dependencies are checked here. The product id may be null and is
      // checked on each call. The portfolio settings are dereferenced in
      // IsOperationalDataAvailable, so they must be set by then.
      Precondition.IsNotNull(dbAdapterForMotors, nameof(dbAdapterForMotors));
      Precondition.IsNotNull(converterDataProvider, nameof(converterDataProvider));
      Precondition.IsNotNull(motorVoltageDeterminator, nameof(motorVoltageDeterminator));
      _dbAdapterForMotors = dbAdapterForMotors;
      _motorProductDataId = motorProductDataId;
      _converterDataProvider = converterDataProvider;
      _motorVoltageDeterminator = motorVoltageDeterminator;
      _dimSpecs = dimSpecs;
      _motorPortfolioSettings = motorPortfolioSettings;
      _fcSeriesId = fcSeriesId;
      _standardSupplySystem = standardSupplySystem;
    }

    public bool IsOperationalDataAvailable()
    {
      if (_motorProductDataId == null)
      {
        return false;
      }
      Shared.Motor.DomainModel.VoltageData.IMotorOrDriveSystemVoltageInformation
        voltageInformation = _motorVoltageDeterminator.GetRelevantMotorVoltageInformation(
          _motorProductDataId.MotorBaseTypeId,
          _converterDataProvider);
      // Without voltage information no lookup is possible, and this is reported as available
      // rather than missing, so only a found motor can produce false.
      if (voltageInformation == null)
      {
        return true;
      }
      // For solutions that identify motors by connection, the lookup also narrows by the id's
      // MotorConnection and the standard supply system; otherwise connection plays no part in the
      // query.
      Shared.Motor.DomainModel.ProductData.MotorProductData motor = !_motorPortfolioSettings.MotorSolution
        .MapToType().IdentifyByConnection()
        ? _dbAdapterForMotors.GetMotorByConditions(
          _motorProductDataId.MotorBaseTypeId,
          voltageInformation, _dimSpecs, _motorPortfolioSettings.MotorSolution)
        : _dbAdapterForMotors.GetMotorByConditions(
          _motorProductDataId.MotorBaseTypeId,
          _motorProductDataId.MotorConnection, voltageInformation, _dimSpecs,
          _motorPortfolioSettings.MotorSolution, _standardSupplySystem);

      if (motor == null)
      {
        return true;
      }
      if (!motor.IsOperationalDataAvailable)
      {
        return false;
      }
      return true;
    }
  }
}
