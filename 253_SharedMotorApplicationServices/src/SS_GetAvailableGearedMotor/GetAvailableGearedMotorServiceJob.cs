/*
 * Finds alternatives to a selected geared motor by matching motors directly to gearboxes, without
 * adapters. Execute validates the input, gets voltage information, and loads the reference motor
 * and the selected gearbox. It restricts the relevant gearboxes to the selected gearbox's series
 * and requires the selected gearbox to be among them. Motors matching any of those gearboxes form
 * the relevant list, and those matching the selected gearbox alone form the filtered list. Both
 * lists go to AdvancedGearedMotorOptimizing, whose six alternatives fill the result. A null result
 * means rejected input or a null optimizer result; six null slots mean a lookup failed.
 */
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Motor.ApplicationServices.SS_GetAvailableGearedMotor;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.GearedMotorOptimization;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorVoltage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
namespace Shared.Motor.ApplicationServices.SS_GetAvailableGearedMotor
{
    public class GetAvailableGearedMotorServiceJob : ServiceJobExBase<GetAvailableGearedMotorInput, GetAvailableGearedMotorResult>
    {
        private readonly IDBAdapterForMotors _dbAdapterForMotors;
        private readonly IMotorVoltageDeterminator _motorVoltageDeterminator;
        public GetAvailableGearedMotorServiceJob(IServiceInfrastructure serviceInfrastructure,
                                                 IDBAdapterForMotors dbAdapterForMotors,
                                                 IMotorVoltageDeterminator motorVoltageDeterminator)
        : base(serviceInfrastructure)
        {
            _dbAdapterForMotors = dbAdapterForMotors;
            _motorVoltageDeterminator = motorVoltageDeterminator;
        }
        public override GetAvailableGearedMotorResult Execute(GetAvailableGearedMotorInput input, Shared.Common.ApplicationServices.Commons.Progress.CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            GetAvailableGearedMotorResult result = null;
            if (CheckInputParameter(input))
            {
                IMotorOrDriveSystemVoltageInformation optimizationVoltageInformation = _motorVoltageDeterminator.GetRelevantMotorVoltageInformation(input.MotorProductDataId.MotorBaseTypeId, input.ConverterDataProvider, cancelToken);
                if (optimizationVoltageInformation is null)
                {
                    return new GetAvailableGearedMotorResult(null, null, null, null, null, null);
                }
                MotorProductData highestEfficiencyMotor = _dbAdapterForMotors.GetMotorByConditions(input.MotorProductDataId.MotorBaseTypeId, optimizationVoltageInformation, input.DimensioningSpecifications.MotorDimSpecs, input.MotorPortfolioSettings.MotorSolution, cancelToken);
                // There is nothing to compare against when the motor is missing or lacks
                // operational data, so an empty result is returned.
                if (highestEfficiencyMotor?.IsOperationalDataAvailable != true)
                {
                    return new GetAvailableGearedMotorResult(null, null, null, null, null, null);
                }

                // The selected gearbox is resolved before the gearbox query because its series is
                // used to narrow that query.
                GearBoxProductData matchingSelectedGearbox = _dbAdapterForMotors.GetGearBoxByFullOrderNo(input.MotorProductDataId.GearboxFullOrderNo, input.DimensioningSpecifications.GearedSpecificDimSpecs.MountingPosition, input.DimensioningSpecifications.MotorDimSpecs.GearLubricantType);
                if (matchingSelectedGearbox == null)
                {
                    return new GetAvailableGearedMotorResult(null, null, null, null, null, null);
                }
                GearBoxProductWithReducedData gearBoxProductWithReducedData = GearBoxProductWithReducedData.CreateFrom(matchingSelectedGearbox);

                // Intersecting with the portfolio's series keeps the narrowing within what the
                // portfolio allows. For example, portfolio series {3, 5, 7} with the selected
                // gearbox in series 5 gives {5}, while a selected series 9 gives an empty list.
                List<int> selectedGearBoxSeriesId = new() { (int)matchingSelectedGearbox.GeneralData.SeriesId };
                List<int> filteredGearboxSeries = input.MotorPortfolioSettings.GearboxSeries.Intersect(selectedGearBoxSeriesId).ToList();

                // The narrowed settings are used for this gearbox query only; the motor query
                // below is given input.MotorPortfolioSettings itself.
                List<GearBoxProductWithReducedData> relevantGearboxes = _dbAdapterForMotors.GetRelevantGearboxesWithReducedData(
                    new ProductFilterSettings(new List<SelectionFilterCriteria>(), new List<RangeFilterCriteria>(), new List<PureTextFilterCriteria>()),
                    input.DimensioningSpecifications,
                    input.MotorPortfolioSettings.CloneAndReplaceGearboxSeries(filteredGearboxSeries)
                );

                // Contains relies on GearBoxProductWithReducedData's equality; a selected gearbox
                // outside the narrowed set ends the search with an empty result.
                if (!relevantGearboxes.Contains(gearBoxProductWithReducedData))
                {
                    return new GetAvailableGearedMotorResult(null, null, null, null, null, null);
                }

                // Unlike the adapter search, the matches come straight from the gearboxes, with no
                // adapter lookup.
                IReadOnlyDictionary<string, List<string>> gearboxMatches = GearedMotorMatches.DetermineMatchingArtnums(relevantGearboxes);
                List<MotorProductData> relevantGearedMotors = _dbAdapterForMotors.GetRelevantGearedMotors(optimizationVoltageInformation, gearboxMatches, new ProductFilterSettings(new List<SelectionFilterCriteria>(), new List<RangeFilterCriteria>(), new List<PureTextFilterCriteria>()), input.DimensioningSpecifications.MotorDimSpecs, input.MotorPortfolioSettings, input.StandardSupplySystem, cancelToken);

                // A one-element list holding the selected gearbox yields the keys that fit that
                // gearbox alone. Motors whose order number is mergeable with any of those keys
                // form filteredGearedMotors.
                var matchingArtnumSelectedGearbox = GearedMotorMatches.DetermineMatchingArtnums(new List<GearBoxProductData>() { matchingSelectedGearbox });
                List<MotorProductData> filteredGearedMotors = relevantGearedMotors.FindAll(x => matchingArtnumSelectedGearbox.Keys.Any(y => OrderNumberOperations.IsMergeable(y, x.OrderNumberAndShortOptionsMerged.OrderNumber)));

                IGearedMotorOptimizer motorOptimizer = GearedMotorOptimizerFactory.GetMotorOptimizer(input.MotorPortfolioSettings.MotorSolution);
                // A missing efficiency class is passed as EfficiencyClass.Any. The optimizer
                // receives the filtered and the full motor lists, plus the selected and the
                // relevant gearboxes.
                AlternativeGearedMotors alternativeGearedMotors = new AdvancedGearedMotorOptimizing(motorOptimizer, input.AxisDataForMotors).GetAlternativeGearedMotors(highestEfficiencyMotor, input.DimensioningSpecifications.MotorDimSpecs.EfficiencyClass ?? EfficiencyClass.Any, filteredGearedMotors, relevantGearedMotors, gearBoxProductWithReducedData, relevantGearboxes);

                if (alternativeGearedMotors != null)
                {
                    result = new GetAvailableGearedMotorResult(
                        alternativeGearedMotors.AlternativeWithHigherGearboxRatio,
                        alternativeGearedMotors.AlternativeWithLowerGearboxRatio,
                        alternativeGearedMotors.AlternativeWithBiggerGearbox,
                        alternativeGearedMotors.AlternativeWithSmallerGearbox,
                        alternativeGearedMotors.AlternativeWithBiggerMotor,
                        alternativeGearedMotors.AlternativeWithSmallerMotor);
                }
            }

            return result;
        }

        /// <summary>
        /// False means Execute returns null; a throw means the input is malformed. A null input or
        /// null product id gives false. Missing motor or geared-specific dimensioning
        /// specifications, or missing portfolio settings, throw ArgumentNullException with
        /// parameter name "input".
        /// </summary>
        private static bool CheckInputParameter(GetAvailableGearedMotorInput input)
        {
            if (null == input?.MotorProductDataId)
            {
                return false;
            }

            if (null == input.DimensioningSpecifications?.MotorDimSpecs || null == input.DimensioningSpecifications?.GearedSpecificDimSpecs)
            {
                throw new ArgumentNullException(nameof(input));
            }

            if (null == input.MotorPortfolioSettings)
            {
                throw new ArgumentNullException(nameof(input));
            }

            // A pole-speed frequency combined with a solution treated as servo throws. Without a
            // frequency, an undefined MotorSolution value gives false. Unlike the adapter job's
            // check, MainsMotorAtConverter is not rejected here.
            long? frequency = input.DimensioningSpecifications.MotorDimSpecs.PoleSpeedFrequency?.GetMotorFrequencySelection();
            if (frequency is not null)
            {
                if (input.MotorPortfolioSettings.MotorSolution.IsTreatedAsServo())
                    throw new ArgumentException("Invalid Combination: PoleSpeedFrequency not NULL for servo/spindle motor");
            }
            else
            {
                if (!Enum.IsDefined(input.MotorPortfolioSettings.MotorSolution))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
