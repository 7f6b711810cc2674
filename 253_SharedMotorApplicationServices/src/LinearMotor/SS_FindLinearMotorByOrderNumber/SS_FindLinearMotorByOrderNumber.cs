using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.Helpers;

using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorCalculationLinear;
using Shared.Motor.DomainServices.MotorVoltage;

using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_FindLinearMotorByOrderNumber
{
    /// <summary>
    /// Represents a service job that finds a linear motor by its order number.
    /// </summary>
    public class FindLinearMotorByOrderNumberServiceJob : ServiceJobExBase<FindLinearMotorByOrderNumberInput, FindLinearMotorByOrderNumberResult>
    {
        private IDBAdapterForLinearMotors DbAdapterForLinearMotors { get; }
        private IConfigurator Configurator { get; }
        private IMotorVoltageDeterminator4Linear MotorVoltageDeterminator { get; }
        private ILinearMotorDimSpecChecks MotorDimSpecChecks { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FindLinearMotorByOrderNumberServiceJob"/> class.
        /// </summary>
        /// <param name="serviceInfrastructure">The service infrastructure.</param>
        /// <param name="dbAdapterForLinearMotors">The database adapter for linear motors.</param>
        /// <param name="configurator">The configurator.</param>
        /// <param name="motorVoltageDeterminator">The motor voltage determinator.</param>
        /// <param name="motorDimSpecChecks">The motor dimensioning specifications check.</param>
        public FindLinearMotorByOrderNumberServiceJob(
            IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForLinearMotors dbAdapterForLinearMotors,
            IConfigurator configurator,
            IMotorVoltageDeterminator4Linear motorVoltageDeterminator,
            ILinearMotorDimSpecChecks motorDimSpecChecks) :
            base(serviceInfrastructure)
        {

            DbAdapterForLinearMotors = dbAdapterForLinearMotors;
            Configurator = configurator;
            MotorVoltageDeterminator = motorVoltageDeterminator;
            MotorDimSpecChecks = motorDimSpecChecks;
        }

        /// <summary>
        /// Executes the service job to find a linear motor by its order number.
        /// </summary>
        /// <param name="input">The input parameters for the service job.</param>
        /// <param name="progress">Reports progress.</param>
        /// <param name="cancelToken">Propagates notification that operations should be canceled.</param>
        /// <returns>The result of the service job.</returns>
        public override FindLinearMotorByOrderNumberResult Execute(
            FindLinearMotorByOrderNumberInput input,
            CancelableProgress<int> progress,
            System.Threading.CancellationToken cancelToken)
        {
            if (!CheckInputParameters(input))
            {
                // An invalid order number gives no motor, no configuration and a false third flag,
                // which separates it from a valid number that simply matched nothing.
                return new FindLinearMotorByOrderNumberResult(null, null, false, false);
            }

            var motors = DbAdapterForLinearMotors.GetMotorsWithMatchingOrderNumber(
                input.OrderNumber,
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                cancelToken);
            // Cancellation is checked right after the database query, so an aborted request never
            // goes on to the voltage calculation.
            cancelToken.ThrowIfCancellationRequested();

            // Voltage data is worked out per series, not per motor. Distinct keeps that work to
            // one run per series, so five matches from two series give two series ids.
            var motorIds = motors.Select(x => x.BasicData.SeriesId).Distinct().ToList();
            var motorVoltages = MotorVoltageDeterminator.CalculateAllRelevantMotorVoltageDataSets(
                motorIds,
                input.ConverterDataProvider);

            var foundMotor = FindMotorProduct2Use(motors,
                motorVoltages,
                input.PortfolioAndDimSpecSettings.MotorDimSpecs,
                MotorDimSpecChecks);

            if (foundMotor == null)
            {
                // The number was valid but no motor matched it, so the third flag is true and
                // there is no configuration.
                return new FindLinearMotorByOrderNumberResult(null, null, true, false);
            }


            var resultWithConfiguration = GetResultWithConfiguration(input, foundMotor, motorVoltages, cancelToken);
            // If cancellation comes in while the configuration is running, an exception is thrown
            // instead of returning a partial result.
            cancelToken.ThrowIfCancellationRequested();

            return resultWithConfiguration;
        }

        /// <summary>
        /// An order number that is null or empty fails here first, before the base type format
        /// check.
        /// </summary>
        private static bool CheckInputParameters(FindLinearMotorByOrderNumberInput input)
        {
            if (string.IsNullOrEmpty(input.OrderNumber))
                return false;

            if (!OrderNumberOperations.IsBaseTypeOrderNumberValid(input.OrderNumber))
                return false;

            return true;
        }


        /// <summary>
        /// Finds the motor product to use based on the motor products, motor voltages, dimension specifications, and checks.
        /// </summary>
        /// <param name="motorProducts">A list of motor product data.</param>
        /// <param name="motorVoltages">A collection of motor voltage data sets.</param>
        /// <param name="motorDimSpecs">The motor dimension specifications.</param>
        /// <param name="motorDimSpecChecks">The motor dimension specification checks.</param>
        /// <returns>The motor product data to use.</returns>
        internal static LinearMotorProductData FindMotorProduct2Use(
            List<LinearMotorProductData> motorProducts,
            IReadOnlyList<MotorVoltageData> motorVoltages,
            LinearMotorDimSpecs motorDimSpecs,
            ILinearMotorDimSpecChecks motorDimSpecChecks)
        {
            // With no candidates there is nothing to choose, and the caller reports not found.
            if (!motorProducts.Any())
            {
                return null;
            }

            // A single match is returned at once, with no voltage or dim spec checks, even if
            // those checks would fail it.
            if (motorProducts.Count == 1)
            {
                return motorProducts[0];
            }

            // The voltage filter runs before the dim spec selection. Since it never returns an
            // empty list, the index into the list further on is always valid.
            var motorsAfterVoltageCheck = GetMotorsAfterVoltageCheck(motorProducts, motorVoltages);

            return GetMotorFittingForDimSpecs(motorsAfterVoltageCheck, motorDimSpecs, motorDimSpecChecks);
        }

        /// <summary>
        /// Checks if the motor from the given list of motor products is compatible with the given list of motor voltages.
        /// First it checks for each motor, if it fits a compatible voltage set. If there are not any suitable motors, it returns all motors.
        /// </summary>
        /// <param name="motorProducts">A list of LinearMotorProductData objects representing the motors to check.</param>
        /// <param name="motorVoltages">A list of MotorVoltageData objects representing the voltages to check against.</param>
        /// <returns>Returns a list of LinearMotorProductData objects representing the motors that are compatible with the voltages,
        /// or returns all motors if no compatible ones were found.</returns>
        internal static List<LinearMotorProductData> GetMotorsAfterVoltageCheck(
            List<LinearMotorProductData> motorProducts,
            IReadOnlyList<MotorVoltageData> motorVoltages)
        {
            var motorsAfterCheck = new List<LinearMotorProductData>();

            foreach (var motor in motorProducts)
            {
                // Without operational data there are no voltage limits to check against, so the
                // motor is left out of the filtered set.
                if (!motor.IsOpDataAvailable)
                {
                    continue;
                }

                // Only the first voltage data set for the motor's series is used, so duplicate
                // series entries after it are ignored.
                var calculatedMotorVoltageData = motorVoltages.FirstOrDefault(v => v.MotorSeriesId == motor.BasicData.SeriesId);

                if (calculatedMotorVoltageData == null)
                {
                    continue;
                }

                var voltageStatus = MotorValidationChecks.CheckMotorOrDriveSystemVoltageRequirements(
                    calculatedMotorVoltageData,
                    new Siemens.Sizer.Significance.SZDouble(motor.OpData.VoltageMin),
                    new Siemens.Sizer.Significance.SZDouble(motor.OpData.VoltageMax),
                    new Siemens.Sizer.Significance.SZDouble(motor.OpData.MaxDcLinkVoltage));

                // Info counts as a pass here, just like Success. Warning and any other state leave
                // the motor out.
                if (voltageStatus.SumState == ValidationResult.Warning
                    || voltageStatus.SumState == ValidationResult.Ok)
                {
                    motorsAfterCheck.Add(motor);
                }
            }

            // If no motor passes, the whole input list is kept so that the order number still
            // resolves to some motor. The result is never empty while the input has motors.
            if (motorsAfterCheck.Count == 0)
            {
                motorsAfterCheck.AddRange(motorProducts);
            }

            return motorsAfterCheck;
        }

        /// <summary>
        /// Gets the (first) motor fitting the dimension specification (from the List). If no motor fits,
        /// the first motor with a warning is returned, otherwise the first motor of the list.
        /// </summary>
        /// <param name="motors">A list of LinearMotorProductData objects representing the motors.</param>
        /// <param name="motorDimSpecs">A LinearMotorDimSpecs object representing the dimension specifications of the motors.</param>
        /// <param name="motorDimSpecChecks">The motor dimension specification checks.</param>
        /// <returns>A LinearMotorProductData object representing the motor fitting the dimension specifications,
        /// the first motor with a warning, or the first motor of the list.</returns>
        internal static LinearMotorProductData GetMotorFittingForDimSpecs(
            List<LinearMotorProductData> motors,
            LinearMotorDimSpecs motorDimSpecs,
            ILinearMotorDimSpecChecks motorDimSpecChecks)
        {
            LinearMotorProductData firstWarningMotor = null;

            foreach (var motor in motors)
            {
                var dimSpecStatus = motorDimSpecChecks.CheckMotorAgainstDimSpecs(motor, motorDimSpecs, null);
                // A null status counts as Success, so the motor is taken at once.
                dimSpecStatus ??= new LinearMotorStatusDimSpecs(ValidationResult.Ok); // example: undefined dimension spec type

                if (dimSpecStatus.SumState == ValidationResult.Warning
                    || dimSpecStatus.SumState == ValidationResult.Ok)
                {
                    // The first motor that passes wins, so the order of the list decides between
                    // several passing motors.
                    return motor;
                }

                if (firstWarningMotor == null && dimSpecStatus.SumState == ValidationResult.Warning)
                {
                    firstWarningMotor = motor;
                }
            }

            // The order of preference is the first passing motor, then the first motor with a
            // warning, then the first motor in the list. An empty list would throw here, but the
            // callers shown always pass at least one motor.
            return firstWarningMotor ?? motors[0];
        }


        private FindLinearMotorByOrderNumberResult GetResultWithConfiguration(FindLinearMotorByOrderNumberInput input, LinearMotorProductData motorProductData, IReadOnlyList<MotorVoltageData> voltages, System.Threading.CancellationToken cancelToken)
        {
            // The dim spec status is always set to Success here, whatever the dim spec checks
            // returned while the motor was being chosen.
            var motorStatusDimSpecs = new LinearMotorDimensioningStatus(ValidationResult.Ok);
            var motorBaseTypeData = LinearMotorBaseTypeData.Create(motorProductData, motorStatusDimSpecs, null, null);

            var configInput = input.ConfigInputBuilder.CreateConfigInputForProduct(new LinearMotorProductDataId(motorProductData.ProductId.OrderNumber));
            // Remark:
            // For a creation of a dimensioning result there are also order numbers for gearbox, motor inverter and electrical cable needed.
            // OrderNumber of gear box, electrical cable are null anyway, in future maybe some other secondary order numbers should be considered.
            // Primary ordernumber of motor and inverter are taken from motor and inverter product data.
            var orderNumbers = OrderNumberHelper.GetOrderNumbersFromInputAndProductData(input.OrderNumber,
                                                                                        new System.Collections.Generic.List<string>(),
                                                                                        motorBaseTypeData.OrderNumber,
                                                                                        new System.Collections.Generic.List<string>(),
                                                                                        string.Empty);


            var config = Configurator.StartConfiguration(orderNumbers,
                                                         configInput.ConfigContext,
                                                         configInput.CultureInfo,
                                                         cancelToken);

            // An error from the configurator still returns the motor, but with no configuration
            // and the recovery flag set to false.
            if (config.ResultStatus.State != ResultState.Error)
            {
                // Recovery means the configurator settled on a primary order number that differs
                // from the one the user entered. The comparison is ordinal and case-sensitive.
                var isRecovery = !config.OrderNumbers.PrimaryOrderNumber.Equals(input.OrderNumber);
                return new FindLinearMotorByOrderNumberResult(motorBaseTypeData, config, true, isRecovery);
            }

            return new FindLinearMotorByOrderNumberResult(motorBaseTypeData, null, true, false);
        }

    }

    /// <summary>
    /// Represents a service that finds a linear motor by its order number.
    /// </summary>
    public class SS_FindLinearMotorByOrderNumber : ServiceBaseEx<FindLinearMotorByOrderNumberInput, FindLinearMotorByOrderNumberResult>
    {
        /// <summary>
        /// Specifies the maximum size of the service request table.
        /// </summary>
        private const int MaxRequestTableSize = 5;

        /// <summary> 
        /// Initializes a new instance of the <see cref="SS_FindLinearMotorByOrderNumber"/> class. 
        /// </summary>
        /// <param name="serviceJob">The service job that needs to be executed.</param> 
        /// <param name="serviceInfrastructure">The service infrastructure.</param> 
        public SS_FindLinearMotorByOrderNumber(IServiceJobEx<FindLinearMotorByOrderNumberInput, FindLinearMotorByOrderNumberResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
        {
        }
    }
}
