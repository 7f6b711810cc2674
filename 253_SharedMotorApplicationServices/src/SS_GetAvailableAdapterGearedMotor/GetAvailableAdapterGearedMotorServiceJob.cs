/*
 * Finds adapter-based alternatives to a selected geared motor. Execute validates the input, gets
 * the relevant voltage information and loads the reference motor for the base type. It then
 * gathers the relevant gearboxes and the adapters that fit them, and checks that the selected
 * gearbox is among them. From these it loads every geared motor the adapters allow and narrows a
 * second list to the motors that fit the selected gearbox's adapters. Both motor lists, the
 * gearbox data and the adapter map go to AdvancedGearedMotorOptimizing, whose six alternatives
 * become the result. A null result means the input was rejected or the optimizer returned null;
 * six null slots mean a lookup came back empty.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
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
namespace Shared.Motor.ApplicationServices.SS_GetAvailableAdapterGearedMotor
{
    /// <summary>
    /// Holds no per-request state; everything Execute needs comes from the input and the two
    /// injected services.
    /// </summary>
    public class GetAvailableAdapterGearedMotorServiceJob : ServiceJobExBase<GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult>
    {
        private readonly IDBAdapterForMotors _dbAdapterForMotors;
        private readonly IMotorVoltageDeterminator _motorVoltageDeterminator;
        public GetAvailableAdapterGearedMotorServiceJob(IServiceInfrastructure serviceInfrastructure,
                                                        IDBAdapterForMotors dbAdapterForMotors,
                                                        IMotorVoltageDeterminator motorVoltageDeterminator)
        : base(serviceInfrastructure)
        {
            _dbAdapterForMotors = dbAdapterForMotors;
            _motorVoltageDeterminator = motorVoltageDeterminator;
        }
        public override GetAvailableAdapterGearedMotorResult Execute(GetAvailableAdapterGearedMotorInput input, Shared.Common.ApplicationServices.Commons.Progress.CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            GetAvailableAdapterGearedMotorResult result = null;
            // A false check skips every lookup and leaves result null, which differs from the
            // six-null result returned by the early exits below.
            if (CheckInputParameter(input))
            {
                IMotorOrDriveSystemVoltageInformation optimizationVoltageInformation = _motorVoltageDeterminator.GetRelevantMotorVoltageInformation(input.MotorProductDataId.MotorBaseTypeId, input.ConverterDataProvider, cancelToken);
                if (optimizationVoltageInformation is null)
                {
                    // Without voltage information no motor query can run, so an empty result is
                    // returned at once.
                    return new GetAvailableAdapterGearedMotorResult(null, null, null, null, null, null);
                }
                MotorProductData highestEfficiencyMotor = _dbAdapterForMotors.GetMotorByConditions(input.MotorProductDataId.MotorBaseTypeId, optimizationVoltageInformation, input.DimensioningSpecifications.MotorDimSpecs, input.MotorPortfolioSettings.MotorSolution, cancelToken);
                // Covers both a missing motor and a motor without operational data; in either case
                // there is nothing to compare alternatives against.
                if (highestEfficiencyMotor?.IsOperationalDataAvailable != true)
                {
                    return new GetAvailableAdapterGearedMotorResult(null, null, null, null, null, null);
                }

                // The ProductFilterSettings is built from three empty criteria lists, so it adds
                // no selection, range or text criteria to the gearbox query.
                List<GearBoxProductWithReducedData> relevantGearboxes = _dbAdapterForMotors.GetRelevantGearboxesWithReducedData(
                    new ProductFilterSettings(new List<SelectionFilterCriteria>(), new List<RangeFilterCriteria>(), new List<PureTextFilterCriteria>()),
                    input.DimensioningSpecifications,
                    input.MotorPortfolioSettings
                );
                // Distinct drops repeated gearbox ids before the adapter lookup and the membership
                // test below.
                List<string> relevantGearboxIds = relevantGearboxes.Select(gb => gb.GeneralData.Id).Distinct().ToList();

                Dictionary<string, List<GearBoxAdapterProductData>> relevantAdaptersPerGearboxId = _dbAdapterForMotors.GetGearboxAdaptersMatchingToGearboxIDs(relevantGearboxIds, cancelToken);

                // The selected gearbox is looked up by full order number, mounting position and
                // lubricant type. The search ends with an empty result if it is not found or falls
                // outside the relevant gearbox ids.
                GearBoxProductData selectedGearbox = _dbAdapterForMotors.GetGearBoxByFullOrderNo(input.MotorProductDataId.GearboxFullOrderNo, input.DimensioningSpecifications.GearedSpecificDimSpecs.MountingPosition, input.DimensioningSpecifications.MotorDimSpecs.GearLubricantType);
                if (selectedGearbox == null)
                {
                    return new GetAvailableAdapterGearedMotorResult(null, null, null, null, null, null);
                }

                if (!relevantGearboxIds.Contains(selectedGearbox.GeneralData.Id))
                {
                    return new GetAvailableAdapterGearedMotorResult(null, null, null, null, null, null);
                }
                GearBoxProductWithReducedData selectedGearboxWithReducedData = GearBoxProductWithReducedData.CreateFrom(selectedGearbox);

                // Matches are derived from the adapters of all relevant gearboxes, so
                // relevantGearedMotors is queried for motors fitting any of them, not only the
                // selected gearbox.
                IReadOnlyDictionary<string, List<string>> gearboxMatches = GearedMotorMatches.DetermineMatchingArtnums(relevantAdaptersPerGearboxId);
                List<MotorProductData> relevantGearedMotors = _dbAdapterForMotors.GetRelevantGearedMotors(optimizationVoltageInformation, gearboxMatches, new ProductFilterSettings(new List<SelectionFilterCriteria>(), new List<RangeFilterCriteria>(), new List<PureTextFilterCriteria>()), input.DimensioningSpecifications.MotorDimSpecs, input.MotorPortfolioSettings, input.StandardSupplySystem, cancelToken);

                // Builds a map holding only the selected gearbox's adapters. If that gearbox has
                // no adapter entry, the map stays empty, yields no keys, and filteredGearedMotors
                // ends up empty.
                Dictionary<string, List<GearBoxAdapterProductData>> adaptersSelectedPerGearbox = new();
                if (relevantAdaptersPerGearboxId.TryGetValue(selectedGearboxWithReducedData.GeneralData.Id, out List<GearBoxAdapterProductData> adaptersSelectedGearbox))
                {
                    adaptersSelectedPerGearbox.Add(selectedGearbox.GeneralData.Id, adaptersSelectedGearbox);
                }
                var matchingArtnumSelectedGearbox = GearedMotorMatches.DetermineMatchingArtnums(adaptersSelectedPerGearbox);

                // Keeps a motor when its order number is mergeable with any key matched for the
                // selected gearbox. relevantGearedMotors is passed on unfiltered alongside this
                // list.
                List<MotorProductData> filteredGearedMotors = relevantGearedMotors.FindAll(x => matchingArtnumSelectedGearbox.Keys.Any(y => OrderNumberOperations.IsMergeable(y, x.OrderNumberAndShortOptionsMerged.OrderNumber)));

                // The optimizer strategy is chosen by the portfolio's motor solution.
                IGearedMotorOptimizer motorOptimizer = GearedMotorOptimizerFactory.GetMotorOptimizer(input.MotorPortfolioSettings.MotorSolution);
                // A missing efficiency class in the specifications is passed as
                // EfficiencyClass.Any.
                AlternativeAdapterGearedMotors alternativeGearedMotors = new AdvancedGearedMotorOptimizing(motorOptimizer, input.AxisDataForMotors).GetAlternativeAdapterGearedMotors(highestEfficiencyMotor, input.DimensioningSpecifications.MotorDimSpecs.EfficiencyClass ?? EfficiencyClass.Any, filteredGearedMotors, relevantGearedMotors, selectedGearboxWithReducedData, relevantGearboxes, relevantAdaptersPerGearboxId);

                if (alternativeGearedMotors != null)
                {
                    result = new GetAvailableAdapterGearedMotorResult(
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
        /// Returns false when the input cannot be answered, so Execute returns null, and throws for
        /// a malformed input. A null input or null product id gives false. Missing dimensioning
        /// specifications or portfolio settings throw.
        /// </summary>
        private static bool CheckInputParameter(GetAvailableAdapterGearedMotorInput input)
        {
            if (null == input?.MotorProductDataId)
            {
                return false;
            }

            if (null == input.DimensioningSpecifications)
            {
                // The string nameof(input) goes in as the exception message, not as a parameter
                // name.
                throw new ArgumentException(nameof(input));
            }

            if (null == input.MotorPortfolioSettings)
            {
                throw new ArgumentException(nameof(input));
            }

            // When a pole-speed frequency is given, a motor solution treated as servo is
            // contradictory and throws. Without a frequency, an undefined MotorSolution value or
            // MainsMotorAtConverter gives false.
            long? frequency = input.DimensioningSpecifications.MotorDimSpecs.PoleSpeedFrequency?.GetMotorFrequencySelection();
            if (frequency is not null)
            {
                if (input.MotorPortfolioSettings.MotorSolution.IsTreatedAsServo())
                    throw new ArgumentException(nameof(input));
            }
            else
            {
                if (!Enum.IsDefined(input.MotorPortfolioSettings.MotorSolution))
                {
                    return false;
                }

                if (MotorSolution.MainsMotorAtConverter == input.MotorPortfolioSettings.MotorSolution)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
