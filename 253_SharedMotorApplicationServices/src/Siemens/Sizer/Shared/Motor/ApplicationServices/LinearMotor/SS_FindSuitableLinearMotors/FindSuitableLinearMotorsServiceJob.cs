using CommonDomainModel = Shared.Common.DomainModel;
using MotorAppCommon = Shared.Motor.ApplicationServices.Common;
using MotorDomainModel = Shared.Motor.DomainModel;
using MotorDomainServ = Shared.Motor.DomainServices;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors
{
    #region using

    //Shared namespaces
    using Shared.Common.ApplicationServices.Commons;
    using Shared.Common.ApplicationServices.Commons.Progress;
    using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
    using Shared.Common.DomainModel;
    using Shared.Common.DomainModel.Commons;
    using Shared.Common.DomainModel.Commons.GuardClauses;
    using Shared.Common.DomainModel.Commons.ProductFilter;
    using Shared.Common.DomainServices.Commons;
    using Shared.Common.DomainServices.Interfaces;
    using Shared.Common.DomainServices.Interfaces.Database;
    using Shared.Converter.DomainServices.Interfaces;
    using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
    using Shared.Motor.DomainModel;
    using Shared.Motor.DomainModel.Curves;
    using Shared.Motor.DomainModel.LinearMotor;
    using Shared.Motor.DomainModel.ProductDataLinear;
    using Shared.Motor.DomainModel.VoltageData;
    using Shared.Motor.DomainServices.Checks;
    using Shared.Motor.DomainServices.ConfigurationEngine;
    using Shared.Motor.DomainServices.Curves;
    using Shared.Motor.DomainServices.EnvironmentalAdjustments;
    using Shared.Motor.DomainServices.Interfaces.Database;
    using Shared.Motor.DomainServices.MotorCalculationLinear;
    using Shared.Motor.DomainServices.MotorSorting;
    using Shared.Motor.DomainServices.MotorVoltage;

    //Other namespaces
    using Shared.Axis.DomainModel;

    #endregion using

    #region class FindSuitableLinearMotorsServiceJob

    /// <summary>
    /// Service job to find suitable linear motors based on the selected criteria
    /// </summary>
    public class FindSuitableLinearMotorsServiceJob : ServiceJobExBase<FindSuitableLinearMotorsInput, FindSuitableLinearMotorsResult>
    {
        public FindSuitableLinearMotorsServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForLinearMotors dbAdapterForLinearMotors, IDBAdapterForSysConstr dbAdapterForSysConstraints,
            IMotorCurveDataProvider motorCurveDataProvider, IDeraterFactoryProvider deraterFactoryProvider, ILinearMotorDimSpecChecks linearMotorDimSpecChecks,
            IMotorVoltageDeterminator4Linear motorVoltageDeterminator) : base(serviceInfrastructure)
        {
            DbAdapterForLinearMotors = dbAdapterForLinearMotors;
            DbAdapterForSysConstraints = dbAdapterForSysConstraints;
            MotorCurveDataProvider = motorCurveDataProvider;
            DeraterFactoryProvider = deraterFactoryProvider;
            LinearMotorDimSpecChecks = linearMotorDimSpecChecks;
            MotorVoltageDeterminator = motorVoltageDeterminator;
        }

        #region Properties

        /// <summary>
        /// Db adapter for linear motors
        /// </summary>
        public IDBAdapterForLinearMotors DbAdapterForLinearMotors { get; }

        /// <summary>
        /// Db adapter for system constraints
        /// </summary>
        public IDBAdapterForSysConstr DbAdapterForSysConstraints { get; }

        /// <summary>
        /// Motor curve data provider
        /// </summary>
        public IMotorCurveDataProvider MotorCurveDataProvider { get; }

        /// <summary>
        /// Derater factory provider
        /// </summary>
        public IDeraterFactoryProvider DeraterFactoryProvider { get; }

        /// <summary>
        /// Dimension and special check service for linear motors
        /// </summary>
        public ILinearMotorDimSpecChecks LinearMotorDimSpecChecks { get; }

        /// <summary>
        /// Determines the required motor voltage for the motor dimensioning
        /// </summary>
        public IMotorVoltageDeterminator4Linear MotorVoltageDeterminator { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Executes the service job
        /// </summary>
        public override FindSuitableLinearMotorsResult Execute(FindSuitableLinearMotorsInput input, CancelableProgress<int> progress, System.Threading.CancellationToken cancelToken)
        {
            //Check parameters for precondition
            Precondition.IsNotNull(input, nameof(input));

            //Check flags
            var selectedSeriesFlags = MotorAppCommon.SelectedSeriesChecker.WereSeriesSelectedInPortfolio(input?.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.MotorSeries, input?.AuxiliaryInterfaces?.ConverterDataProvider);
            // Item1 tells whether any motor series is selected in the portfolio, and Item2 whether
            // the converter selections are set. Both are inverted into the context flags below.
            var areMotorSeriesSelected = selectedSeriesFlags.Item1;
            var areConverterSelectionsSet = selectedSeriesFlags.Item2;
            // This is computed before CheckInputParameters so that the context flags are filled
            // even when the input later turns out to be incomplete.
            var areAnyDimSpecsMissing = AreAnyDimSpecsMissing(input?.PortfolioAndDimSpecSettings?.MotorDimSpecs);

            // The flags are built once and passed to every result, including the empty early
            // returns. Callers can read why nothing was found even when the list is empty.
            var contextFlags = new MotorAppCommon.ContextFlagsForFindSuitableServices(!areMotorSeriesSelected, false, 
                !areConverterSelectionsSet, areAnyDimSpecsMissing);

            //Prepare result list
            var result = new FindSuitableLinearMotorsResult(new List<MotorDomainModel.LinearMotor.LinearMotorBaseTypeData>(), contextFlags);

            //Check parameters
            if (!CheckInputParameters(input))
            {
                // An incomplete input gives an empty list with the context flags, not an
                // exception. Only null input or missing ambient conditions throw.
                return result;
            }

            //Initialize filter applicator
            IFilterApplication filterApplicator = new FilterApplicator4Find(input.FilterAndSortingSettings?.ProductFilterSettings);

            //Step 1: 1% done
            var progressReporter = new ProgressReporter(progress, cancelToken);
            // This first step must come before progressStep is derived in DetermineMotorBaseTypes,
            // which splits what is left of 100 from ActualProgress.
            progressReporter.StepForwardBy(1);

            //Determine required voltage characteristics for search service
            var voltageDataHelper =
                MotorVoltageDeterminator.CalculateMotorVoltageData4SearchService(input.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.MotorSeries,
                input.AuxiliaryInterfaces?.ConverterDataProvider);

            //In other cases the filter screen will not be enabled
            if (!voltageDataHelper.HasAnyVoltageData)
            {
                // With no voltage data there is nothing to query the database with, so the empty
                // result is returned before any database access.
                return result;
            }

            //Get series in database that fulfill our a range
            IReadOnlyList<LinearMotorProductData> orderedMotorProductDataSets = GetMotorProductData(input, voltageDataHelper, cancelToken);
            // Cancellation is checked right after the database query, which can be long, and
            // before any progress is reported for it.
            cancelToken.ThrowIfCancellationRequested();

            //Step 2: 2 % done
            progressReporter.StepForwardBy(2);

            //In other cases the filter screen will not be enabled
            if (!orderedMotorProductDataSets.Any())
            {
                // If no product data comes back, the sort step is skipped and the empty result
                // with its flags is returned.
                return result;
            }

            //Determine the motor base types
            List<MotorDomainModel.LinearMotor.LinearMotorBaseTypeData> orderedMotorBaseTypedList = DetermineMotorBaseTypes(input, orderedMotorProductDataSets, voltageDataHelper, filterApplicator, progressReporter);
            // A cancel during the per-motor checks is raised here, before sorting, so a partial
            // list is never returned as a result.
            cancelToken.ThrowIfCancellationRequested();


            //Sort
            var motorSorting = MotorListSortFactory.BuildMotorListSort(input?.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings, false); 

            //Use sort criteria from filter settings
            var sortCrit = input?.FilterAndSortingSettings?.SortingCriteria ?? MotorDomainModel.Enums.SortingCriteria.UNKNOWN;
            // The result is rebuilt with the sorted copy. The context flags are kept unchanged
            // from the start of Execute.
            result = new FindSuitableLinearMotorsResult(motorSorting.Sort<MotorDomainModel.LinearMotor.LinearMotorBaseTypeData>(sortCrit, orderedMotorBaseTypedList).ToList(), contextFlags);

            //Step 100: 
            progressReporter.ReportReady();
            return result;
        }

        /// <summary>
        /// Checks whether any needed dim spec is missing
        /// </summary>
        private static bool AreAnyDimSpecsMissing(MotorDomainModel.LinearMotor.LinearMotorDimSpecs motorDimSpecs)
        {
            if (motorDimSpecs is null)
                return true;
            // A null dim spec object counts as missing, so the loads table is flagged as modified.
            return !motorDimSpecs.MaxTraversingDistance.HasValue; //enough as other non-regular dim spec values are not relevant
        }

        /// <summary>
        /// Get motors from database that might be suitable
        /// </summary>
        private IReadOnlyList<LinearMotorProductData> GetMotorProductData(FindSuitableLinearMotorsInput input, MotorVoltageData4SearchServices voltageDataHelper, CancellationToken cancelToken)
        {
            //Update filter settings for search of motors (include all voltages and to be searched curve types)
            var distinctSeriesInformation = DbAdapterForLinearMotors.GetDistinctMotorSeriesInformation();
            // The database adapter supplies the distinct series information, and the filter
            // settings are derived from it before the motor query.
            var productFilterSettings = MotorAppCommon.CommonFunctions.DetermineProductFilterSettings(input.FilterAndSortingSettings?.ProductFilterSettings, distinctSeriesInformation);


            //Determine the motor voltage for the request
            var motorVoltageInformation = voltageDataHelper.GetMotorVoltageInformation();
            // The terminal voltage is tried first, then the first possible voltage for operational
            // data and curves, and finally 0 when neither exists.
            double requestTableMotorVoltage = motorVoltageInformation?.TerminalVoltage
                ?? motorVoltageInformation?.PossibleMotorVoltageData.FirstOrDefault()?.VoltageForOperationalDataAndCurves
                ?? 0;


            //Query all the possible permutations of series, frame size and special motor attribute list
            return DbAdapterForLinearMotors.GetRelevantMotors(requestTableMotorVoltage, productFilterSettings,
                input.PortfolioAndDimSpecSettings?.MotorDimSpecs,
                input.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings,     
                cancelToken);
        }

        /// <summary>
        /// Determine the motor base types from the product list
        /// </summary>
        private List<MotorDomainModel.LinearMotor.LinearMotorBaseTypeData> DetermineMotorBaseTypes(FindSuitableLinearMotorsInput input, IReadOnlyList<LinearMotorProductData> orderedMotorProductDataSets, 
            MotorVoltageData4SearchServices voltageDataHelper,
            IFilterApplication filterApplicator, 
            ProgressReporter progressReporter)
        {
            // The capacity of 50 is also the result limit. The loop below stops when Count reaches
            // Capacity, so changing this number changes the limit.
            var orderedMotorBaseTypedList = new List<MotorDomainModel.LinearMotor.LinearMotorBaseTypeData>(50);

            //Progress step size calculated based on the remaining progress
            double progressStep = (100 - progressReporter.ActualProgress) / (50); //Limit to 50

            // This cache is keyed by motor series id and shared across all motors in this run.
            // Each series therefore queries the converter constraints at most once.
            var cachedMotorFreqConvCombinationData = new Dictionary<int, List<MotorFreqConvCombinationData>>();

            // The product data comes from the database already in order, and accepted motors keep
            // that order until they are sorted.
            foreach (var motorProductData in orderedMotorProductDataSets)
            {
                //Skip motors that do not offer enough operational data - This is not allowed
                if (!motorProductData.IsOpDataAvailable)
                    continue;

                //Check specifications for motor
                var connectedMotorData = CheckSingleMotor(input, filterApplicator, motorProductData, voltageDataHelper, cachedMotorFreqConvCombinationData);
                // The article number filter is applied only after the full check. The check
                // itself, including its converter and frequency evaluation, does not see this
                // filter.
                if (connectedMotorData is not null && filterApplicator.IsFilterFulfilled_ArticleNumber(connectedMotorData.OrderNumber)) //Spec filter applied (but shall not affect the frequency and converter selections) 
                {
                    // Progress advances only for accepted motors, so skipped motors leave the bar
                    // unchanged.
                    orderedMotorBaseTypedList.Add(connectedMotorData);


                    //Report progress
                    progressReporter.StepForwardBy(progressStep);

                    //Break on max count
                    if (!input.LoadProvider.IsSimpleSelection && orderedMotorBaseTypedList.Count == orderedMotorBaseTypedList.Capacity)
                        break;
                }
            }

            // The list can be empty if no motor passes, and the caller still sorts and returns it.
            return orderedMotorBaseTypedList;
        }


        /// <summary>
        /// Collects required data for single motor check
        /// </summary>
        /// <returns>List of frequency converter combination data, the motor voltage as well as the motor curve data provider and finally a results calculator</returns>
        private (List<MotorFreqConvCombinationData>, MotorVoltageData, IMotorCurveDataContent, ILinearMotorResultsCalculator) CollectDataForSingleMotor(
            FindSuitableLinearMotorsInput input, 
            MotorVoltageData4SearchServices voltageDataHelper, 
            IDictionary<int, List<MotorFreqConvCombinationData>> cachedMotorFreqConvCombinationData, 
            LinearMotorProductData motorProductData)
        {
            //Get frequency converter specific system constants - store in the cache
            if (!cachedMotorFreqConvCombinationData.ContainsKey(motorProductData.BasicData.SeriesId) &&
                 IsSelectedConverterSeriesIdAvailable(input, out int convSeriesId))
            {
                // The query is skipped entirely when no converter series id can be determined.
                // Without a cached entry, the combination data is then null.
                var systemConstraintsForRotaryMotorFrequencyConverterCombination = DbAdapterForSysConstraints.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(
                    motorProductData.BasicData.SeriesId, convSeriesId);

                //Always add the retrieved converter data combinations even if no valid data have been found to avoid further queries
                cachedMotorFreqConvCombinationData.Add(motorProductData.BasicData.SeriesId, systemConstraintsForRotaryMotorFrequencyConverterCombination);
            }


            //Only use list when needed otherwise take full variant (occurs seldom as the information is cached)
            List<MotorFreqConvCombinationData>? freqConvCombinationData = null;
            if (cachedMotorFreqConvCombinationData.ContainsKey(motorProductData.BasicData.SeriesId))
            {        
                // This stays null when no converter series was available, and null is passed on to
                // the voltage determination.
                freqConvCombinationData = cachedMotorFreqConvCombinationData[motorProductData.BasicData.SeriesId];
            }

            //Get the voltage for motor support cards - determined case by case as this is direct motor specific information (not simple dependent on the motor series)
            MotorVoltageData? motorVoltageData = voltageDataHelper.GetMotorVoltageDataForMotorDimensioning(motorProductData.BasicData.SeriesId, null, freqConvCombinationData,
                input.AuxiliaryInterfaces?.ConverterDataProvider?.GetRelevantConverterSeriesInfos());


            //Get the motor curve data provider to use
            IMotorCurveDataContent motorCurveDataProv2Use = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForLinearMotor(MotorCurveDataProvider, motorProductData);

            //Get the derater to use for motor calculations
            double airGap = AirGapCalculator.CalculateAirGap(motorProductData.BasicData.AirGap, input.PortfolioAndDimSpecSettings.MotorDimSpecs.AirGap,
                motorProductData.BasicData.AirGapOffsetCover, null);
            // The air gap passed to the derater is computed from the motor's own air gap, the
            // requested air gap and the cover offset.
            var deraterToUse = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider,
                motorProductData, input.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.AmbientConditions, airGap);

            //Create necessary objects for dimension and special checks
            var linearMotorResCalc = new LinearMotorResultsCalculator(new LinearMotorEnvironmentalAdjustments(new MotorDomainServ.CurveBuilding.CurveBuilderFactory(), deraterToUse),
                new MotorDomainServ.LoadCalculations.TimeCurveBuilderEmpty()); //We do not need a linear load- and time curve build (we keep the EmptyImplementation)

            //Return collected data.
            return (freqConvCombinationData, motorVoltageData, motorCurveDataProv2Use, linearMotorResCalc);
        }

        /// <summary>
        /// Checks the motor by means of the input from the filter screens
        /// </summary>
        private MotorDomainModel.LinearMotor.LinearMotorBaseTypeData CheckSingleMotor(FindSuitableLinearMotorsInput input, IFilterApplication filterApplicator,
            LinearMotorProductData motorProductData, MotorVoltageData4SearchServices voltageDataHelper, IDictionary<int, List<MotorFreqConvCombinationData>> cachedMotorFreqConvCombinationData)
        {
            //Collect data for single checks
            var data = CollectDataForSingleMotor(input, voltageDataHelper, cachedMotorFreqConvCombinationData, motorProductData);

            //Results
            List<MotorFreqConvCombinationData> freqConvCombinationData = data.Item1;
            // A null voltage result means the motor cannot be dimensioned with the given voltages,
            // so the motor is dropped without a calculation.
            MotorVoltageData motorVoltageData = data.Item2;
            IMotorCurveDataContent motorCurveDataProv2Use = data.Item3;
            ILinearMotorResultsCalculator linearMotorResCalc = data.Item4;

            if (motorVoltageData is null)
                return null;


            //Combine the data to input structure for dimension and special checks
            var dimSpecFilterInput = new CalculateLinearMotorInput(
                new LinearMotorPrimaryAndSecondaryProductData(motorProductData, null, null),
                motorCurveDataProv2Use, null, //For the search service we are only interested in the motor base type data – no adjustment required
                filterApplicator, new LinearPortfolioSettingsChecks(), input.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings,
                LinearMotorDimSpecChecks, input.PortfolioAndDimSpecSettings?.MotorDimSpecs, null, 
                input.LoadProvider,
                /*Pass only one voltage*/ motorVoltageData, freqConvCombinationData, null, input.AuxiliaryInterfaces?.ConverterDataProvider, input.AuxiliaryInterfaces?.CheckMotorConverterCombination, null);

            //Perform calculation
            var calcResult = linearMotorResCalc.CalculateMotorResults(dimSpecFilterInput);


            //Create item in the linear motor base type list if there are no rule violations so far
            LinearMotorBaseTypeData linearMotorBaseTypeData = null;
            // Both conditions must hold: the calculation must not drop the product, and the summed
            // state must pass the suitability filter in full mode.
            if (!calcResult.DropProduct && filterApplicator.IsFilterFulfilled_Suitability(calcResult.SumState, SuitabilityFilterApplicationMode.Normal))  
            {
                linearMotorBaseTypeData = LinearMotorBaseTypeData.Create(motorProductData, 
                    calcResult.DimensioningStatus, calcResult.DimensioningResults, motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo);
            }

            // Null here means the motor is not suitable. The caller skips null values.
            return linearMotorBaseTypeData;
        }


        /// <summary>
        /// Checks whether the selected frequency converter can be determined
        /// </summary>
        private static bool IsSelectedConverterSeriesIdAvailable(FindSuitableLinearMotorsInput input, out int convSeriesId)
        {
            var convSeriesIdNullable = input.AuxiliaryInterfaces.ConverterDataProvider.GetConverterSeriesIdForCombination();
            convSeriesId = convSeriesIdNullable ?? -1;
            // A missing id is mapped to -1, and -1 is also treated as "not available". A real id
            // of -1 would therefore be treated as missing too.
            return convSeriesId != -1;
        }

        /// <summary>
        /// Checks the input parameters
        /// </summary>
        private static bool CheckInputParameters(FindSuitableLinearMotorsInput input)
        {
            if (input is null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            // Missing dim specs or a missing traversing distance give an empty result, the same
            // condition AreAnyDimSpecsMissing reports in the flags.
            if (input.PortfolioAndDimSpecSettings.MotorDimSpecs is null)
            {
                return false;
            }

            if (!input.PortfolioAndDimSpecSettings.MotorDimSpecs.MaxTraversingDistance.HasValue)
            {
                return false;
            }

            if (input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages is null)
            {
                return false;
            }

            // Missing ambient conditions or portfolio settings throw, unlike the other checks,
            // which return false. The check for null portfolio settings below can never be
            // reached, because this condition already covers it.
            if (input?.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.AmbientConditions is null)
            {
                throw new ArgumentException(nameof(input));
            }

            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings is null)
            {
                throw new ArgumentException(nameof(input));
            }

            // An empty series list counts the same as a null one.
            if (input?.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.MotorSeries == null ||
                !input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSeries.Any())
            {
                //no motor series selected
                return false;
            }

            return true;
        }

        #endregion Methods
    }
    #endregion class FindSuitableLinearMotorsServiceJob
}
