/*
 * Computes default speed and torque factors for the simple selection of a drive system. It looks
 * up the motor matching the input's base type, supply voltage, dimensioning specs and motor
 * solution, and optionally its gearbox. It then derates the motor data for the ambient conditions
 * and derives one speed factor plus the torque factor at the resulting speed. When the id is
 * empty, no motor with operational data is found, or a requested gearbox is missing, it returns
 * 1.0 for all four factors. Missing ambient conditions or dimensioning specs throw instead.
 */
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ThermalParameterData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.LoadFactorCalculations;
using Siemens.Sizer.Significance;
using System;
using System.Threading;

namespace Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems
{
    public class GetDefaultFactorsForSimpleSelectionOfDriveSystemsServiceJob : ServiceJobExBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult>
    {
        /// <summary>
        /// Database access used for both the motor lookup and the gearbox lookup.
        /// </summary>
        private readonly IDBAdapterForMotors _dbAdapterForMotor;

        public GetDefaultFactorsForSimpleSelectionOfDriveSystemsServiceJob(
          IServiceInfrastructure serviceInfrastructure,
          IDBAdapterForMotors dbAdapterForMotor,
          IDeraterFactoryProvider deraterFactoryProvider,
          IMotorCurveDataProvider motorCurveDataProvider) : base(serviceInfrastructure)
        {
            _dbAdapterForMotor = dbAdapterForMotor;
            DeraterFactoryProvider = deraterFactoryProvider;
            MotorCurveDataProvider = motorCurveDataProvider;
        }

        private IDeraterFactoryProvider DeraterFactoryProvider { get; }

        private IMotorCurveDataProvider MotorCurveDataProvider { get; }


        public override GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult Execute(GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Neutral result that is returned when CheckInputParameters rejects the input.
            var resultWithFactors = new GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult(1.0, 1.0, 1.0, 1.0);

            if (CheckInputParameters(input))
            {
                // The voltage data and the information derived from it are built once and feed
                // both the motor lookup and the environmental adjustment.
                var driveSystemVoltageData = new DriveSystemVoltageData(input.PermanentlyDivergentSupplyVoltage, false, 0);
                IMotorOrDriveSystemVoltageInformation voltageInformation = new DriveSystemVoltageInformation(driveSystemVoltageData.DriveSystemVoltage, driveSystemVoltageData.DriveSystemVoltageWithStf);
                var motorProductData = _dbAdapterForMotor.GetDriveSystemMotorByConditions(
                  input.DataId.MotorBaseTypeId,
                  voltageInformation,
                  input.MotorDimensioningSpecifications.MotorDimSpecs,
                  input.MotorPortfolioSettings.MotorSolution,
                  cancelToken);

                // Comparing with != true catches both a null motor and a motor without operational
                // data, since the later steps read OperationalData values.
                if (motorProductData?.IsOperationalDataAvailable != true)
                {
                    return new GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult(1.0, 1.0, 1.0, 1.0);
                }

                GearBoxProductData? gear = null;
                // A gearbox is looked up only when the id carries an order number; without one,
                // gear stays null and the factors are computed for the motor alone.
                if (!string.IsNullOrEmpty(input.DataId.GearboxFullOrderNo))
                {
                    gear = _dbAdapterForMotor.GetGearBoxByFullOrderNo(
                      input.DataId.GearboxFullOrderNo,
                      input.MotorDimensioningSpecifications.GearedSpecificDimSpecs.MountingPosition,
                      input.MotorDimensioningSpecifications.MotorDimSpecs.GearLubricantType);
                    // An order number that finds no gearbox for this mounting position and
                    // lubricant ends with neutral factors rather than a calculation without the
                    // gearbox.
                    if (gear == null)
                    {
                        return new GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult(1.0, 1.0, 1.0, 1.0);
                    }
                }

                // Cancellation is checked around the derating step and around building the result,
                // so a cancelled request throws OperationCanceledException instead of returning
                // factors.
                cancelToken.ThrowIfCancellationRequested();
                var motorCurveDataProvider2UseForStandardMotor = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForStandardMotor(MotorCurveDataProvider, motorProductData);
                // The thermal parameter is passed as null; the derater is chosen from the motor
                // data, the gearbox (possibly null) and the ambient conditions.
                IDerater derateur = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider, new MotorProductDataWithThermalParameter(motorProductData, null), gear, input.MotorPortfolioSettings.AmbientConditions);
                // The derated data supplies the adjusted continuous curve, the adjusted rated
                // speed and the horizontal correction factor used by both factor providers below.
                var motorDataAdjusted = new MotorEnvironmentalAdjustments(new CurveBuilderFactory(), derateur, input.AxisDataForMotors).DetermineAdjustedMotorData(MotorDataForEnvironmentalAdjustments.InitMotorDataForEnvironmentalAdjustments(motorProductData, motorCurveDataProvider2UseForStandardMotor), motorCurveDataProvider2UseForStandardMotor, driveSystemVoltageData, input.MotorDimensioningSpecifications.MotorDimSpecs.SelectedControlMode, voltageInformation.VoltageDataIsForDriveSystem);
                cancelToken.ThrowIfCancellationRequested();

                // The efficiency and ratio provider exists only when a gearbox was loaded;
                // otherwise the torque factor provider receives null for it.
                IGearBoxEtaProvider? viewGearBoxEtaAndRatio = null;
                if (gear != null)
                {
                    viewGearBoxEtaAndRatio = new GearBoxEtaCalculation(gear.GeneralData.TypeId, gear.MechanicalData.Ratio, gear.MechanicalData.Eta, gear.WormEtaData, false);
                }

                var continuousCurveAccessor = motorDataAdjusted.MotorCurvesAdjusted.ContinuousCurveAccessor;
                IDefaultTorqueFactorProvider torqueFactorProvider = new DefaultTorqueFactorProvider(continuousCurveAccessor, motorProductData.OperationalData.RatedTorque.Value, motorProductData.OperationalData.MaxTorque?.Value, null, gear, viewGearBoxEtaAndRatio);
                double ratedSpeed = motorProductData.OperationalData.RatedSpeed.Value;
                var ratedSpeedAdjusted = motorDataAdjusted.RatedSpeedAdjusted;
                var correctionFactorHorizontal4ContinuousCurve = motorDataAdjusted.MotorCurvesAdjusted.CorrectionFactorHorizontal4ContinuousCurve;
                MotorTechnology motorTechnology = motorProductData.BasicData.MotorTechnology;
                double maxSpeed = motorProductData.OperationalData.MaxSpeed.Value;
                // Null when no gearbox was loaded.
                double? inputSpeedMax = gear?.MechanicalData?.InputSpeedMax.Value;
                IDefaultSpeedFactorProvider speedFactorProvider = new DefaultSpeedFactorProviderUsingRatedSpeedDerating(ratedSpeed, ratedSpeedAdjusted, correctionFactorHorizontal4ContinuousCurve, motorTechnology, maxSpeed, inputSpeedMax);
                double defaultSpeedFactor = speedFactorProvider.GetDefaultSpeedFactor();
                // The torque factor is read at the already scaled speed: for example, a rated
                // speed of 1500 with a speed factor of 0.9 asks for the torque factor at 1350.
                double defaultTorqueFactorForSpeed = torqueFactorProvider.GetDefaultTorqueFactorForSpeed(motorProductData.OperationalData.RatedSpeed.Value * defaultSpeedFactor);
                cancelToken.ThrowIfCancellationRequested();
                // The same pair of factors fills both the base load and the overload slots.
                resultWithFactors = new GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult(defaultSpeedFactor, defaultTorqueFactorForSpeed, defaultSpeedFactor, defaultTorqueFactorForSpeed);
                cancelToken.ThrowIfCancellationRequested();
            }

            return resultWithFactors;
        }

        private static bool CheckInputParameters(GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput input)
        {
            // The ?? true treats a null id the same as an empty base type id, so the job returns
            // neutral factors instead of throwing.
            if (input.DataId?.IsBaseTypeDataIdNullOrEmpty() ?? true)
            {
                return false;
            }

            // Missing ambient conditions throw, with the whole input reported as the null
            // argument.
            if (input.MotorPortfolioSettings?.AmbientConditions == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            // Execute reads both the motor specs and the gearbox-specific specs without checks, so
            // if either is missing the method throws here.
            if ((input.MotorDimensioningSpecifications?.MotorDimSpecs == null) || (input.MotorDimensioningSpecifications?.GearedSpecificDimSpecs == null))
            {
                throw new ArgumentNullException(nameof(input));
            }

            return true;
        }
    }
}
