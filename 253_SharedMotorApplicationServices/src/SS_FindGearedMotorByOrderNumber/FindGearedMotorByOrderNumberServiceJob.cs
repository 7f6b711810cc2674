using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Helpers;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

// Do not use Serilog in this implementation as it is invisibly used in the UI layer
// for optimising performance. Use IServiceInfrastructure instead!
namespace Shared.Motor.ApplicationServices.SS_FindGearedMotorByOrderNumber
{
    /// <summary>
    /// Looks up motor and gearbox data by one order number, chooses one of each, then asks the
    /// configurator for a configuration, trying up to three requests before giving up.
    /// </summary>
    public class FindGearedMotorByOrderNumberServiceJob : ServiceJobExBase<FindGearedMotorByOrderNumberInput, FindGearedMotorByOrderNumberResult>
    {
        #region Private data members

        private readonly IDBAdapterForMotors _dbAdapterForMotor;
        private readonly IConfigurator _configurator;

        private IMotorDimSpecChecks MotorDimSpecChecks { get; }
        private IGearboxDimSpecChecks GearboxDimSpecChecks { get; }

        private readonly IMotorVoltageDeterminator _motorVoltageDeterminator;
        #endregion Private data members

        #region .ctor

        public FindGearedMotorByOrderNumberServiceJob(IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForMotors dbAdapterForMotor,
            IConfigurator configurator,
            IMotorDimSpecChecks motorDimSpecChecks,
            IGearboxDimSpecChecks gearboxDimSpecChecks,
            IMotorVoltageDeterminator motorVoltageDeterminator):base(serviceInfrastructure)
        {
            _dbAdapterForMotor = dbAdapterForMotor;
            _configurator = configurator;
            this.MotorDimSpecChecks = motorDimSpecChecks;
            this.GearboxDimSpecChecks = gearboxDimSpecChecks;
            _motorVoltageDeterminator = motorVoltageDeterminator;
        }

        #endregion .ctor

        public override FindGearedMotorByOrderNumberResult Execute(FindGearedMotorByOrderNumberInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Check the supplied input parameters for validity
            if (CheckInputParameters(input) == false)
            {
                // An empty or malformed order number gives IsInputValid false, unlike the "nothing
                // found" exits below, which keep it true.
                return new FindGearedMotorByOrderNumberResult(null, null, false, false);
            }

            // Search all motor and gearbox products with matching order numbers
            List<MotorProductData> motorProductDataList =
                _dbAdapterForMotor.GetMotorsWithMatchingOrderNumber(input.MotorOrderNumber, input.MotorPortfolioSettings, cancelToken);
            // Gearbox lookup uses the same order number but is further narrowed by mounting
            // position and lubricant type from the dimensioning specs.
            List<GearBoxProductData> gearBoxProductDataList =
                _dbAdapterForMotor.GetGearBoxesWithMatchingOrderNumber(input.MotorOrderNumber, input.MotorPortfolioSettings,
                    input.MotorDimensioningSpecifications.GearedSpecificDimSpecs.MountingPosition,
                    input.MotorDimensioningSpecifications.MotorDimSpecs.GearLubricantType,
                    cancelToken);

            // Checked after both database lookups so a cancel does not go on into voltage and
            // product selection.
            cancelToken.ThrowIfCancellationRequested();

            // Consider the found motors and gearboxes to have a matching alternative motor or gearbox only when there are products for both respectively
            if ((motorProductDataList.Count <= 0) || (gearBoxProductDataList.Count <= 0))
            {
                // A geared motor needs both parts, so a hit on only one side counts as valid input
                // with no result.
                return new FindGearedMotorByOrderNumberResult(null, null, true, false);
            }
            
            // The order numbers are identical, the only difference is the motor order numbers are OrderNumberFirstPart + OrderNumberSecondPart and
            // the gearbox order numbers are only the OrderNumberSecondPart.

            // Voltage sets, the desired ones first
            List<int> seriesIds = motorProductDataList.Select(entry => entry.BasicData.SeriesId).ToList();

            IReadOnlyList<Motor.DomainModel.MotorVoltageData> motorVoltageDataList = 
                _motorVoltageDeterminator
                    .CalculateAllRelevantMotorVoltageDataSets(seriesIds, input.ConverterDataProvider)
                    ?.ToList();
            
            // There are situations where the selected supply voltage does not fit any motor.
            // Therefore we want to implement a fallback and just choose the fist entry of the voltage data collection
            if (motorVoltageDataList == null || !motorVoltageDataList.Any())
            {
                // If no voltage set fits the requested voltages, sets derived from the supply
                // voltage are used instead, so product selection still gets voltage data.
                motorVoltageDataList = 
                    _motorVoltageDeterminator
                        .CalculateMotorVoltageDataSetFromSupplyVoltage(seriesIds, input.ConverterDataProvider);
            }

            var motorProduct2Use = MotorOrderNumberSearchHelper.FindMotorProduct2Use(
                motorProductDataList,
                input.ShortOptions,
                input.MotorDimensioningSpecifications.MotorDimSpecs,
                motorVoltageDataList,
                MotorDimSpecChecks,
                input.AxisDataForMotors);

            // The selected motor's order number is passed on to guide the gearbox choice; it is
            // null when no motor was found, and that case is caught just below.
            var gearBox2Use = GearBoxMlfbSearchHelper.FindGearBox2Use(gearBoxProductDataList,
                input.ShortOptions,
                input.MotorDimensioningSpecifications,
                GearboxDimSpecChecks,
                motorProduct2Use?.OrderNumberAndShortOptionsMerged.OrderNumber);

            if ((motorProduct2Use == null)
                || (gearBox2Use == null))
            {
                return new FindGearedMotorByOrderNumberResult(null, null, true, false);
            }

            // May be null when no voltage set has the chosen motor's series; the builder below
            // reads it with ?. for that reason.
            var voltageData =
                motorVoltageDataList
                    .FirstOrDefault(v => v.MotorSeriesId == motorProduct2Use.BasicData.SeriesId);
            var manufacturerInfo = input.AxisDataForMotors.GetMotorSeriesManufacturerInfo(motorProduct2Use.BasicData.SeriesId);

            // Try to determine a combined order number with short options.
            // First operate with the input and check it's result
            var orderNumberOperations = new OrderNumberOperations(motorProduct2Use.OrderNumberAndShortOptionsMerged.OrderNumber, OrderNumberOperations.SplitShortOptions(motorProduct2Use.OrderNumberAndShortOptionsMerged.ShortOptions));

            // Merging puts the gearbox order number and short options into the motor's, so the
            // configurator gets one combined geared-motor order number.
            var orderNumberOperations2Merge = new OrderNumberOperations(gearBox2Use.GeneralData.OrderNumber, OrderNumberOperations.SplitShortOptions(gearBox2Use.GeneralData.ShortOptions));
            // Build a new order number with short options consisting of both motor and gear box stuff
            orderNumberOperations.Merge(orderNumberOperations2Merge);

            var orderNumbers = OrderNumberHelper.GetOrderNumbersFromInputAndProductData(
                input.MotorOrderNumber,
                input.ShortOptions, //additional ShortOptions
                orderNumberOperations.GetOrderNumber(),
                orderNumberOperations.GetShortOptions(),
                motorProduct2Use.OrderNumberAndShortOptionsMerged.ExtensionTexts);

            // Builds configuration input for the selected motor; null ends the search as valid
            // input with no result.
            var configInput = input.ConfigInputBuilder.CreateConfigInputForProduct(motorProduct2Use.DataId);
            if (configInput == null)
            {
                return new FindGearedMotorByOrderNumberResult(null, null, true, false);
            }

            // First try with the derived ConfigInput (based on current ConfigContext)
            var configuration = _configurator.GetConfiguration(orderNumbers, configInput.ConfigContext, input.CultureInfo, cancelToken);

            cancelToken.ThrowIfCancellationRequested();

            // In some cases (e.g. ConfigE_1LE0010) the configuration of CombineMaster returns an exception whereas an additional start request returns a valid configuration
            // We do not know all of the cases causing the CME exceptions, therefore a workaround is needed
            // Try to execute a configuration without the flag MotorBrakeRequired when the first one has shown an CombineMaster error
            if (configuration.ResultStatus.State == ResultState.Incomplete) //CME 500 error
            {
                // Retry only when the context holds a bool MotorBrakeRequired; the flag is
                // inverted in a clone, so the caller's context is left unchanged.
                if ((configInput.ConfigContext?.ContextDictionary?.ContainsKey(ConfigContextList.MotorBrakeRequired) == true)
                    && (((Dictionary<string, object>)configInput.ConfigContext.ContextDictionary)[ConfigContextList.MotorBrakeRequired] is bool isBrakeDesired))
                {
                    var configContext = configInput.ConfigContext.Clone();
                    ((Dictionary<string, object>)configContext.ContextDictionary)[ConfigContextList.MotorBrakeRequired] = !isBrakeDesired;
                    configuration = _configurator.GetConfiguration(orderNumbers, configContext, input.CultureInfo, cancelToken);
                }
            }

            cancelToken.ThrowIfCancellationRequested();
            
            // Any state other than Incomplete_NotStarted counts as success here, from the first
            // request or the brake retry.
            if (configuration.ResultStatus.State != ResultState.Incomplete)
            {
                return new FindGearedMotorByOrderNumberResult(
                    CreateGearedMotorOrDriveSystemDataFromProductData(motorProduct2Use, gearBox2Use, input.MotorPortfolioSettings.GearboxPortfolio.GearboxCategory,
                        voltageData, manufacturerInfo), configuration, true, false);
            }

            // Try to execute an Configuration.StartRequests() for getting detailed information about failing configuration
            // Check for mandantory parameters
            cancelToken.ThrowIfCancellationRequested();

            // For the last attempt the merged order number with short options is passed as one
            // string in the first and third arguments of OrderNumbers.
            orderNumbers =
                new OrderNumbers(orderNumberOperations.GetOrderNumberWithShortOptionsAsString(), null,
                    orderNumberOperations.GetOrderNumberWithShortOptionsAsString());

            // StartConfiguration is used instead of GetConfiguration; a result here is marked as
            // an alternative product.
            var configurationAlternative = _configurator.StartConfiguration(orderNumbers, configInput.ConfigContext,
                input.CultureInfo, cancelToken);

            cancelToken.ThrowIfCancellationRequested();

            if (configurationAlternative.ResultStatus.State != ResultState.Incomplete)
            {
                return new FindGearedMotorByOrderNumberResult(
                    CreateGearedMotorOrDriveSystemDataFromProductData(motorProduct2Use, gearBox2Use, input.MotorPortfolioSettings.GearboxPortfolio.GearboxCategory,
                        voltageData, manufacturerInfo), configurationAlternative, true, true);
            }

            // No valid configuration for auxiliary motor product data available, return the initial configuration result
            return new FindGearedMotorByOrderNumberResult(
                CreateGearedMotorOrDriveSystemDataFromProductData(motorProduct2Use, gearBox2Use, input.MotorPortfolioSettings.GearboxPortfolio.GearboxCategory,
                    voltageData, manufacturerInfo), null, true, false);
        }

        #region private helper methods

        /// <summary>
        /// Only the order number is checked; other input members are used without null checks.
        /// </summary>
        private static bool CheckInputParameters(FindGearedMotorByOrderNumberInput input)
        {
            if (string.IsNullOrEmpty(input.MotorOrderNumber)
                || OrderNumberOperations.IsBaseTypeOrderNumberValid(input.MotorOrderNumber) == false)
            {
                return false;
            }

            return true;
        }

        //offer elements that are requered for gear box vs geared motor decision for now we don't calculate with them.
        private static GearedMotorOrDriveSystemData CreateGearedMotorOrDriveSystemDataFromProductData(MotorProductData motorProductData, GearBoxProductData gearboxProductData,
            GearboxCategory gearboxCategory, Motor.DomainModel.MotorVoltageData voltageData, ManufacturerInfo manufacturerInfo)
        {
            (bool isCombinationPossible, string mergedShortOptions) = GearedMotorChecks.CanMotorAndGearBoxBeCombined(motorProductData, gearboxProductData);

            // If the two parts cannot be combined, the result carries null product data even when
            // a configuration was found.
            if (!isCombinationPossible)
            {
                return null;
            }

            var motorCompleteDimensioningData = new MotorCompleteDimensioningData(motorProductData, null, null, null, null, null,
                    new SZDouble(), new SZDouble(), null, null, null, null, null, null, null, null, null, null, null, null);

            // Builds a geared motor with both checks marked valid; calculated values stay empty
            // because this path reads only product data.
            return GearedMotorDataFactory.BuildGearedMotorData(new GearBox(gearboxProductData, null, null, 0), mergedShortOptions,
                null, motorCompleteDimensioningData, ValidationResult.Ok, ValidationResult.Ok,
                gearboxCategory, null, null, voltageData?.AssumedOrSelectedFreqConvSeriesInfo, manufacturerInfo);
        }
        #endregion
    }
}
