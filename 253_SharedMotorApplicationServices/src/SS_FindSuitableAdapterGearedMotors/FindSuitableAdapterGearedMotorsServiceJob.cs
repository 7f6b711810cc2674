/*
 * Finds motor and gearbox combinations joined by an adapter that meet a geared drive's
 * dimensioning specifications, and returns at most 50 of them as flat result records. Execute
 * validates the input, works out candidate motor voltages, and gathers gearboxes, their adapters,
 * matching motors, brakes and converter combinations from the database. It then sorts those
 * products and hands them to a dimensioning strategy chosen by the input. The strategy's matches
 * are sorted again, cut to length and mapped to result records. Every exit returns a result
 * carrying the same context flags, and an empty list stands for "nothing found" or "input
 * unusable".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.Sizer.Significance;
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors.Strategies;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorSorting;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors
{
    public class FindSuitableAdapterGearedMotorsServiceJob : ServiceJobExBase<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult>
    {
        /// <summary>
        /// Injected collaborators, set once in the constructor and read by the helper methods
        /// below; the motor adapter serves gearbox, adapter, motor, thermal and brake queries,
        /// while the system-constraint adapter is used only for converter combinations.
        /// </summary>
        public IDBAdapterForMotors DbAdapterForMotor { get; }
        public IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; }
        public IDBAdapterForSysConstr DbAdapterForSysConstraints { get; }
        public IHydraCalculator HydraCalculator { get; }
        public IGearboxChecksFactory GearboxChecksFactory { get; }
        public IMotorCurveDataProvider MotorCurveDataProvider { get; }
        public IDeraterFactoryProvider DeraterFactoryProvider { get; }
        public IMotorDimSpecChecks4FindSuitable MotorDimSpecChecks4FindSuitable { get; }
        public IGearboxDimSpecChecks4FindSuitable GearboxDimSpecChecks4FindSuitable { get; }
        public IMotorVoltageDeterminator MotorVoltageDeterminator { get; }

        /// <summary>
        /// Stores each dependency as given, with no null checks, so a missing dependency only shows
        /// up when the step that uses it runs.
        /// </summary>
        public FindSuitableAdapterGearedMotorsServiceJob(
            IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForMotors dbAdapterForMotor,
            IDBAdapterForMotorSeries dbAdapterForMotorSeries,
            IDBAdapterForSysConstr dbAdapterForSysConstraints,
            IHydraCalculator hydraCalculator,
            IGearboxChecksFactory gearboxChecksFactory,
            IMotorCurveDataProvider motorCurveDataProvider,
            IDeraterFactoryProvider deraterFactoryProvider,
            IMotorDimSpecChecks4FindSuitable motorDimSpecChecks4FindSuitable,
            IGearboxDimSpecChecks4FindSuitable gearboxDimSpecChecks4FindSuitable,
            IMotorVoltageDeterminator motorVoltageDeterminator
        )
            : base(serviceInfrastructure)
        {
            DbAdapterForMotor = dbAdapterForMotor;
            DbAdapterForMotorSeries = dbAdapterForMotorSeries;
            DbAdapterForSysConstraints = dbAdapterForSysConstraints;
            HydraCalculator = hydraCalculator;
            GearboxChecksFactory = gearboxChecksFactory;
            MotorCurveDataProvider = motorCurveDataProvider;
            DeraterFactoryProvider = deraterFactoryProvider;
            MotorDimSpecChecks4FindSuitable = motorDimSpecChecks4FindSuitable;
            GearboxDimSpecChecks4FindSuitable = gearboxDimSpecChecks4FindSuitable;
            MotorVoltageDeterminator = motorVoltageDeterminator;
        }


        /// <summary>
        /// Runs the whole search and reports progress and cancellation through the given reporter
        /// and token; cancellation surfaces as an exception from ThrowIfCancellationRequested
        /// rather than as a partial result.
        /// </summary>
        public override FindSuitableAdapterGearedMotorsResult Execute(
            FindSuitableAdapterGearedMotorsInput input,
            CancelableProgress<int> progress,
            CancellationToken cancelToken)
        {
            // Stays null unless the dimensioning step finds at least one match, and the final
            // return turns null into an empty result.
            FindSuitableAdapterGearedMotorsResult result = null;

            (bool converterSeriesSelected, bool motorSeriesSelected, bool gearboxSeriesSelected) = 
                SelectedSeriesChecker.WereSeriesSelectedInPortfolio(
                                        input?.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.MotorSeries,
                                        input?.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.GearboxSeries,
                                        input?.AuxiliaryInterfaces?.ConverterDataProvider);

            // Computed with null-conditional access before validation, so the context flags exist
            // even when the input is null or incomplete and can be returned with the empty result.
            bool anyMissingDimSpecs = AreAnyDimSpecsMissing(input?.AuxiliaryInterfaces, input?.PortfolioAndDimSpecSettings?.MotorDimensioningSpecifications);

            // The series flags are negated, so each true value means the user selected nothing in
            // that portfolio; for example no gearbox series selected but motor and converter
            // series selected gives (false, false, true, missing-dimspecs).
            ContextFlagsForFindSuitableServices contextFlags =
                new ContextFlagsForFindSuitableServices(!converterSeriesSelected, !motorSeriesSelected, !gearboxSeriesSelected, anyMissingDimSpecs);


            // A false check skips all database work and returns an empty result at the end; some
            // invalid combinations instead throw from inside the check.
            if (CheckInputParameter(input))
            {
                var progressReporter = new ProgressReporter(progress, cancelToken);
                
                // May be null when no load provider is set; the strategy factory later treats a
                // null load set as having no loads.
                AllLoadsAtStage loadDataAtFirstLevel = 
                    input?.LoadRelatedData?.LoadDataProvider?.GetMostAsymmetricLoadData(null, null, null, null, false);


                // Worked out before any database query because the motor query and the
                // dimensioning strategy both need the voltage candidates.
                MotorVoltageData4SearchServices motorVoltageDataCandidate = CalculateMotorVoltageData(input);

                // Without any voltage data no motor can be rated, so this exits early with an
                // empty list and skips the final ReportReady call.
                if (!motorVoltageDataCandidate.HasAnyVoltageData)
                {
                    return new FindSuitableAdapterGearedMotorsResult(new List<AdapterGearedMotorBasetype>(),
                       contextFlags);
                }

                // Bundles the general motor dimensioning specs with the geared-specific ones;
                // DetermineAdapterGearedMotors builds an equal bundle again from the same input.
                var searchSpecs =
                    new GearedDimensioningSpecifications(input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                                                        input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs);

                // A null series id becomes -1, which GatherConverterInfos reads as "no converter
                // series", and it then skips the converter combination lookup.
                int converterSeriesId = input.AuxiliaryInterfaces.ConverterDataProvider.GetConverterSeriesIdForCombination() ?? -1;
                var potentialProducts = GatherRequiredProducts(input.FilterAndSortingSettings.ProductFilterSettings,
                                                               searchSpecs,
                                                               input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                                                               converterSeriesId,
                                                               loadDataAtFirstLevel,
                                                               motorVoltageDataCandidate,
                                                               input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem,
                                                               progressReporter,
                                                               cancelToken);

                // Unpacks the gathered tuple into locals; the brakes, adapters and converter
                // combinations go to dimensioning unchanged, and only gearboxes and motors are
                // re-sorted.
                IReadOnlyList<GearBoxProductData> gearBoxes = potentialProducts.gearBoxes;
                Dictionary<string, List<GearBoxAdapterProductData>> gearBoxAdapters = potentialProducts.gearBoxAdapters;
                IReadOnlyList<MotorProductDataWithThermalParameter> motorsWithThermalParams = potentialProducts.motors;
                IReadOnlyList<MechanicalBrakeProductData> mechanicalBrakes = potentialProducts.mechanicalBrakes;
                IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> motorFreqConvSeriesCombinationsForCurrentMotorSeries
                                                                                            = potentialProducts.converterInfos;

                // Stops between the database gathering and the sorting step if cancellation was
                // requested while the queries ran.
                cancelToken.ThrowIfCancellationRequested();

                // The order set here is the order in which the strategy receives gearboxes and
                // motors, separate from the final result sort in FinalizeResultList.
                var sortedProducts = SortProducts(gearBoxes,
                                                  motorsWithThermalParams,
                                                  input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                                                  input.FilterAndSortingSettings.SortingCriteria);

                IReadOnlyList<GearBoxProductData> gearBoxesSorted = sortedProducts.gearBoxes;
                IReadOnlyList<MotorProductDataWithThermalParameter> motorsWithThermalParamsSorted = sortedProducts.motors;

                // The products are regrouped into a tuple in a different order from the one
                // GatherRequiredProducts returned, with motors first, to match the parameter of
                // DetermineAdapterGearedMotors.
                IReadOnlyList<AdapterGearedMotorData> gearedMotorData =
                                        DetermineAdapterGearedMotors(input,
                                                                     loadDataAtFirstLevel,
                                                                     motorVoltageDataCandidate,
                                                                     (motorsWithThermalParamsSorted,
                                                                      gearBoxesSorted,
                                                                      gearBoxAdapters,
                                                                      mechanicalBrakes,
                                                                      motorFreqConvSeriesCombinationsForCurrentMotorSeries),
                                                                     progressReporter,
                                                                     cancelToken);

                // Checked again before building results so that a cancellation during dimensioning
                // is never followed by result mapping.
                cancelToken.ThrowIfCancellationRequested();
                // An empty match list leaves result null, which the final line replaces with an
                // empty list carrying the same flags.
                if (gearedMotorData.Count > 0)
                {
                    result = FinalizeResultList(input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                                                input.FilterAndSortingSettings.SortingCriteria,
                                                gearedMotorData,
                                                contextFlags);
                }

                // Signals completion only on the path where the search actually ran.
                progressReporter.ReportReady();
            }

            return result ?? new FindSuitableAdapterGearedMotorsResult(new List<AdapterGearedMotorBasetype>(), contextFlags);
        }

        /// <summary>
        /// Relies on CheckInputParameter having confirmed that PortfolioAndDimSpecSettings and
        /// MotorPortfolioSelectionSettings are not null, since both are dereferenced directly here.
        /// </summary>
        private MotorVoltageData4SearchServices CalculateMotorVoltageData(FindSuitableAdapterGearedMotorsInput input)
        {
            MotorVoltageData4SearchServices motorVoltageDataCandidate;

            motorVoltageDataCandidate =
                MotorVoltageDeterminator.CalculateMotorVoltageData4SearchService(
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSeries,
                    input.AuxiliaryInterfaces.ConverterDataProvider);

            return motorVoltageDataCandidate;
        }

        /// <summary>
        /// Null-tolerant so that Execute can call it before validation; it is also the last gate in
        /// CheckInputParameter, so a missing or invalid control mode both sets the context flag and
        /// ends the search.
        /// </summary>
        private static bool AreAnyDimSpecsMissing(Common.ApplicationServiceInputs.AuxiliaryInterfaces interfaces,
                                                  MotorDimensioningSpecifications motorDimSpecs)
        {
            return CommonFunctions.IsControlModeInputMissingOrInvalid(interfaces?.AxisData,
                                                                      motorDimSpecs?.SelectedControlMode);
        }


        /// <summary>
        /// Returns false for a missing section so Execute falls back to an empty result, but throws
        /// ArgumentException for a missing AmbientConditions block and for a pole-speed frequency
        /// set on a motor solution treated as servo.
        /// </summary>
        private static bool CheckInputParameter(FindSuitableAdapterGearedMotorsInput input)
        {
            if (input == null)
            {
                return false;
            }

            //checking all the params in general
            if (input.PortfolioAndDimSpecSettings == null)
            {
                return false;
            }

            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings == null)
            {
                return false;
            }

            if (input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications == null)
            {
                return false;
            }

            if (input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs == null)
            {
                return false;
            }

            if (input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages == null)
            {
                return false;
            }

            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions == null)
            {
                throw new ArgumentException(@"input");
            }

            // The frequency selection is cast to a nullable long only to test whether a pole-speed
            // frequency was given at all; its value is not used further.
            long? motorFrequency = (long?)(input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.PoleSpeedFrequency?.GetMotorFrequencySelection());

            if (motorFrequency != null)
            {
                // With a frequency given, any motor solution for which IsTreatedAsServo returns
                // true is rejected by exception.
                if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution.IsTreatedAsServo())
                {
                    throw new ArgumentException(
                            "Invalid Combination: DimSpecs.MotorDimensioningSpecifications.PoleSpeedFrequency not NULL for servo/spindle motor");
                }
            }
            else
            {
                // Without a frequency, an undefined enum value or exactly MotorSolution.Servo
                // makes the input unusable; other servo-like solutions pass this branch.
                if (!Enum.IsDefined(input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution)) //no menu number
                {
                    return false;
                }
                else if (MotorSolution.Servo == input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution) 
                {
                    return false;
                }
            }

            // Runs last, so the structural checks above decide first and this only rejects
            // otherwise well-formed input whose control-mode input is missing or invalid.
            if (AreAnyDimSpecsMissing(input.AuxiliaryInterfaces,
                                      input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications))
            {
                return false;
            }

            return true;
        }

        #region ExcutionAlgorithm
        /// <summary>
        /// Loads all candidate products in a dependent order: gearboxes first, then the adapters
        /// fitting those gearboxes, then motors restricted by the adapter mapping, then brakes and
        /// converter combinations for the surviving motors.
        /// </summary>
        private (IReadOnlyList<GearBoxProductData> gearBoxes,
                    Dictionary<string, List<GearBoxAdapterProductData>> gearBoxAdapters,
                    IReadOnlyList<MotorProductDataWithThermalParameter> motors,
                    IReadOnlyList<MechanicalBrakeProductData> mechanicalBrakes,
                    IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> converterInfos)
                GatherRequiredProducts(ProductFilterSettings productFilters,
                                                                        GearedDimensioningSpecifications dimSpecs,
						                                                MotorPortfolioSelectionSettings portfolioSettings,
                                                                        int selectedOrAssumedFcSeriesId,
                                                                        AllLoadsAtStage loads,
                                                                        MotorVoltageData4SearchServices motorVoltageHelper,
                                                                        StandardSupplySystem standardSupplySystem,
                                                                        ProgressReporter progressReporter,
                                                                        CancellationToken cancelToken)
        {
            // Together with the later steps, this method and GatherConverterInfos advance the
            // progress by 26 units in total, whatever the query results are.
            progressReporter.StepForwardBy(1);


            // Gearboxes are queried with the product filters, specs, loads and portfolio settings,
            // and their ids drive every later lookup in this method.
            var gearBoxes = GearBoxQueryHelper.QueryGearboxProducts(DbAdapterForMotor,
                                                                   productFilters,
                                                                   dimSpecs,
                                                                   loads,
                                                                   portfolioSettings);

            progressReporter.StepForwardBy(5);

            // Several gearbox records can share a general id, so ids are de-duplicated before the
            // adapter lookup; for example ids [7, 7, 9] become [7, 9].
            var matchingGearboxIds = gearBoxes.Select(gb => gb.GeneralData.Id).Distinct().ToList();

            // Adapters come back grouped under a string key, which DetermineMatchingArtnums turns
            // into the article numbers of motors that fit each gearbox.
            Dictionary<string, List<GearBoxAdapterProductData>> gearBoxAdapters =
                DbAdapterForMotor.GetGearboxAdaptersMatchingToGearboxIDs(matchingGearboxIds, cancelToken);
            progressReporter.StepForwardBy(5);

            IReadOnlyDictionary<string, List<string>> motorArtnumForGearboxId = GearedMotorMatches.DetermineMatchingArtnums(gearBoxAdapters);
            progressReporter.StepForwardBy(5);

            // The gearbox-to-article-number map is passed into the motor query together with the
            // voltage information, filters and loads, so the motor set depends on the gearboxes
            // found above.
            IReadOnlyList<MotorProductData> motorsCandidates
                        = GearedMotorQueryHelper.DeterminePossibleMotorProducts(                    DbAdapterForMotor,
                                                                                                    motorVoltageHelper.GetMotorVoltageInformation(),
                                                                                                    productFilters,
                                                                                                    dimSpecs,
                                                                                                    portfolioSettings,
                                                                                                    standardSupplySystem,
                                                                                                    loads,
                                                                                                    cancelToken,
                                                                                                    motorArtnumForGearboxId);
            // Checked right after the motor query so a long query is not followed by the
            // efficiency filter and thermal lookup.
            cancelToken.ThrowIfCancellationRequested();


            // The efficiency class from the dimensioning specs is applied to the queried motors
            // here, after the database query.
            motorsCandidates = CommonFunctions.ApplyEfficiencyClassFilter(dimSpecs.MotorDimSpecs.EfficiencyClass, motorsCandidates);

            // Thermal parameters are attached only to the motors that passed the efficiency
            // filter.
            IReadOnlyList<MotorProductDataWithThermalParameter> motorsWithThermalParams =
                        GearedMotorQueryHelper.GetThermalParameterForMotors(DbAdapterForMotor, motorsCandidates);

            progressReporter.StepForwardBy(5);

            // Starts as an empty list so the strategy never receives null when no brake is needed.
            IReadOnlyList<MechanicalBrakeProductData> mechanicalBrake = new List<MechanicalBrakeProductData>();
            // A null BrakeRequired counts as No; any value other than No loads the full brake
            // list.
            if (dimSpecs.MotorDimSpecs.BrakeRequired.GetValueOrDefault(BrakeRequired.No) != BrakeRequired.No)
            {
                mechanicalBrake = DbAdapterForMotor.GetAllMechanicalBrakes();
            }

            // Runs on the final motor list so that converter combinations are looked up only for
            // motors that can still be chosen.
            var motorFreqConvSeriesCombinationsForMotorSeries = GatherConverterInfos(selectedOrAssumedFcSeriesId,
                                                                                     motorsWithThermalParams,
                                                                                     motorVoltageHelper,
                                                                                     progressReporter);

            return (gearBoxes, gearBoxAdapters, motorsWithThermalParams, mechanicalBrake, motorFreqConvSeriesCombinationsForMotorSeries);
        }

        /// <summary>
        /// Returns combinations keyed by an int, taken from the system-constraint adapter for the
        /// given converter series id.
        /// </summary>
        private IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> 
                GatherConverterInfos(int selectedOrAssumedFcSeriesId,
                                     IReadOnlyList<MotorProductDataWithThermalParameter> motorProductsWithThermalParams,
                                     MotorVoltageData4SearchServices motorVoltageHelper,
                                     ProgressReporter progressReporter)
        {
            // Stays empty when the id is -1, the value Execute uses when the converter provider
            // gives no series.
            IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> motorFreqConvSeriesCombinationsForCurrentMotorSeries =
                                                   new Dictionary<int, List<MotorFreqConvCombinationData>>();
            if (selectedOrAssumedFcSeriesId != -1)
            {
                motorFreqConvSeriesCombinationsForCurrentMotorSeries =
                        GearedMotorQueryHelper.GetSystemCombinations4EachMotorSeries(DbAdapterForSysConstraints,
                        selectedOrAssumedFcSeriesId,
                        motorProductsWithThermalParams);
            }
            // The step is reported even when the lookup is skipped, keeping the progress total the
            // same on both paths.
            progressReporter.StepForwardBy(5);
            return motorFreqConvSeriesCombinationsForCurrentMotorSeries;
        }

        /// <summary>
        /// Orders products before dimensioning, so the strategy tries smaller gearboxes and the
        /// preferred motors first.
        /// </summary>
        private (IReadOnlyList<GearBoxProductData> gearBoxes, IReadOnlyList<MotorProductDataWithThermalParameter> motors)
                SortProducts( IReadOnlyList<GearBoxProductData> gearBoxes,
                               IReadOnlyList<MotorProductDataWithThermalParameter> motorsWithThermalParams,
                               MotorPortfolioSelectionSettings portfolioSettings,
                               SortingCriteria sortingCriteria)
        {
            // Gearboxes are ordered by size index, then stage count, then ratio, then continuous
            // output torque; a gearbox without a size index compares as null and sorts ahead of
            // those with one.
            var sortedGearBoxes = gearBoxes.OrderBy(gb => gb.GeneralData.SizeIndex?.Value)
                                           .ThenBy(gb => gb.MechanicalData.Stages)
                            .ThenBy(gb => gb.MechanicalData.Ratio)
                            .ThenBy(gb => gb.MechanicalData.OutputTorqueContinuous.Value).ToList();

            // Motors use the same sort builder as the final results, here with the input's sorting
            // criteria and isDriveSystem set to false.
            var sortedMotors = MotorListSortFactory.BuildMotorListSort(portfolioSettings, isDriveSystem: false).Sort(sortingCriteria, motorsWithThermalParams).ToList();

            return (gearBoxes: sortedGearBoxes, motors: sortedMotors);
        }


        /// <summary>
        /// Builds the checks, filter applicator and speed-utilization dependencies, picks a
        /// dimensioning strategy and passes everything to it; the strategy produces all matches,
        /// and this method only wires up its inputs.
        /// </summary>
        private IReadOnlyList<AdapterGearedMotorData> DetermineAdapterGearedMotors(
            FindSuitableAdapterGearedMotorsInput input,
            AllLoadsAtStage loadsOnGearboxOutput,
            MotorVoltageData4SearchServices motorVoltageHelper,
            (IReadOnlyList<MotorProductDataWithThermalParameter> motors,
             IReadOnlyList<GearBoxProductData> gearBoxes,
             Dictionary<string, List<GearBoxAdapterProductData>> gearBoxAdapters,
             IReadOnlyList<MechanicalBrakeProductData> mechanicalBrakes,
             IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> converterInfos) productsTuple,
            ProgressReporter progressReporter,
            CancellationToken cancelToken)
        {
            // Wraps the user's product filters so that the strategy can apply them to each
            // combination it forms.
            var filterApplicator = new FilterApplicator4Find(input.FilterAndSortingSettings.ProductFilterSettings);

            // The gearbox checks depend on the geared-specific specs, the portfolio settings and
            // the load provider, so they are created per run.
            IGearboxChecks gearboxChecks =
                GearboxChecksFactory.GetGearboxCheck(input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs,
                                                     input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                                                     input.LoadRelatedData.LoadDataProvider);

            // Only the motor-series adapter, the motor adapter and the power-cable provider are
            // supplied; the other two slots are passed as null.
            var speedUtilizationDependencies = new SpeedUtilizationDependencies(null,
                                                                                DbAdapterForMotorSeries,
                                                                                DbAdapterForMotor,
                                                                                null,
                                                                                input.AuxiliaryInterfaces.PowerCableInfoProvider);

            // The strategy is chosen by the optimal-ratio-only setting and by whether at least one
            // load exists; a null load set counts as having no load.
            IAdapterGearedMotorDimensionStrategy dimensioningStrategy =
                AdapterGearedMotorDimensioningStrategyFactory.CreateStrategy(input.FilterAndSortingSettings.OptimalRatioOnly,
                                                                             loadsOnGearboxOutput?.HasAtLeastOneLoad() ?? false,
                                                                             gearboxChecks,
                                                                             filterApplicator,
                                                                             HydraCalculator,
                                                                             speedUtilizationDependencies);

            // Rebuilt from the same two spec objects as in Execute, so both hold the same values.
            var searchSpecs = new GearedDimensioningSpecifications(input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                                                                   input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs);

            // Only an explicit Yes sets the brake flag; a value that is neither No nor Yes still
            // loaded brakes in GatherRequiredProducts but gives false here.
            bool brakeRequired = searchSpecs.MotorDimSpecs.BrakeRequired.GetValueOrDefault() == BrakeRequired.Yes;

            // A load provider that is null counts as having no mechanical system available for the
            // brake; all product lists, providers and checks go to the strategy in this one call.
            return 
                dimensioningStrategy.DetermineGearedMotors(input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                               searchSpecs,
                               input.FilterAndSortingSettings.ProductFilterSettings,
                               loadsOnGearboxOutput,
                               productsTuple.motors,
                               motorVoltageHelper,
                               productsTuple.gearBoxes,
                               productsTuple.gearBoxAdapters,
                               productsTuple.mechanicalBrakes,
                               productsTuple.converterInfos,
                               HydraCalculator,
                               input.LoadRelatedData.LoadDataProvider?.IsMechanicalSystemAvailableForMechanicalBrake ?? false,
                               brakeRequired,
                               input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem,
                               progressReporter,
                               cancelToken,
                               MotorCurveDataProvider,
                               DeraterFactoryProvider,
                               MotorDimSpecChecks4FindSuitable,
                               GearboxDimSpecChecks4FindSuitable,
                               input.AuxiliaryInterfaces.ConverterDataProvider,
                               input.AuxiliaryInterfaces.CheckMotorConverterCombination,
                               input.AuxiliaryInterfaces.AxisData,
                               100);
        }
#endregion ExcutionAlgorithm
        /// <summary>
        /// Sorts the matches with the input's criteria and keeps the first 50 of them; for example
        /// 73 matches keep the top 50 while 12 matches keep all 12, and the kept ones are then
        /// mapped to result records.
        /// </summary>
        private FindSuitableAdapterGearedMotorsResult FinalizeResultList(MotorPortfolioSelectionSettings motorPortfolioSettings,
                                                                        SortingCriteria sortingCriteria,
                                                                        IReadOnlyList<AdapterGearedMotorData> gearedMotorData,
                                                                        ContextFlagsForFindSuitableServices contextFlags)
        {
            // Copied into a List because GetRange below needs a List, and the sort builder returns
            // a sequence that is turned back into a List.
            var motors = gearedMotorData.ToList();
            //sort geared motors according selection criteria
            motors = MotorListSortFactory.BuildMotorListSort(motorPortfolioSettings, isDriveSystem: false).Sort(sortingCriteria, motors).ToList();
            //remove candidates over resultLenth
            motors = motors.GetRange(0, Math.Min(50, motors.Count));

            //map geared Motor to geared Motor basetype
            var orderedGearedMotorDataList = MakeOrderedAdapterGearedMotorDataList(motors);
            // The context flags computed at the start of Execute are attached unchanged.
            return new FindSuitableAdapterGearedMotorsResult(orderedGearedMotorDataList, contextFlags);
        }

        /// <summary>
        /// Maps each match to a flat result record in the incoming order, so the sort done by
        /// FinalizeResultList is kept; an empty input gives an empty list.
        /// </summary>
        private List<AdapterGearedMotorBasetype> MakeOrderedAdapterGearedMotorDataList(
            List<AdapterGearedMotorData> motors)
        {
            // Created up front so the method returns an empty list, not null, when there are no
            // matches.
            List<AdapterGearedMotorBasetype> orderedAdapterGearedMotorDataList = new List<AdapterGearedMotorBasetype>();
            if (motors.Any())
            {
                foreach (var motor in motors)
                {
                    // The id combines the motor data id, the connection, and the gearbox and
                    // adapter order numbers, so one motor paired with two gearboxes or adapters
                    // yields two distinct ids.
                    var motorId = new MotorProductDataId(motor.MotorDataId,
                                                         motor.MotorCompleteDimensioningData.ProductData.OperationalData.Connection,
                                                         motor.GearboxOrderNumberInclShortOptions, 
                                                         motor.AdapterOrderNumberInclShortOptions);
                    var seriesName = motor.MotorCompleteDimensioningData.ProductData.BasicData.SeriesName;
                    var motorOrderNumberInclShortOptions = motor.MotorOrdernumberInclShortOptions;
                    var motorOrderNumber = motor.MotorCompleteDimensioningData.ProductData.OrderNumberAndShortOptionsMerged.OrderNumber;
                    var gearboxOrderNumber = motor.GearboxOrderNumberInclShortOptions;
                    var motorIdent = motor.MotorCompleteDimensioningData.ProductData.OperationalData.Ident;
                    var motorTechnology = motor.MotorCompleteDimensioningData.ProductData.BasicData.MotorTechnology;
                    var ratedFrequency = motor.MotorCompleteDimensioningData.ProductData.OperationalData.Frequency;
                    var motorRatedPowerCatalog = motor.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPowerCatalog;
                    var motorRatedPowerAtOperatingpoint = motor.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower;
                    var shaftheight = motor.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeight;
                    var shaftHeightString = motor.MotorCompleteDimensioningData.ProductData.BasicData.ShaftHeightString;
                    var efficiencyClassEU = motor.MotorCompleteDimensioningData.ProductData.OperationalData.EfficiencyClassEu;
                    var efficiencyClassUS = motor.MotorCompleteDimensioningData.ProductData.OperationalData.EfficiencyClassUs;
                    var efficiencyClassChina =
                        motor.MotorCompleteDimensioningData.ProductData.OperationalData.EfficiencyClassChina;
                    var motorRatedTorque = motor.MotorCompleteDimensioningData.ProductData.OperationalData.RatedTorque;
                    var motorMaxTorque = motor.MotorCompleteDimensioningData.AdjustedData.MaxTorque;
                    var motorStallTorque = motor.MotorCompleteDimensioningData.ProductData.OperationalData.StallTorque;
                    var motorRatedSpeed = motor.MotorCompleteDimensioningData.ProductData.OperationalData.RatedSpeed;
                    var motorMaxSpeed = motor.MotorCompleteDimensioningData.ProductData.OperationalData.MaxSpeed;
                    var motorSpeedAtMaxLoad = motor.MotorCompleteDimensioningData.DimensioningResults.MaxLoadSpeed;
                    var configuredNumberOfPoles = motor.MotorCompleteDimensioningData.ProductData.BasicData.NumberOfPoles;
                    var deviceVersion = motor.MotorCompleteDimensioningData.ProductData.BasicData.DeviceVersion;
                    var internalMotorType = motor.MotorCompleteDimensioningData.ProductData.BasicData.InternalMotorType;
                    var coolingType =motor.MotorCompleteDimensioningData.ProductData.BasicData.CoolingMethod;
                    // Rated and maximum current come from the adjusted data and are wrapped in
                    // SZDouble, while the stall current is passed through from the catalog data.
                    var motorRatedCurrent = new SZDouble(motor.MotorCompleteDimensioningData.AdjustedData.RatedCurrentAdjusted);
                    var motorMaxCurrent = new SZDouble(motor.MotorCompleteDimensioningData.AdjustedData.MaxCurrentAdjusted);
                    var motorStallCurrent = motor.MotorCompleteDimensioningData.ProductData.OperationalData.StallCurrent;
                    var gearboxType = motor.GearBoxData.ShortType;
                    var gearboxRatio = motor.GearBoxData.Ratio;
                    var gearboxStages = motor.GearBoxData.Stages;
                    var gearboxTorqueAtMaxLoad = motor.GearBoxData.OutputTorque;
                    // A match without combined details reports 0 as its continuous output torque
                    // instead of failing.
                    var geraredMotorTorqueContinuous = motor.CombinedDetailsResults?.CombinedRatedOutputTorque ?? 0;
                    var gearboxTorqueEmergency = motor.GearBoxData.EmergencyOutputTorque;
                    var gearboxTorqueStall = motor.GearBoxData.StallOutputTorque;
                    var gearboxTorqueMax = motor.GearBoxData.MaxOutputTorque;
                    var gearboxTorqueMaxDynamic = motor.GearBoxData.MaxDynamicOutputTorque;
                    var gearboxServiceFactor = motor.GearBoxData.ServiceFactor;
                    var gearboxSpeedAtMaxLoad = motor.GearBoxData.OutputSpeed;
                    var gearboxMaxSpeed = motor.GearBoxData.MaxOutputSpeed;
                    var gearedMotorInertiaSum = motor.MotorCompleteDimensioningData.SumOfInternalInertia;
                    var gearedMotorInertiaRatio = motor.MotorCompleteDimensioningData.DimensioningResults.InertiaRatio;
                    var motorGearboxCombinationCheck = motor.Ok_SumStatus;
                    var motorDimensioningCheckResult = motor.MotorCompleteDimensioningData.DimensioningStatus;
                    var gearboxDimensioningCheckResult = motor.GearBoxDimensioningStatus;
                    // A match without electrical braking check results is reported as Irrelevant.
                    var electricalBrakingApplicability =
                        motor.MotorCompleteDimensioningData.ElectricalBrakingChecksResult?.Ok_Applicability ?? ValidationResult.Irrelevant;
                    var assumedFcSeriesInfo = motor.AssumedFcSeriesInfo;
                    var motorManufacturerNameRes = motor.MotorManufacturerInfo;
                    var gearboxManufacturerNameRes = motor.GearboxManufacturerInfo;

                    // Arguments are passed by position, so their order must follow the
                    // constructor's parameter order; swapping two values of the same type would
                    // compile without error.
                    AdapterGearedMotorBasetype orderedAdapterGearedMotorData =
                        new AdapterGearedMotorBasetype(motorId, 
                                                       seriesName, 
                                                       motorOrderNumberInclShortOptions,
                                                       motorOrderNumber,
                                                       gearboxOrderNumber,
                                                       motorIdent, 
                                                       motorTechnology, 
                                                       ratedFrequency, 
                                                       motorRatedPowerCatalog,
                                                       motorRatedPowerAtOperatingpoint, 
                                                       shaftheight,
                                                       shaftHeightString,
                                                       efficiencyClassEU, 
                                                       efficiencyClassUS, 
                                                       efficiencyClassChina, 
                                                       motorRatedTorque,
                                                       motorMaxTorque, 
                                                       motorStallTorque, 
                                                       motorRatedSpeed, 
                                                       motorMaxSpeed,
                                                       motorSpeedAtMaxLoad, 
                                                       configuredNumberOfPoles, 
                                                       deviceVersion, 
                                                       internalMotorType,
                                                       coolingType, 
                                                       motorRatedCurrent, 
                                                       motorMaxCurrent, 
                                                       motorStallCurrent, 
                                                       gearboxType, 
                                                       gearboxRatio, 
                                                       gearboxStages,
                                                       gearboxTorqueAtMaxLoad, 
                                                       geraredMotorTorqueContinuous, 
                                                       gearboxTorqueEmergency, 
                                                       gearboxTorqueStall,
                                                       gearboxTorqueMax, 
                                                       gearboxTorqueMaxDynamic, 
                                                       gearboxServiceFactor, 
                                                       gearboxSpeedAtMaxLoad, 
                                                       gearboxMaxSpeed,
                                                       gearedMotorInertiaSum, 
                                                       gearedMotorInertiaRatio, 
                                                       motorGearboxCombinationCheck, 
                                                       motorDimensioningCheckResult,
                                                       gearboxDimensioningCheckResult, 
                                                       electricalBrakingApplicability,
                                                       assumedFcSeriesInfo,
                                                       motorManufacturerNameRes, 
                                                       gearboxManufacturerNameRes);
                    // Added in loop order, which keeps the order the records were sorted in.
                    orderedAdapterGearedMotorDataList.Add(orderedAdapterGearedMotorData);
                }
            }

            // Holds at most as many records as the caller passed in, at most 50 when called from
            // FinalizeResultList.
            return orderedAdapterGearedMotorDataList;
        }
    }
}
