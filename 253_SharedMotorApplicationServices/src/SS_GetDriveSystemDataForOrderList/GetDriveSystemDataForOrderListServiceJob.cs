/*
 * Runs the order-list lookup of drive-system data. Execute first checks that the input has a base
 * type id, a gearbox order number and both parts of the dimensioning specifications. It then
 * fetches the motor and the gearbox through the database adapter, works out a gearbox service
 * factor from both, and packs everything into a result. A failed check or a missing record gives
 * the flag-only result with both flags false rather than an exception.
 */
using JetBrains.Annotations;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Shared.Motor.ApplicationServices.SS_GetDriveSystemDataForOrderList
{
    /// <summary>
    /// <see cref="IServiceJobEx" /> implementation for the <see cref="SS_GetDriveSystemDataForOrderList" /> system service.
    /// </summary>
    public class GetDriveSystemDataForOrderListServiceJob : ServiceJobExBase<GetDriveSystemDataForOrderListInput, GetDriveSystemDataForOrderListResult>
    {
        /// <summary>
        /// The only source of motor and gearbox records, shared by every Execute call on this job.
        /// </summary>
        private readonly IDBAdapterForMotors _dbAdapterForMotor;

        #region Constructor

        /// <param name="serviceInfrastructure"></param>
        /// <param name="dbAdapterForMotor"></param>
        public GetDriveSystemDataForOrderListServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForMotors dbAdapterForMotor):
            base(serviceInfrastructure)
        {
            _dbAdapterForMotor = dbAdapterForMotor;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// No progress is reported here; the token goes to the motor lookup and is checked once
        /// before the service-factor calculation.
        /// </summary>
        public override GetDriveSystemDataForOrderListResult Execute([NotNull] GetDriveSystemDataForOrderListInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // The default outcome, returned unchanged when validation fails.
            GetDriveSystemDataForOrderListResult getDriveSystemDataResult = new GetDriveSystemDataForOrderListResult(false, false);

            var verified = CheckInputParameters(input);
            if (!verified)
            {
                return getDriveSystemDataResult;
            }

            // Runs only after validation, because ExtractDriveSystemDataData dereferences the
            // dimensioning specifications without null checks.
            getDriveSystemDataResult = ExtractDriveSystemDataData(input, cancelToken);

            return getDriveSystemDataResult;
        }

        /// <summary>
        /// Validates required Data to calculate the Drive System information for order list
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static bool CheckInputParameters(GetDriveSystemDataForOrderListInput input)
        {
            // A null input gives false through the first null-conditional. An id that has a base
            // type but an empty GearboxFullOrderNo also fails, and so does a missing MotorDimSpecs
            // or GearedSpecificDimSpecs.
            bool requiredDataPresentInMotorProductDataId = input?.MotorProductDataId != null
                && (input.MotorProductDataId?.IsBaseTypeDataIdNullOrEmpty() == false)
                && !string.IsNullOrEmpty(input.MotorProductDataId.GearboxFullOrderNo)
                && input.MotorDimensioningSpecifications?.MotorDimSpecs != null
                && input.MotorDimensioningSpecifications?.GearedSpecificDimSpecs != null;
            return requiredDataPresentInMotorProductDataId;
        }

        /// <summary>
        /// Checks for the Gear Box and gives MotorGearboxInfoDetails if both Motor and GearBox are valid.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private GetDriveSystemDataForOrderListResult ExtractDriveSystemDataData(GetDriveSystemDataForOrderListInput input, CancellationToken cancelToken)
        {
            // Wraps the divergent supply voltage with false and 0 as the other two arguments, then
            // passes the derived drive-system voltage and its Stf variant to the catalog lookup.
            DriveSystemVoltageData driveSystemVoltageData = new DriveSystemVoltageData(input.PermanentlyDivergentSupplyVoltage, false, 0d);
            IMotorOrDriveSystemVoltageInformation voltagesForCatalog = new DriveSystemVoltageInformation(driveSystemVoltageData.DriveSystemVoltage, driveSystemVoltageData.DriveSystemVoltageWithStf);

            // Searches by base type id, voltages and motor dimensioning specs, fixed to the
            // mains-motor-at-converter solution, and the cancellation token goes with the call.
            var motor = _dbAdapterForMotor.GetDriveSystemMotorByConditions(
                input?.MotorProductDataId?.MotorBaseTypeId,
                voltagesForCatalog,
                input.MotorDimensioningSpecifications.MotorDimSpecs,
                MotorSolution.MainsMotorAtConverter,
                cancelToken);

            // When no motor matches, the gearbox lookup is skipped and the placeholder result is
            // returned.
            if (motor == null)
            {
                return new GetDriveSystemDataForOrderListResult( false, false);
            }

            // Finds the gearbox by its full order number, the mounting position from the geared
            // specs and the lubricant type from the motor specs.
            var gearbox = _dbAdapterForMotor.GetGearBoxByFullOrderNo(
                input.MotorProductDataId?.GearboxFullOrderNo,
                input.MotorDimensioningSpecifications.GearedSpecificDimSpecs.MountingPosition,
                input.MotorDimensioningSpecifications.MotorDimSpecs.GearLubricantType);
            
            if (gearbox == null)
            {
                return new GetDriveSystemDataForOrderListResult(false, false);
            }

            // Throws OperationCanceledException if cancellation was requested during the lookups,
            // so no partial result is built.
            cancelToken.ThrowIfCancellationRequested();

            // When operational data is missing, NaN speed and torque are passed into the
            // calculation instead of skipping it, so the outcome then depends on how
            // CalculateServiceFactor handles NaN.
            double? serviceFactor = GearedMotorChecks.CalculateServiceFactor(
            gearbox.GeneralData.TypeId,
            gearbox.MechanicalData.Ratio,
            gearbox.MechanicalData.OutputTorqueContinuous,
            gearbox.WormEtaData,
            motor.OperationalData?.RatedSpeed  ?? new Siemens.Sizer.Significance.SZDouble(double.NaN),
            motor.OperationalData?.RatedTorque ?? new Siemens.Sizer.Significance.SZDouble(double.NaN));

            // Missing operational data leaves rated power null and makes inverter mounting and
            // speed range their enums' zero values through GetValueOrDefault.
            return new GetDriveSystemDataForOrderListResult(
                    motor.BasicData.MotorTechnology,
                    motor.BasicData.SeriesName,
                    motor.OperationalData?.RatedPower,
                    motor.BasicData.NumberOfPoles,
                    motor.BasicData.CoolingMethod,
                    (motor.OperationalData?.InverterMounting).GetValueOrDefault(),
                    (motor.OperationalData?.SpeedRange).GetValueOrDefault(),
                    gearbox.GeneralData.Type,
                    gearbox.GeneralData.TypeShort,
                    gearbox.MechanicalData.Ratio,
                    serviceFactor,
                    true,
                    true
                );
        }
        #endregion Methods
    }
}
