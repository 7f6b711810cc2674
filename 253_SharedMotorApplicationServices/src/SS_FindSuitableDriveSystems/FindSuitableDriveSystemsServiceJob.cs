/*
 * Finds geared motor or drive system combinations that suit the input's loads, dimensioning
 * specifications and selected portfolio. Execute validates the input and reads the most asymmetric
 * load data and the converter voltages. GatherRequiredProducts then pulls candidate gearboxes and
 * motors with thermal parameters from the database adapter, plus mechanical brakes when a brake is
 * asked for. SortProducts orders the candidates, and a strategy from
 * DriveSystemDimensioningStrategyFactory combines them. FinalizeResultList re-sorts the
 * combinations and cuts them to at most 50. One ProgressReporter and one cancellation token are
 * shared by all these stages, so a cancellation throws between stages instead of returning a
 * partial list.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems.Strategies;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorSorting;
using DriveSystemVoltageInformation = Shared.Motor.DomainModel.VoltageData.DriveSystemVoltageInformation;
using MotorProductData = Shared.Motor.DomainModel.ProductData.MotorProductData;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems
{
    /// <summary>
    /// Runs one search per Execute call; the only state the class adds is the set of collaborators
    /// injected through the constructor.
    /// </summary>
    public class FindSuitableDriveSystemsServiceJob : ServiceJobExBase<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>
    {
        #region Constructors

        public FindSuitableDriveSystemsServiceJob(IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForMotors dbAdapterForMotor,
            IHydraCalculator hydraCalculator,
            IGearboxChecksFactory gearboxChecksFactory,
            IMotorCurveDataProvider motorCurveDataProvider,
            IDeraterFactoryProvider deraterFactoryProvider,
            IMotorDimSpecChecks4FindSuitable motorDimSpecChecks4FindSuitable,
            IGearboxDimSpecChecks4FindSuitable gearboxDimSpecChecks4FindSuitable)
            : base(serviceInfrastructure)
        {
            this.DbAdapterForMotor = dbAdapterForMotor;
            HydraCalculator = hydraCalculator;
            GearboxChecksFactory = gearboxChecksFactory;
            MotorCurveDataProvider = motorCurveDataProvider;
            this.DeraterFactoryProvider = deraterFactoryProvider;
            MotorDimSpecChecks4FindSuitable = motorDimSpecChecks4FindSuitable;
            GearboxDimSpecChecks4FindSuitable = gearboxDimSpecChecks4FindSuitable;
        }
        #endregion

        #region Accessors

        /// <summary>
        /// Read-only collaborators, set once in the constructor and passed on to the query helpers
        /// and the dimensioning strategy, so every call uses the same instances.
        /// </summary>
        public IDBAdapterForMotors DbAdapterForMotor { get; }
        public IHydraCalculator HydraCalculator { get; }
        public IGearboxChecksFactory GearboxChecksFactory { get; }
        public IMotorCurveDataProvider MotorCurveDataProvider { get; }
        public IDeraterFactoryProvider DeraterFactoryProvider { get; }
        public IMotorDimSpecChecks4FindSuitable MotorDimSpecChecks4FindSuitable { get; }

        public IGearboxDimSpecChecks4FindSuitable GearboxDimSpecChecks4FindSuitable { get; }

        #endregion

        #region Methods

        /// <summary>
        /// The context flags are computed before validation, using null-conditional access, so even
        /// rejected input returns flags saying whether motor and gearbox series were selected.
        /// Rejected input skips all calculation and progress reporting and yields an empty result.
        /// </summary>
        public override FindSuitableDriveSystemsResult? Execute(FindSuitableDriveSystemsInput input,
            CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Stays null unless the strategy finds at least one combination; the final return line
            // turns null into an empty list.
            FindSuitableDriveSystemsResult result = null;
            (bool areMotorSeriesSelecteInPortolio, bool areGearboxSeriesSelected, _) = SelectedSeriesChecker.WereSeriesSelectedInPortfolio(
                input?.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.MotorSeries,
                input?.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.GearboxSeries,
                input?.AuxiliaryInterfaces?.ConverterDataProvider);

            // The series checks are negated, so true means "no motor series" or "no gearbox
            // series" was selected; the last two flags are always false in this job.
            var applicationErrorFlag =
                new ContextFlagsForFindSuitableServices(!areMotorSeriesSelecteInPortolio, !areGearboxSeriesSelected, false, false);

            // CheckInputParameter returns false for most missing parts, but it throws when the
            // ambient conditions are missing.
            if (CheckInputParameter(input))
            {
                // Shared with GatherRequiredProducts and the strategy, so their progress steps add
                // up on one counter.
                ProgressReporter progressReporter = new(progress, cancelToken);

                //calculate
                AllLoadsAtStage? loads = input?.LoadRelatedData?.LoadDataProvider.GetMostAsymmetricLoadData(null, null, null, null, false);
                // Voltages are taken from the converter data provider before products are
                // gathered, because the motor query filters on them.
                var voltageinformation = CalculateMotorVoltageData(input);

                // Combines the general motor specifications with the geared-specific ones;
                // DetermineDriveSystems builds an equal instance for the strategy.
                var dimSpecs = new GearedDimensioningSpecifications(input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                    input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs);

                var productsTuple =
                    this.GatherRequiredProducts(input.FilterAndSortingSettings.ProductFilterSettings!,
                        dimSpecs, input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings!, loads!,
                        voltageinformation, input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem,
                        progressReporter, cancelToken);

                IReadOnlyList<GearBoxProductData> gearBoxProductData = productsTuple.GearboxData!;
                IReadOnlyList<MotorProductDataWithThermalParameter> motorProductDataWithThermals = productsTuple.MotorData!;
                IReadOnlyList<MechanicalBrakeProductData> mechanicalBrakeProductData = productsTuple.MechanicalBrakeData!;

                // The gathering step can take a while, so cancellation is checked before sorting
                // starts.
                cancelToken.ThrowIfCancellationRequested();

                // Sort produts in current order:
                var sortedProductsTuple = this.SortProducts(gearBoxProductData, motorProductDataWithThermals,
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings!, input.FilterAndSortingSettings.SortingCriteria);

                // Only gearboxes and motors are sorted; the brake list is passed on in the order
                // the database returned it.
                IReadOnlyList<GearBoxProductData>?
                    sortedGearBoxProductData = sortedProductsTuple.SortedGearBoxProductData!;
                IReadOnlyList<MotorProductDataWithThermalParameter>
                    sortedMotorProductDataWithThermals = sortedProductsTuple.SortedMotorProductDataWithThermals!;

                var gearedMotorOrDriveSystemDataSets = this.DetermineDriveSystems(
                    input,
                    loads!,
                    voltageinformation,
                    (sortedMotorProductDataWithThermals, sortedGearBoxProductData, mechanicalBrakeProductData),
                    progressReporter,
                    cancelToken);

                cancelToken.ThrowIfCancellationRequested();
                // An empty strategy result leaves result null, so the caller gets an empty list
                // that still carries the flags.
                if (gearedMotorOrDriveSystemDataSets.Count > 0)
                {
                    result = FinalizeResultList(
                        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings!,
                        input.FilterAndSortingSettings.SortingCriteria,
                        gearedMotorOrDriveSystemDataSets,
                        applicationErrorFlag);
                }

                // Reached only for input that passed validation.
                progressReporter.ReportReady();
            }

            return result ?? new FindSuitableDriveSystemsResult(new List<GearedMotorOrDriveSystemData>(), applicationErrorFlag);
        }

        /// <summary>
        /// Asks the converter data provider for voltages with a null series id and keeps only the
        /// terminal voltage and the terminal voltage with Stf.
        /// </summary>
        private IMotorOrDriveSystemVoltageInformation CalculateMotorVoltageData(FindSuitableDriveSystemsInput? input)
        {
            CalculatedVoltages voltage = input.AuxiliaryInterfaces.ConverterDataProvider.GetVoltagesForConverterSeriesId(null);

            return new DriveSystemVoltageInformation(voltage.TerminalVoltage, voltage.TerminalVoltageWithStf);
        }

        /// <summary>
        /// The checks run top-down and stop at the first missing part. An empty motor series
        /// collection counts as missing. GearboxSeries is not checked here; its absence shows only
        /// in the context flags.
        /// </summary>
        private static bool CheckInputParameter(FindSuitableDriveSystemsInput? input)
        {
            if (input == null)
            {
                return false;
            }

            if (input.PortfolioAndDimSpecSettings == null)
            {
                return false;
            }

            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings == null)
            {
                return false;
            }

            if (input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages == null)
            {
                return false;
            }

            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSeries == null ||
                !input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSeries.Any())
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

            return true;
        }

        /// <summary>
        /// Runs in a fixed order: gearbox filter, gearbox query, matching article numbers, motor
        /// query, thermal data, brakes. Each stage feeds the next. Progress moves by 1 + 5 + 5 + 5
        /// + 4 = 20 steps in total.
        /// </summary>
        private (IReadOnlyList<GearBoxProductData> GearboxData, IReadOnlyList<MotorProductDataWithThermalParameter> MotorData,
            IReadOnlyList<MechanicalBrakeProductData> MechanicalBrakeData) GatherRequiredProducts(ProductFilterSettings productFilters,
                GearedDimensioningSpecifications dimSpecs, MotorPortfolioSelectionSettings portfolioSettings,
                AllLoadsAtStage loads, IMotorOrDriveSystemVoltageInformation voltageInformation, Shared.Common.DomainModel.Commons.Enums.StandardSupplySystem standardSupplySystem,
                ProgressReporter progressReporter, CancellationToken cancelToken)
        {
            progressReporter.StepForwardBy(1);

            // The distinct gearbox series from the database are needed to derive a
            // gearbox-specific filter from the user's product filter.
            List<SeriesInformation> gearboxSeriesInformation = DbAdapterForMotor.GetDistinctGearboxSeriesInformation();

            cancelToken.ThrowIfCancellationRequested();

            ProductFilterSettings filterToUseForSuitableGearboxesDetermination =
                CommonFunctions.DetermineGearboxFilterSettings(productFilters, gearboxSeriesInformation);
            // Gearboxes are narrowed by the derived filter, the dimensioning specs, the loads and
            // the portfolio before any motor is looked at.
            List<GearBoxProductData> gearBoxesSuitableForGearedMotor =
                GearBoxQueryHelper.QueryGearboxProducts(this.DbAdapterForMotor, filterToUseForSuitableGearboxesDetermination, dimSpecs, loads, portfolioSettings);

            progressReporter.StepForwardBy(5);

            // Maps article numbers found among the suitable gearboxes to alternatives, which the
            // motor query uses to restrict motors to ones that can pair with those gearboxes.
            IReadOnlyDictionary<string, List<string>> alternativeMatches =
                GearedMotorMatches.DetermineMatchingArtnums(gearBoxesSuitableForGearedMotor);

            progressReporter.StepForwardBy(5);

            // Motors are filtered with the user's original product filter, not the gearbox filter,
            // together with voltages, supply system and loads; this query also watches the
            // cancellation token.
            IReadOnlyList<MotorProductData> motorsSuitableForGearedMotor =
                GearedMotorQueryHelper.DeterminePossibleMotorProducts(DbAdapterForMotor, voltageInformation,
                    productFilters, dimSpecs, portfolioSettings, standardSupplySystem, loads, cancelToken, alternativeMatches);

            progressReporter.StepForwardBy(5);
            // Thermal parameters are fetched only for the motors that survived the query.
            IReadOnlyList<MotorProductDataWithThermalParameter> motorProductDataWithThermalParameter =
                GearedMotorQueryHelper.GetThermalParameterForMotors(this.DbAdapterForMotor, motorsSuitableForGearedMotor);

            // Starts empty so that the strategy gets an empty list, not null, when no brake is
            // needed.
            IReadOnlyList<MechanicalBrakeProductData> mechanicalBrakeProductData = new List<MechanicalBrakeProductData>();
            // A null BrakeRequired counts as No; any other value loads every mechanical brake from
            // the database.
            if ((dimSpecs.MotorDimSpecs.BrakeRequired ?? BrakeRequired.No) != BrakeRequired.No)
            {
                mechanicalBrakeProductData = this.DbAdapterForMotor.GetAllMechanicalBrakes();
            }

            progressReporter.StepForwardBy(4);
            return (GearboxData: gearBoxesSuitableForGearedMotor,
                MotorData: motorProductDataWithThermalParameter,
                MechanicalBrakeData: mechanicalBrakeProductData);
        }

        /// <summary>
        /// Gearboxes are ordered by size index (entries with no size index first), then number of
        /// stages, ratio and continuous output torque. Motors use the sort built from the portfolio
        /// settings and the caller's sorting criteria.
        /// </summary>
        private (IReadOnlyList<GearBoxProductData> SortedGearBoxProductData,
            IReadOnlyList<MotorProductDataWithThermalParameter> SortedMotorProductDataWithThermals)
            SortProducts(IReadOnlyList<GearBoxProductData> gearBoxes, IReadOnlyList<MotorProductDataWithThermalParameter> motorsWithThermalParams,
                MotorPortfolioSelectionSettings portfolioSettings, SortingCriteria sortingCriteria)
        {
            // Sorts the gearBoxes according to these criteria:
            var sortedGearBoxProductData = gearBoxes
                .OrderBy(gb => gb.GeneralData.SizeIndex?.Value)
                .ThenBy(gb => gb.MechanicalData.Stages)
                .ThenBy(gb => gb.MechanicalData.Ratio)
                .ThenBy(gb => gb.MechanicalData.OutputTorqueContinuous!.Value).ToList();

            // Sorts the motors with the sortingCriteria as criteria:
            IReadOnlyList<MotorProductDataWithThermalParameter> sortedMotorProductDataWithThermals = MotorListSortFactory
                .BuildMotorListSort(portfolioSettings, true).Sort(sortingCriteria, motorsWithThermalParams).ToList();

            return (SortedGearBoxProductData: sortedGearBoxProductData,
                SortedMotorProductDataWithThermals: sortedMotorProductDataWithThermals);
        }

        /// <summary>
        /// Builds the filter applicator, gearbox checks and strategy, then hands the whole
        /// dimensioning run to the strategy.
        /// </summary>
        private IReadOnlyList<GearedMotorOrDriveSystemData> DetermineDriveSystems(
            FindSuitableDriveSystemsInput input,
            AllLoadsAtStage loadsOnGearboxOutput,
            IMotorOrDriveSystemVoltageInformation voltageInformation,
            (IReadOnlyList<MotorProductDataWithThermalParameter> MotorProductDataWithThermalParameters, IReadOnlyList<GearBoxProductData> GearBoxProductData, IReadOnlyList<MechanicalBrakeProductData> MechanicalBrakeProductData) productsTuple,
            ProgressReporter progressReporter,
            CancellationToken cancelToken)
        {
            //Helpers for recalculation and checks
            IFilterApplication filterApplicator = new FilterApplicator4Find(input.FilterAndSortingSettings.ProductFilterSettings!);


            // The gearbox checks are built from the geared specs, the portfolio and the load data
            // provider, so they see the same loads that were used for the product queries.
            IGearboxChecks
                gearboxChecks = this.GearboxChecksFactory.GetGearboxCheck(input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs,
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                    input.LoadRelatedData.LoadDataProvider);


            // Null loads, or loads without any entry, give the all-ratios strategy whatever the
            // optimal-ratio flag says.
            IDriveSystemDimensionStrategy driveSystemStrategy = DriveSystemDimensioningStrategyFactory.CreateStrategy(
                            input.FilterAndSortingSettings.OptimalRatioOnly,
                            loadsOnGearboxOutput?.HasAtLeastOneLoad() ?? false,
                            gearboxChecks,
                            filterApplicator,
                            this.HydraCalculator);

            var dimSpecs = new GearedDimensioningSpecifications(input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                                                                input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs);

            // Unlike the brake query in GatherRequiredProducts, only an explicit Yes counts as
            // load on the mechanical system; null or other values give false here.
            bool loadOnMechanicalSystem = dimSpecs.MotorDimSpecs.BrakeRequired == BrakeRequired.Yes;
            // The voltage data carries only the drive system voltage, with null as its second
            // value. The strategy also gets the converter, motor-converter combination and axis
            // interfaces from the input, and ConstResultListSize as its list size.
            return driveSystemStrategy.DetermineDriveSystems(
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                dimSpecs,
                input.FilterAndSortingSettings.ProductFilterSettings!,
                loadsOnGearboxOutput,
                productsTuple.MotorProductDataWithThermalParameters,
                new DriveSystemVoltageData(voltageInformation.DriveSystemVoltage, null),
                productsTuple.GearBoxProductData,
                productsTuple.MechanicalBrakeProductData,
                this.HydraCalculator,
                input.LoadRelatedData.LoadDataProvider.IsMechanicalSystemAvailableForMechanicalBrake,
                loadOnMechanicalSystem,
                input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem,
                progressReporter,
                cancelToken,
                MotorCurveDataProvider,
                DeraterFactoryProvider,
                MotorDimSpecChecks4FindSuitable,
                GearboxDimSpecChecks4FindSuitable,
                input.AuxiliaryInterfaces!.ConverterDataProvider,
                input.AuxiliaryInterfaces!.CheckMotorConverterCombination,
                input.AuxiliaryInterfaces!.AxisData,
                FindSuitableDriveSystemsResult.ConstResultListSize
                );
        }

        /// <summary>
        /// Results are sorted again here because the strategy's output order follows the candidate
        /// loops, not the user's criteria. The same sort factory with the same flag is used as for
        /// the motors.
        /// </summary>
        private static FindSuitableDriveSystemsResult FinalizeResultList(
            MotorPortfolioSelectionSettings motorPortfolioSettings, SortingCriteria sortingCriteria,
            IReadOnlyList<GearedMotorOrDriveSystemData> gearedMotorOrDriveSystemDataSets, ContextFlagsForFindSuitableServices contextFlags)
        {
            //first sort
            var gearedMotorOrDriveSystemData = gearedMotorOrDriveSystemDataSets.ToList();
            gearedMotorOrDriveSystemData = MotorListSortFactory.BuildMotorListSort(motorPortfolioSettings, true)
                .Sort(sortingCriteria, gearedMotorOrDriveSystemData).ToList();

            //then shorten the list
            int maxSetLength = Math.Min(50, gearedMotorOrDriveSystemData.Count);
            gearedMotorOrDriveSystemData = gearedMotorOrDriveSystemData.GetRange(0, maxSetLength);

            return new FindSuitableDriveSystemsResult(gearedMotorOrDriveSystemData, contextFlags);
        }

        #endregion
    }
}
