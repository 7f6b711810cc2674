using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;

using OrderNumberOperations = Shared.Database.Infrastructure.Compare.OrderNumberOperations;

namespace Shared.Database.Infrastructure.Adapters.Motor
{
    /// <summary>
    /// Queries for standard 60 and 50Hz motors and their standard converters.
    /// </summary>
    internal class StandardMotorQueries : IMotorQueries
    {

        #region IMotorQueries members
        /// <summary>
        /// Returns all relevant motor base types id which macth the given filter conditions.
        /// All or none of the given specification are considered during query.
        /// </summary>
        /// <param name="context">Current database connection</param>
        /// <param name="filterSettings">filter settings for query</param>
        /// <param name="dimSpecs">Dimensioning specification for motors and if applicable, the connected converter</param>
        /// <param name="portfolioSettings">selection portfolio for motors</param>
        /// <returns>List of related product ids</returns>
        public List<int> GetRelevantMotorBaseTypeIds(
            SizerContext context,
            IReadOnlyDictionary<string, List<string>> matchOrderNumbers,
            IMotorOrDriveSystemVoltageInformation voltageInfo,
            ProductFilterSettings filterSettings,
            MotorDimensioningSpecifications dimSpecs,
            MotorPortfolioSelectionSettings portfolioSettings)
        {
            var query = context.StdMotorProducts.AsNoTracking();

            // Filters on the product table only; every step narrows the same deferred query, and
            // nothing is sent to the database until ToList.
            query = StdQueryCoolingMethods(query, dimSpecs?.CoolingMethods, voltageInfo.VoltageDataIsForDriveSystem);
            query = StdQueryFilters(query, filterSettings);
            query = StdQueryPortfolioSelectionSettingsBasic(query, portfolioSettings);
            query = StdQueryNumberOfPoles(query, dimSpecs?.PoleSpeedFrequency?.GetNumberOfPolesFromEnum());
            query = StdQueryBrake(query, dimSpecs?.BrakeRequired);

            // Match order number filter
            if (matchOrderNumbers != null)
            {
                // The keys are joined with "|" into one string so a single database function can
                // match the order number against all patterns, e.g. keys "1LE1?" and "1LG6?"
                // become "1LE1?|1LG6?".
                string orderNumbers = string.Join("|", matchOrderNumbers.Keys);
                query = query.Where(x => SizerDbFunctions.MatchOrderNumberListWithQuestionMark(orderNumbers, x.OrderNumber));
            }
    
            // Only ids are returned here; short options are checked later per combination in
            // GetMotorProductsFromBaseTypeIds.
            return query.Select(x => x.Id).ToList();
        }

        /// <summary>
        /// Returns all relevant motors as a list according to the given settings.
        /// </summary>
        /// <param name="context">Current database connection</param>
        /// <param name="filterSettings">filter settings for query</param>
        /// <param name="dimSpecs">Dimensioning specification for motors and if applicable, the connected converter</param>
        /// <param name="portfolioSettings">selection portfolio for motors</param>
        /// <returns>List of relevant motors</returns>
        public List<MotorProductData> GetMotorProductsFromBaseTypeIds(
            SizerContext context,
            List<int> baseTypeIds,
            Connection? motorConnection,
            IReadOnlyDictionary<string, List<string>> matchOrderNumbers,
            IMotorOrDriveSystemVoltageInformation voltageInfo,
            ProductFilterSettings filterSettings,
            MotorDimensioningSpecifications dimSpecs,
            MotorPortfolioSelectionSettings portfolioSettings,
            StandardSupplySystem? standardSupplySystem, CancellationToken cancelToken)
        {
            var query = context.StdMotorCombinations.AsNoTracking().Include(x => x.Product).Include(x => x.Operational)
                                                    .Where(x => baseTypeIds.Contains(x.ProductId));

            IEnumerable<StdMotorCombinationDb> motorCombination;
            // Due to the many filter-lists, the complete query execution is performed with linq (and not EF-query) and by applying Enumerable.ToList<>.
            // Step 1 : Find all relevant motor combinations
            if (portfolioSettings.MotorSolution == MotorSolution.MainsMotorAtConverter)
            {
                // Both branches execute the query with ToList, so everything from here on runs in
                // memory.
                motorCombination = GetRelevantMotorCombinations4MainsMotors(query, voltageInfo, motorConnection, dimSpecs, portfolioSettings);
            }
            else
            {
                motorCombination = GetRelevantMotorCombinations4ConverterMotors(
                    context, query, voltageInfo, motorConnection, dimSpecs, portfolioSettings, standardSupplySystem.GetValueOrDefault());
            }
            
            // Step 2 : Apply filter and order by operational data id to have the same operational data order for every call of the procedure.
            // Otherwise the possible results would have operational data with different  "OperationalId"s after SelectMany (linq equalivalent)
            motorCombination = StdApplyFilter(motorCombination, filterSettings).OrderBy(x => x.OperationalId);
            // The filter and ordering are deferred, so this check runs before any filter predicate
            // is evaluated; the loop below enumerates the ordered sequence once.
            cancelToken.ThrowIfCancellationRequested();

            // Step 3 : Convert query results to domain objects.
            var result = new List<MotorProductData>();
            foreach (var combination in motorCombination)
            {
                var terminalVoltage = MotorCommonMethods.FindVoltageForOperationalDataAndCurves(voltageInfo, combination.Product.Basic.SeriesId, combination.Operational.FreqConvSeriesId);
                var connection = MotorCommonMethods.FindConnectionForMissingOpData(motorConnection, dimSpecs?.Windings);

                // check "Match order number filter" on short options level
                var isMatchOnShortOptionLevel = true;
                if (matchOrderNumbers != null)
                {
                    // A combination passes when any short option of any listed order number
                    // matches the product short options; with an empty dictionary nothing passes,
                    // so the result is empty.
                    isMatchOnShortOptionLevel = matchOrderNumbers.Values.Any(shortOptions => shortOptions.Any(shortOption => SizerDbFunctions.MatchShortOptionsExtended(combination.Product.ShortOptions, shortOption, string.Empty)));
                }

                if (isMatchOnShortOptionLevel)
                {
					var (curveMain, curveSecondary, listCurves) = GetCurves(context, terminalVoltage ?? 0, combination.Operational);

					var productCertificates = combination.Operational.ProductCertificates;

					result.Add(MotorCommonMethods.MakeMotorProductData(combination.Product, productCertificates, combination.Operational, curveMain, curveSecondary, listCurves, connection));
				}
			}

            cancelToken.ThrowIfCancellationRequested();
            return result;
        }

        /// <summary>
        /// Returns all motor specifications for given motor type exactly matching with the given conditions.
        /// </summary>
        /// <param name="context">Current database connection</param>
        /// <param name="motorBaseTypeId">Id of motor base type</param>
        /// <param name="terminalVoltage">Terminal voltage of motor</param>
        /// <param name="motorConnection">Connection of motor. Null, if connection is not specified.</param>
        /// <param name="fcSeriesId">Id of coupling converter</param>
        /// <returns>Motor types as list</returns>
        public MotorProductData GetMotorByConditions(SizerContext context, MotorBaseTypeId motorBaseTypeId, double? terminalVoltage, Connection? motorConnection, int? fcSeriesId, MotorDimensioningSpecifications dimSpecs,  StandardSupplySystem standardSupplySystem, CancellationToken cancelToken)
        {
            // Query#1: Get entry for motor base type
            var dbBaseProductList = StdQueryMotorBaseTypeId(context.StdMotorProducts.AsNoTracking(),
                motorBaseTypeId?.ProductId.OrderNumber, motorBaseTypeId?.ProductId.ShortOptions)
                .Where(x => x.Basic.DeviceVersion != null)
                .Take(2).ToList();
            cancelToken.ThrowIfCancellationRequested();

            // Zero or several matching products both yield null, so an ambiguous order number
            // never picks an arbitrary motor.
            if (dbBaseProductList.Count != 1)
            {
                return null;
            }

            // Dimensioning specs are mandatory for standard motors
            if (dimSpecs == null)
            {
                return null;
            }

            // Query#2: Get combination based on motor type parameter
            var basicProduct = dbBaseProductList.FirstOrDefault(); 
            var query = context.StdMotorCombinations.AsNoTracking().Where(x => x.ProductId == basicProduct.Id);
            // -1 means no converter series; rows without a converter series match any converter.
            if (fcSeriesId.HasValue && fcSeriesId.Value != -1)
            {
                query = query.Where(x => x.Operational.FreqConvSeriesId == null || x.Operational.FreqConvSeriesId == fcSeriesId);
            }

            query = StdQueryMotorConnection(query, motorConnection);
            // Query#3: Include operational data.
            query = query.Include(x => x.Operational).AsQueryable();

            // Use min and max voltage as criterion for operational data if terminal voltaghe is not given.
            var terminalVoltageValue = (terminalVoltage.HasValue && !double.IsNaN(terminalVoltage.Value)) ? terminalVoltage.Value : 0; //Assume 0 as voltage, if voltage not set
            if (terminalVoltage.HasValue)
            {
                // Round the fix and plausible motor terminal voltage to 3 significant digits, so that correspondence with 
                // operational database entries (Motor_OperationalData) with precision 5
                // is independent from any divergences digits starting from the 4th digit.
                var (roundedTerminalVoltage, _) = terminalVoltageValue.RoundToSigDigits(3);
                query =
                    query.Where(x => x.Operational.MinVoltage <= roundedTerminalVoltage)
                         .Where(x => x.Operational.MaxVoltage >= roundedTerminalVoltage);
            }
            
            query = StdQueryOperationalDimSpecs(query, dimSpecs);

            if (basicProduct?.Basic.IsDriveSystem == true)
            {
                if (dimSpecs.InverterMounting == InverterMounting.WallMounted)
                {
                    query = StdQueryDaisyChain(query, dimSpecs.DaisyChain);
                }

                if (dimSpecs.PulseFrequency.HasValue)
                {
                    var pulseFrequency = dimSpecs.PulseFrequency.Value.ToDbValue();
                    query = query.Where(x => x.Operational.PulseFrequency.Value.Equals(pulseFrequency));
                }
            }
            else if (basicProduct?.Basic.Type.HasFlag(MotorTypeDb.ConverterDutyMotor) == true)
            {
                query = QueryFrequency4ConverterMotors(context, query, new List<int>{ basicProduct.Basic.SeriesId }, standardSupplySystem);
            }

            // The remaining rows are loaded and narrowed to those whose reference voltage is
            // closest to the terminal voltage; all rows that tie on that voltage are kept.
            query = FindCombinationsWithClosestVoltage(query.ToList(), terminalVoltage ?? 0).AsQueryable();

            // Step#2 : get operational data, if existing.
            var combination = query.FirstOrDefault();

            MotorCurveDb curveMain = null;
            MotorCurveDb curveSecondary = null;
            List<MotorCurveDb> listCurves = new List<MotorCurveDb>();
            // Without a terminal voltage no curves are loaded and the operational data is dropped
            // further down, so only basic data and certificates are returned.
            if (terminalVoltage.HasValue)
            {
                if (combination?.Operational != null)
                {
                    (curveMain, curveSecondary, listCurves) = GetCurves(
                        context, terminalVoltage.Value, combination.Operational);
                }
            }

            cancelToken.ThrowIfCancellationRequested();
            var certificates = combination?.Operational?.ProductCertificates;

            if (combination == null)
            {
                // Without a matching combination the certificates come from any combination of the
                // product, so the basic data still carries them.
                certificates = context.StdMotorCombinations.AsNoTracking().Where(x => x.ProductId == basicProduct.Id).Select(x => x.Operational.ProductCertificates)
                    .FirstOrDefault();
            }

            var operationalData = combination?.Operational;
            if (!terminalVoltage.HasValue)
            {
                operationalData = null;
            }

            var connection = MotorCommonMethods.FindConnectionForMissingOpData(motorConnection, dimSpecs?.Windings);

            return MotorCommonMethods.MakeMotorProductData(basicProduct, certificates, operationalData, curveMain, curveSecondary, listCurves, connection);
        }
        public MotorProductData GetMotorByConditions(SizerContext context, MotorBaseTypeId motorBaseTypeId, Connection? motorConnection, IMotorOrDriveSystemVoltageInformation motorVoltageInfo, MotorDimensioningSpecifications dimSpecs, StandardSupplySystem standardSupplySystem, CancellationToken cancelToken)
        {
            // Query#1: Get entry for motor base type
            var dbBaseProductList = StdQueryMotorBaseTypeId(context.StdMotorProducts.AsNoTracking(),
                                                            motorBaseTypeId?.ProductId.OrderNumber, motorBaseTypeId?.ProductId.ShortOptions)
                                    .Where(x => x.Basic.DeviceVersion != null)
                                    .Take(2).ToList();
            cancelToken.ThrowIfCancellationRequested();

            if (dbBaseProductList.Count != 1)
            {
                return null;
            }

            // Dimensioning specs are mandatory for standard motors
            if (dimSpecs == null)
            {
                return null;
            }

            // Query#2: Get combination based on motor type parameter
            var basicProduct = dbBaseProductList.FirstOrDefault();
            var query = context.StdMotorCombinations.Include(x => x.Operational)
                               .AsNoTracking().Where(x => x.ProductId == basicProduct.Id);
            query = StdQueryMotorConnection(query, motorConnection);
            // Unlike the overload above, voltage and converter criteria come from the voltage
            // information, including the per-series voltage ranges for motor-only use.
            query = StdQueryMinMaxVoltageAndFcId(query, motorVoltageInfo);
            query = StdQueryOperationalDimSpecs(query, dimSpecs);

            if (basicProduct?.Basic.IsDriveSystem == true)
            {
                if (dimSpecs.InverterMounting == InverterMounting.WallMounted)
                {
                    query = StdQueryDaisyChain(query, dimSpecs.DaisyChain);
                }

                if (dimSpecs.PulseFrequency.HasValue)
                {
                    var pulseFrequency = dimSpecs.PulseFrequency.Value.ToDbValue();
                    query = query.Where(x => x.Operational.PulseFrequency.Value.Equals(pulseFrequency));
                }
            }
            else if (basicProduct?.Basic.Type.HasFlag(MotorTypeDb.ConverterDutyMotor) == true)
            {
                query = QueryFrequency4ConverterMotors(context, query, new List<int> {basicProduct.Basic.SeriesId },
                    standardSupplySystem);
            }

            query = query.Include(x => x.Product).AsQueryable();
            var result = new List<StdMotorCombinationDb>();
            // Keeps only the combinations of one converter series and the closest reference
            // voltage; the result stays empty when no voltage can be found for the series.
            ReduceCombinationsByTerminalVoltageForOneMotor(query.ToList(), motorVoltageInfo, result);

            // Step#2 : get operational data, if existing.
            var combination = result.FirstOrDefault();
            MotorCurveDb curveMain = null;
            MotorCurveDb curveSecondary = null;
            List<MotorCurveDb> listCurves = new List<MotorCurveDb>();

            double? terminalVoltage = null;
            if (combination != null)
            {
                // The voltage is derived from the chosen combination's series and converter
                // series, so curves and operational data only appear when a combination survived.
                terminalVoltage = MotorCommonMethods.FindVoltageForOperationalDataAndCurves(
                    motorVoltageInfo, combination.Product.Basic.SeriesId, combination.Operational.FreqConvSeriesId);
            }
            if (terminalVoltage.HasValue)
            {
                if (combination?.Operational != null)
                {
                    (curveMain, curveSecondary, listCurves) = GetCurves(
                        context, terminalVoltage.Value, combination.Operational);
                }
            }

            cancelToken.ThrowIfCancellationRequested();
            var certificates = combination?.Operational?.ProductCertificates;

            if (combination == null)
            {
                certificates = context.StdMotorCombinations.AsNoTracking().Where(x => x.ProductId == basicProduct.Id).Select(x => x.Operational.ProductCertificates)
                    .FirstOrDefault();
            }

            var operationalData = combination?.Operational;
            if (!terminalVoltage.HasValue)
            {
                operationalData = null;
            }

            var connection = MotorCommonMethods.FindConnectionForMissingOpData(motorConnection, dimSpecs?.Windings);

            return MotorCommonMethods.MakeMotorProductData(basicProduct, certificates, operationalData, curveMain, curveSecondary, listCurves, connection);
        }

        public MotorOperationalData GetMatchingOperationalData(SizerContext context, string matchOrderNumber,
            string shortOptions, MotorDimensioningSpecifications dimSpecs, double? terminalVoltage, int? fcSeriesId)
        {
            // limit number of motors
            var matchOrderNoPrefix = matchOrderNumber.Substring(0, 4);
            var productIdList = context.StdMotorProducts.AsNoTracking()
                .Where(x => x.OrderNumber.StartsWith(matchOrderNoPrefix) && 
                            SizerDbFunctions.MatchOrderNumbersWithQuestionMark(matchOrderNumber, x.OrderNumber))
                .Where(x => SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions))
                .Select(x => x.Id)
                .ToList();

            var query = context.StdMotorCombinations.AsNoTracking()
                .Include(x => x.Product).Include(x => x.Operational)
                .Where(x => productIdList.Contains(x.ProductId));

            query = StdQueryMinMaxVoltageAndFcId(query, terminalVoltage, fcSeriesId, null);
            query = StdQueryOperationalDimSpecs(query, dimSpecs);
            query = QueryDimSpecs4DriveSystem(query, dimSpecs);

            // Steps to determine closest voltage must be done locally because dynamic predicate does not work with entity framework
            if (terminalVoltage.HasValue)
            {
                // Only runs with a voltage; without one, the first of all matching combinations is
                // used.
                query = FindCombinationsWithClosestVoltage(query.ToList(), terminalVoltage.Value).AsQueryable();
            }

            var order = query.ToList();
            if (!order.Any())
            {
                return null;
            }

            // opData is not null
            var opData = order.First();
            return MotorCommonMethods.MakeMotorProductData(
                opData.Product, null, opData.Operational, null, null, null, Connection.Star).OperationalData;
        }

        /// <summary>
        /// Returns basic properties of motor.
        /// </summary>
        /// <param name="context">Current database connection</param>
        /// <param name="motorBaseTypeId">Id of motor base type. Contains product id of MotorProductData.</param>
        /// <returns>Basic properties of motor or null if nothing found</returns>
        public MotorBasicData GetMotorBasicData(SizerContext context, MotorBaseTypeId motorBaseTypeId, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();

            // Query#1: Get entry for motor base type
            var dbBaseProductList = StdQueryMotorBaseTypeId(context.StdMotorProducts.AsNoTracking(),
                                                            motorBaseTypeId?.ProductId?.OrderNumber, motorBaseTypeId?.ProductId?.ShortOptions)
                                    .Where(x => x.Basic.DeviceVersion != null)
                                    .Take(2).ToList();
            cancelToken.ThrowIfCancellationRequested();

            // to avoid multiple matches
            if (dbBaseProductList.Count != 1)
            {
                return null;
            }

            // The certificates and the operational data are passed as null and only the basic data
            // is taken from the result, so the connection value has no effect on it.
            return MotorCommonMethods.MakeMotorProductData(dbBaseProductList.FirstOrDefault(), null, null, null, null, null, Connection.Star).BasicData;
        }

        /// <summary>
        /// Selects all motors with the given order number prefix.
        /// </summary>
        /// <param name="context">Current database connection</param>
        /// <param name="matchOrderNumber">Matchcode for order numbers. Short options are not considered.</param>
        /// <param name="portfolioSettings">selection portfolio for motors</param>
        /// <param name="cancelToken">Cancellation token for asynchronous query.</param>
        /// <returns>List of motors (Product data). The Input parameter (FunctionalOrderFirstPosition) must be ignored</returns>
        public List<MotorProductData> GetMotorsWithMatchingOrderNumber(SizerContext context, string matchOrderNumber, MotorPortfolioSelectionSettings portfolioSettings, CancellationToken cancelToken)
        {
            var motorListToReturn = new List<MotorProductData>();
            // Short options are not considered here, so every short-option variant and every
            // combination of a matching order number is returned.
            var productIdList = StdQueryMotorSolution(
                    context.StdMotorProducts.AsNoTracking().Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(matchOrderNumber, x.OrderNumber)),
                    portfolioSettings.MotorSolution)
                .Select(x => x.Id).ToList();
            var query = context.StdMotorCombinations.AsNoTracking().Include(x => x.Product).Include(x => x.Operational)
                               .Where(x => productIdList.Contains(x.ProductId));
            cancelToken.ThrowIfCancellationRequested();

            foreach (var stdMotorCombinationDb in query)
            {
                motorListToReturn.Add(MotorCommonMethods.MakeMotorProductData(stdMotorCombinationDb.Product,
                    stdMotorCombinationDb.Operational.ProductCertificates,
                    stdMotorCombinationDb.Operational, null, null, null, Connection.Star));
            }

            cancelToken.ThrowIfCancellationRequested();
            return motorListToReturn;
        }

        /// <summary>
        /// Finds motor base type part of the order number and the ShortOption parts, which exactly match with the motor matchcode.
        /// </summary>
        /// <param name="context">Current database connection</param>
        /// <param name="matchOrderNumber">Matchcode of order number</param>
        /// <param name="matchShortOptions">Matchcode of ShortOptions</param>
        /// <param name="motorSolution">Motor solution for which the order number should be determined.</param>
        /// <returns>Order number and ShortOptions</returns>
        public (ProductId productId, int seriesId) FindMotorBaseTypeMatchingOrderNumberAndShortOptions(
            SizerContext context, string matchOrderNumber, string matchShortOptions, MotorSolution? motorSolution)
        {
            if (string.IsNullOrEmpty(matchOrderNumber))
            {
                return (null, -1);
            }

            // A match code shorter than four characters throws here; null and empty already
            // returned above.
            var orderNoPrefix = matchOrderNumber.Substring(0, 4);
            var productIdList = StdQueryMotorSolution(
                    context.StdMotorProducts.AsNoTracking().
                        Where(x => x.OrderNumber.StartsWith(orderNoPrefix) &&
                                   SizerDbFunctions.MatchOrderNumbersWithQuestionMark(matchOrderNumber, x.OrderNumber)), motorSolution)
                .Select(x => x.Id).ToList();

            var entry = context.StdMotorCombinations.AsNoTracking()
                               .Include(x => x.Product).Include(x => x.Operational)
                               .Where(x => productIdList.Contains(x.ProductId))
                               .OrderBy(x => x.ProductId).ToList() // make query deterministic
                               .Where(x => SizerDbFunctions.MatchShortOptionsExactly(matchShortOptions, 
                                    OrderNumberOperations.MergeShortOptions(x.Product.ShortOptions, x.Operational.OperationalShortOptions)))
                               .FirstOrDefault();

            if (entry == null)
            {
                return (null, -1);
            }

            var (orderNumber, shortOptions) =
                OrderNumberOperations.MergeOrderNumberAndShortOptions(
                    entry.Product.OrderNumber, entry.Product.ShortOptions,
                    entry.Operational?.OperationalOrderNumber, entry.Operational?.OperationalShortOptions);

            // Null short options become an empty string in the returned id.
            return (new ProductId(orderNumber, shortOptions ?? string.Empty, ""), entry.Product.Basic.SeriesId);
        }

        /// <summary>
        /// Returns prepared MotorProductData object for permissible motor operation signaling.
        /// More details -> CheckName="MotorSignal"
        /// </summary>
        /// <param name="context">Current database connection</param>
        /// <param name="orderNumber">Order number</param>
        /// <param name="shortOptions">Short option suffix</param>
        /// <param name="motorFrequency">motor frequency (50/60 Hz for direct starting or range for frequency converter)</param>
        /// <param name="voltageForOperationalDataAndCurves">Voltage for Operational Data</param>
        /// <param name="optimizedFor">Main efficiency or cost</param>
        /// <returns>Product data object</returns>
        public MotorProductData GetAlternativeMotor(SizerContext context, string orderNumber,
            string shortOptions, int motorFrequency, double voltageForOperationalDataAndCurves, OptimizedFor optimizedFor)
        {
            // Exact order number and short options; a null or empty shortOptions only matches rows
            // whose short options are null.
            var products = StdQueryMotorBaseTypeId(context.StdMotorProducts.AsNoTracking(), orderNumber, shortOptions).Take(2).ToList();

            // to avoid multiple matches
            if (products.Count != 1)
            {
                return null;
            }

            var selectedProduct = products.FirstOrDefault();
            var combinations = context.StdMotorCombinations.AsNoTracking().Where(x => x.ProductId == selectedProduct.Id)
                                      .Include(x => x.Operational)?.Select(x => x.Operational);

            // Certificates are read from the first combination before the frequency and
            // optimization filters, so they stay set even if no alternative remains.
            var productCertificates = combinations?.FirstOrDefault()?.ProductCertificates;

            // A frequency of 0 or less means no frequency filter.
            if (motorFrequency > 0)
            {
                combinations = combinations.Where(x => x.Frequency.Equals(motorFrequency));
            }

            var optimizedForDb = optimizedFor.ToDbEnum();          
            // The alternative is a combination optimized for something other than the given
            // criterion; ordering by id makes ties in the closest-voltage search resolve to the
            // lowest id.
            combinations = combinations.Where(x => x.OptimizedFor != optimizedForDb).OrderBy(x => x.Id);

            // use voltage for EMail and conformity evaluation, i.e. for "click on result value"..
            var operationalData = FindOperationalDataWithClosestVoltage(
                combinations.ToList(), voltageForOperationalDataAndCurves);
            // Operational data may be null here; GetCurves then returns no curves and an empty
            // list.
            var curves = GetCurves(context, voltageForOperationalDataAndCurves, operationalData);
            return MotorCommonMethods.MakeMotorProductData(selectedProduct, productCertificates, operationalData, curves.curveMain, curves.curveSecondary, curves.listCurves, Connection.Star);
        }
		#endregion

		#region Helper methods

		private static List<StdMotorCombinationDb> GetRelevantMotorCombinations4MainsMotors(
            IQueryable<StdMotorCombinationDb> query, IMotorOrDriveSystemVoltageInformation voltageInfo,
            Connection? motorConnection, MotorDimensioningSpecifications dimSpecs,
            MotorPortfolioSelectionSettings portfolioSettings)
        {
            // for normal motors, the OperationalData must match with the voltage data specification.
            query = StdQueryCertificates(query, portfolioSettings);
            query = StdQueryMotorConnection(query, motorConnection);
            query = StdQueryOperationalDimSpecs(query, dimSpecs);

            // Drive system => for all motors of the drive system, the voltage Le-Lv must be in between motor Voltage MinimumVoltage(=(Le-Lv)min) and MaximumVoltage (=(Le-Lv)max)
            // Motor only => the voltage Le-Lv must be in between motor Voltage MinimumVoltage(=(Le-Lv)min) and MaximumVoltage (=(Le-Lv)max)
            if (voltageInfo.VoltageDataIsForDriveSystem)
            {
                query = QueryDimSpecs4DriveSystem(query, dimSpecs);
            }

            // The voltage criteria come last and the query is executed right afterwards, so the
            // in-memory reduction only sees combinations inside the voltage ranges.
            query = StdQueryMinMaxVoltageAndFcId(query, voltageInfo);
            return ReduceCombinationsByConverterSeries(query.ToList(),voltageInfo);
        }

        private static List<StdMotorCombinationDb> ReduceCombinationsByConverterSeries(
            List<StdMotorCombinationDb> combinations, IMotorOrDriveSystemVoltageInformation voltageInfo)
        {
            //  Evaluate all relevant products.
            var relevantProductIds = combinations.Select(x => x.ProductId).Distinct();

            // Now, reduce the number of returned opData with help of FreqConvSeries-ID.
            var result = new List<StdMotorCombinationDb>(combinations.Count);

            foreach (var id in relevantProductIds)
            {
                var matchedCombis = combinations.Where(x => x.ProductId == id).ToList();
                if (matchedCombis.Count == 0)
                {
                    continue;
                }

                // For motor-only use the selected converter series wins when the product has data
                // for it; otherwise, and always for drive systems, the first distinct converter
                // series found is used, which may be null.
                int? convSeriesId = !voltageInfo.VoltageDataIsForDriveSystem && matchedCombis.Any(x => x.Operational.FreqConvSeriesId == voltageInfo.FreqConvSeriesId)
                    ? voltageInfo.FreqConvSeriesId
                    : matchedCombis.Select(x => x.Operational.FreqConvSeriesId).Distinct().FirstOrDefault();

                // Each product keeps the combinations of one converter series only, so a motor is
                // not listed once per converter.
                result.AddRange(matchedCombis.Where(x => x.Operational.FreqConvSeriesId == convSeriesId));
            }
            return result;
        }

        private static List<StdMotorCombinationDb> GetRelevantMotorCombinations4ConverterMotors(
            SizerContext context, IQueryable<StdMotorCombinationDb> query, IMotorOrDriveSystemVoltageInformation voltageInfo,
            Connection? motorConnection, MotorDimensioningSpecifications dimSpecs,
            MotorPortfolioSelectionSettings portfolioSettings, StandardSupplySystem standardSupplySystem)
        {
            // Evaluate series id for: Motor terminal voltage matches ProductionData.Voltage of used motor series of converter motors.
            // For each possible series, there will the criterion (Le-Lv)min <= Ve-rms <= (Le-Lv)max be evaluated which is
            // finally ORed for all possible motor series of the current configuration.
            // No filter on PowerData.FreqConvSeries, because motor voltages must be in between (Le-Lv)min and (Le-Lv)max.
            // For drive systems, the 50 or 60 Hz specification is only to evaluated if no voltage data for drimve systems id set in voltageInfo.
            query = StdQueryMinMaxVoltageAndFcId(query, voltageInfo);
            query = StdQueryCertificates(query, portfolioSettings);
            query = StdQueryMotorConnection(query, motorConnection);
            query = StdQueryOperationalDimSpecs(query, dimSpecs);

            if (voltageInfo.VoltageDataIsForDriveSystem) // drive system
            {
                query = QueryDimSpecs4DriveSystem(query, dimSpecs);
            }
            else
            {
                query = QueryFrequency4ConverterMotors(context, query, portfolioSettings.MotorSeries, standardSupplySystem);
            }
            return ReduceCombinationsByTerminalVoltage(query.ToList(), voltageInfo);
        }
        private static List<StdMotorCombinationDb> ReduceCombinationsByTerminalVoltage(
            List<StdMotorCombinationDb> combinations, IMotorOrDriveSystemVoltageInformation voltageInfo)
        {
            //  Evaluate all relevant products.
            var relevantProductIds = combinations.Select(x => x.ProductId).Distinct();

            // Now, reduce the number of returned opData with help of FreqConvSeries-ID.
            var result = new List<StdMotorCombinationDb>(combinations.Count());

            foreach (var id in relevantProductIds)
            {
                var combinations4EachId = combinations.Where(x => x.ProductId == id).ToList();
                if (!combinations4EachId.Any())
                {
                    continue;
                }

                ReduceCombinationsByTerminalVoltageForOneMotor(combinations4EachId, voltageInfo, result);
            }

            return result;
        }

        private static void ReduceCombinationsByTerminalVoltageForOneMotor(
            List<StdMotorCombinationDb> combinations4MotorId, IMotorOrDriveSystemVoltageInformation voltageInfo, List<StdMotorCombinationDb> resultList)
        {
            if (combinations4MotorId.Count == 0)
            {
                return;
            }

            // Same converter-series rule as ReduceCombinationsByConverterSeries: the selected
            // series if present for motor-only use, else the first distinct one.
            int? convSeriesId = !voltageInfo.VoltageDataIsForDriveSystem && combinations4MotorId.Any(x =>
                x.Operational.FreqConvSeriesId == voltageInfo.FreqConvSeriesId)
                ? voltageInfo.FreqConvSeriesId
                : combinations4MotorId.Select(x => x.Operational.FreqConvSeriesId).Distinct().FirstOrDefault();
		    var combinations = combinations4MotorId.Where(x => x.Operational.FreqConvSeriesId == convSeriesId).ToList();

            // The list cannot be empty: the chosen series either equals the selected one found in
            // the list or was taken from the list itself.
            var voltage = MotorCommonMethods.FindVoltageForOperationalDataAndCurves(voltageInfo, combinations
                                                .First().Product.Basic.SeriesId, convSeriesId);// StdQuerySeries(): outer loop ensures non-null values
            if (!voltage.HasValue)
            {
                return;
            }

            var query = FindCombinationsWithClosestVoltage(combinations, voltage.Value).ToList();
            if (query.Any())
            {
                resultList.AddRange(query);
            }
        }

        private static IEnumerable<StdMotorCombinationDb> FindCombinationsWithClosestVoltage(
            List<StdMotorCombinationDb> combinations4Id, double voltage)
        {
            // Tracks the smallest distance; with an empty list voltageToUse stays 0 and only rows
            // with reference voltage 0 are returned.
            var diff2Voltage = double.MaxValue;
            var voltageToUse = 0d;
            foreach (var combination in combinations4Id)
            {
                var volDif = Math.Abs(combination.Operational.ReferenceVoltage - voltage);
                // Uses a tolerant comparison, so a later reference voltage that is only marginally
                // closer does not replace the first one found.
                if (Siemens.Sizer.Significance.Compare.Double.IsLower(volDif, diff2Voltage))
                {
                    voltageToUse = combination.Operational.ReferenceVoltage;
                    diff2Voltage = volDif;
                }
            }
            // Exact equality against a stored reference voltage; every combination sharing it is
            // returned, e.g. references 380, 400, 400 with voltage 405 returns both 400 rows.
            return combinations4Id.Where(x => x.Operational.ReferenceVoltage == voltageToUse);
        }

        private static StdMotorOperationalDb FindOperationalDataWithClosestVoltage(
            IEnumerable<StdMotorOperationalDb> combinations4Id, double voltage)
        {
            var diff2Voltage = double.MaxValue;
            StdMotorOperationalDb result = null;
            foreach (var combination in combinations4Id)
            {
                var volDif = Math.Abs(combination.ReferenceVoltage - voltage);
                // Strict less-than keeps the first of equally close entries; null when the input
                // is empty.
                if (volDif < diff2Voltage)
                {
                    result = combination;
                    diff2Voltage = volDif;
                }
            }
            return result;
        }
        #endregion

        #region Curve query methods
        /// <summary>
        /// Returns main and secondary motor curves.
        /// </summary>
        /// <param name="context">Current database connection</param>
        /// <param name="terminalVoltage">Voltage, use as criterion for selection of main and secondary curves</param>
        /// <param name="selectedOperationalDataDb">Operational data for which the curves should be evaluated</param>
        /// <returns>Main, secondary curve and all present curves</returns>
        public static (MotorCurveDb curveMain, MotorCurveDb curveSecondary, List<MotorCurveDb> listCurves) GetCurves(
                SizerContext context, double terminalVoltage, StdMotorOperationalDb selectedOperationalDataDb)
        {
            if (selectedOperationalDataDb != null)
            {
                // Step 1 : select all curve combinations matching with operational data.
                var listCurves = context.StdMotorCurveCombinations.AsNoTracking()
                    .Where(x => x.OperationalId == selectedOperationalDataDb.Id).Select(x => x.Curve).ToList();

                // Step 2: select curve (main and secondary) with closest voltage to given terminal voltage
                var (curveMain, curveSecondary) = MotorCommonMethods.GetMainAndSecondaryMotorCurves(listCurves, terminalVoltage);

                return (curveMain, curveSecondary, listCurves);
            }

            return (null, null, new List<MotorCurveDb>());
        }
        #endregion

        #region company specific elementary query methods
        public static IQueryable<StdMotorProductDb> StdQueryFilters(IQueryable<StdMotorProductDb> query, ProductFilterSettings filterSettings)
        {
            // Product series id
            var productSeriesIdList = filterSettings?.SelectionFilter?.FirstOrDefault(x => x.CriteriaId == "ID_ProductSeries")?.SelectedValues;
            // Selection values that are not integers are skipped; if none parse, the list is empty
            // and no product passes.
            if (productSeriesIdList != null)
            {
                // Convert the string values to integers
                var productSeriesIdListConverted = new List<int>();
                foreach (var stringValue in productSeriesIdList)
                {
                    if (int.TryParse(stringValue, out var intValue))
                    {
                        productSeriesIdListConverted.Add(intValue);
                    }
                }

                query = query.Where(x => productSeriesIdListConverted.Contains(x.Basic.SeriesId));
            }

            // Shaft height
            var shaftHeightCriterion = filterSettings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == "ID_ShaftHeight");
            if (shaftHeightCriterion != null)
            {
                // Min value
                if (shaftHeightCriterion.MinValue.HasValue)
                {
                    // Tolerant comparisons keep shaft heights equal to the limits within
                    // floating-point tolerance.
                    query = query.Where(x => SizerDbFunctions.IsDoubleLower(x.Basic.ShaftHeight, shaftHeightCriterion.MinValue.Value.Value) == false);
                }

                // Max value
                if (shaftHeightCriterion.MaxValue.HasValue)
                {
                    query = query.Where(x => SizerDbFunctions.IsDoubleGreater(x.Basic.ShaftHeight, shaftHeightCriterion.MaxValue.Value.Value) == false);
                }
            }

            // Internal motor type
            var internalMotorTypeCriterion = filterSettings?.PureTextFilter?.FirstOrDefault(x => x.CriteriaId == "ID_InternalMotorType");
            if (!string.IsNullOrEmpty(internalMotorTypeCriterion?.TextValue))
            {
                var trimmedFilterString = internalMotorTypeCriterion.TextValue.Trim();
                // Case and collation of Contains follow the database translation.
                query = query.Where(x => x.Basic.InternalMotorType != null && x.Basic.InternalMotorType.Contains(trimmedFilterString));
            }

            return query;
        }

        /// <summary>
        /// Limit to motors with the given cooling methods.
        /// No limitation, if coolingMethods == null or coolingMethods is empty list.
        /// </summary>
        /// <param name="query">database queryable which should be limited to given cooling methods</param>
        /// <param name="coolingMethods">cooling methods</param>
        /// <param name="isDriveSystem">indicates whether a drive system or motor only must be selected</param>
        /// <returns>Extended database query</returns>
        public static IQueryable<StdMotorProductDb> StdQueryCoolingMethods(IQueryable<StdMotorProductDb> query, 
            IReadOnlyList<CoolingMethod> coolingMethods, bool isDriveSystem)
        {
            // No limitation of cooling methods.
            if (coolingMethods == null)
            {
                return query;
            }

            // no limitation for complete drive system
            if (isDriveSystem)
            {
                return query;
            }

            // No matches at all
            if (!coolingMethods.Any())
            {
                // An empty list filters out every product, unlike null, which filters nothing.
                return query.Where(x => new List<MotorCoolingMethodDb>().Contains(x.Basic.CoolingMethod));
            }

            // Filtering
            var coolingMethodsDb = new List<MotorCoolingMethodDb>();
            foreach (var coolingMethod in coolingMethods)
            {
                coolingMethodsDb.Add(coolingMethod.ToDbEnum());
            }
            return query.Where(x => coolingMethodsDb.Contains(x.Basic.CoolingMethod));
        }

        /// <summary>
        /// Define query result on basic product data.
        /// All motors of given series and with given explosion proof will be selected.
        /// </summary>
        /// <param name="query">database queryable which should be extended</param>
        /// <param name="settings">motor portfolio settings</param>
        /// <returns>Extended database queryable</returns>
        public static IQueryable<StdMotorProductDb> StdQueryPortfolioSelectionSettingsBasic(IQueryable<StdMotorProductDb> query, MotorPortfolioSelectionSettings settings)
        {
            query = StdQuerySeriesId(query, settings);
            query = StdQueryExplosionProtection(query, settings);
            query = StdQueryAmbientOptions(query, settings);
            query = StdQueryMotorSolution(query, settings.MotorSolution);

            return query;
        }
        #endregion

			#region Sizer/system-specific elementary query methods (database access)
			// These elementary queries are used by one or more company-specific query implementations (public methods and of the class Standard

			/// <summary>
			/// Adds series id in the portfolio selection settings to the query as list element.
			/// </summary>
			/// <param name="query">database queryable which should be extended</param>
			/// <param name="settings">motor portfolio settings</param>
			/// <returns>Extended database queryable</returns>
			public static IQueryable<StdMotorProductDb> StdQuerySeriesId(IQueryable<StdMotorProductDb> query, MotorPortfolioSelectionSettings settings)
        {
            // MotorSeries must not be null; an empty list selects no product.
            return query.Where(x => settings.MotorSeries.Contains(x.Basic.SeriesId));
        }

		/// <summary>
		/// Determines the number of motor poles.
		/// An attempt to combine with StdQueryPoleSpeedFrequency failed because of the translation issues forwith dynamic lambda expressions in EF Core.
		/// </summary>
		/// <param name="query">Queryable</param>
		/// <param name="numberOfPoles">Number of poles</param>
		/// <returns>Filtered queryable</returns>
		public static IQueryable<StdMotorProductDb> StdQueryNumberOfPoles(IQueryable<StdMotorProductDb> query, long? numberOfPoles)
        {
            if (numberOfPoles.HasValue)
            {
                query = query.Where(x => x.Basic.NumberOfPoles == numberOfPoles);
            }
            return query;
        }

        public static IQueryable<StdMotorProductDb> StdQueryExplosionProtection(IQueryable<StdMotorProductDb> query, MotorPortfolioSelectionSettings settings)
        {
            // HasFlag keeps products whose protection flags include all of the requested ones.
            query = query.Where(x => x.Basic.ExplosionProtectionGas.HasFlag(
                                         settings.ExplosionProtectionGas.ToDbEnum()));

            query = query.Where(x => x.Basic.ExplosionProtectionDust.HasFlag(
                                         settings.ExplosionProtectionDust.ToDbEnum()));

            return query;
        }

        public static IQueryable<StdMotorProductDb> StdQueryAmbientOptions(IQueryable<StdMotorProductDb> query,
            MotorPortfolioSelectionSettings settings)
        {
            if (settings.AmbientConditions == null)
            {
                return query;
            }

            // A product passes only if its maximum altitude and ambient temperature both cover the
            // installation conditions.
            return query.Where(x =>
				x.Basic.MaxAltitude >= settings.AmbientConditions.CommonConditions.InstallationAltitude &&
				x.Basic.MaxAmbientTemperature >= settings.AmbientConditions.CommonConditions.AmbientTemperature);
        }

        public static IQueryable<StdMotorProductDb> StdQueryMotorSolution(IQueryable<StdMotorProductDb> query,
            MotorSolution? motorSolution)
        {
            if (!motorSolution.HasValue)
            {
                return query;
            }

            // A product passes when its type flags include the flag of the requested solution.
            return query.Where(x => x.Basic.Type.HasFlag(motorSolution.Value.ToMotorTypeDb()));
        }

        public static IQueryable<StdMotorProductDb> StdQueryMotorBaseTypeId(
            IQueryable<StdMotorProductDb> query, string orderNumber, string shortOptions)
        {
            query = query.Where(x => x.OrderNumber == orderNumber);

            // Generate empty short code in case short options are null or empty.
            if (string.IsNullOrEmpty(shortOptions))
            {
                // Null and empty short options are both matched against a null database value,
                // never an empty string.
                query = query.Where(x => x.ShortOptions == null);
            }
            else
            {
                query = query.Where(x => x.ShortOptions == shortOptions);
            }

            return query;
        }

        public static IQueryable<StdMotorCombinationDb> StdQueryCertificates(IQueryable<StdMotorCombinationDb> query, MotorPortfolioSelectionSettings settings)
        {
            if (settings.ProductCertificates != ProductCertificates.None) // not certified selected
            {
                var portfolioCertificates = settings.ProductCertificates.ToDbEnum();
                // Products without certificate data pass; others must hold all requested
                // certificate flags.
                query = query.Where(x => x.Operational.ProductCertificates == null || (x.Operational.ProductCertificates & portfolioCertificates) == portfolioCertificates);
            }
            return query;
        }

        /// <summary>
        /// Define if a drive with or without brake only
        /// </summary>
		public static IQueryable<StdMotorProductDb> StdQueryBrake(IQueryable<StdMotorProductDb> query, BrakeRequired? brakeRequired)
		{
			// No limitation by brake.
			if (!brakeRequired.HasValue)
			{
				return query;
			}

			// Build predicate
			var brakeDisplayed = brakeRequired.Value;
			// The predicate starts as false, so it only matches through the added alternatives;
			// products with Both or no brake data match either choice.
			var predicate = PredicateBuilder.False<StdMotorProductDb>();

			if (brakeDisplayed == BrakeRequired.Yes)
			{
				predicate = predicate
					.Or(x => x.Basic.Brake.HasValue && x.Basic.Brake.Value == BrakeDb.WithBrake)
					.Or(x => x.Basic.Brake.HasValue && x.Basic.Brake.Value == BrakeDb.Optional)
					.Or(x => x.Basic.Brake.HasValue == false);
			}
			else
			{
				predicate = predicate
					.Or(x => x.Basic.Brake.HasValue && x.Basic.Brake.Value == BrakeDb.WithoutBrake)
					.Or(x => x.Basic.Brake.HasValue && x.Basic.Brake.Value == BrakeDb.Optional)
					.Or(x => x.Basic.Brake.HasValue == false);
			}

			return query.Where(predicate);
		}
		#endregion

		#region Sizer--specific elementary query/methods (in-memory operation) for motor and drive system operational data

		/// <summary>
		/// Add SQL query criteria for given drive system parameters.
		/// </summary>
		/// <param name="query">SQL query which should be extended</param>
		/// <param name="dimSpecs">Dimensioning specifications - must be not null</param>
		/// <returns>Extended SQL query</returns>
		public static IQueryable<StdMotorCombinationDb> QueryDimSpecs4DriveSystem(
			IQueryable<StdMotorCombinationDb> query, MotorDimensioningSpecifications dimSpecs)
        {
            // DOL/FC
            query = StdQueryInverterMounting(query, dimSpecs?.InverterMounting);

			// Daisy chain
			if (dimSpecs != null && dimSpecs.InverterMounting == InverterMounting.WallMounted)
			{
				query = StdQueryDaisyChain(query, dimSpecs.DaisyChain);
			}

			// Speed range
			query = StdQuerySpeedRange(query, dimSpecs?.SpeedRange);

			// Pulse frequency is mandatory and must not be null.
			query = StdQueryPulseFrequency(query, dimSpecs?.PulseFrequency);

            return query;
        }

		/// <summary>
		/// Add SQL query criteria for given operational data, deriving from motor dimesnioning. Additional criteria for drive systems are ignored.
		/// </summary>
		/// <param name="query">SQL query which should be extended</param>
		/// <param name="dimSpecs">Dimensioning specifications - must be not null</param>
		/// <returns>Extended SQL query</returns>
		public static IQueryable<StdMotorCombinationDb> StdQueryOperationalDimSpecs(
			IQueryable<StdMotorCombinationDb> query, MotorDimensioningSpecifications dimSpecs)
		{
			query = StdQueryFrequency(query, dimSpecs?.PoleSpeedFrequency?.GetMotorFrequencySelection());
			query = StdQueryOptimizedFor(query, dimSpecs?.OptimizedFor);
			query = StdQueryWindings(query, dimSpecs?.Windings);
			query = StdQueryTemperatureClass(query, dimSpecs?.SelectedTemperatureClass);

			return query;
		}

		public static IQueryable<StdMotorCombinationDb> QueryFrequency4ConverterMotors(SizerContext context, IQueryable<StdMotorCombinationDb> query,
            IReadOnlyList<int> motorSeriesIds, StandardSupplySystem standardSupplySystem)
        {
            // Frequency is not filtered for an AC/DC link supply.
            if (standardSupplySystem is StandardSupplySystem.StdSupplySystem__24V_DC or StandardSupplySystem.StdSupplySystem__48V_DC)
            {
                return query;
            }

            var polesSpeeds = MotorQueries.QueryPoleSpeedFrequencyData(context, motorSeriesIds, standardSupplySystem).ToList();
            // Starting from false, no data returned from the query below means no combination
            // matches.
            var complexWhereLambda = PredicateBuilder.False<StdMotorCombinationDb>();
            foreach (var sel in polesSpeeds)
            {
                var innerPredicate = PredicateBuilder.True<StdMotorCombinationDb>();
                innerPredicate = innerPredicate.And(x => x.Product.Basic.SeriesId == sel.SeriesId);
                innerPredicate =
                    innerPredicate.And(x => x.Operational.Frequency == sel.AvailableValue.ToSizerEnum().GetMotorFrequencySelection());
                // Each pole/speed entry allows its frequency for its own series only; the
                // alternatives are OR-ed.
                complexWhereLambda = complexWhereLambda.Or(innerPredicate);
            }

            return query.Where(complexWhereLambda);
        }

        /// <summary>
        /// Applies filter for motor frequency somewhere around 50/60 Hz.
        /// Only relevant if a specific frequency must be applied (motor only, not supported for drive systems yet).
        /// </summary>
        /// <param name="query">SQL query which should be extended</param>
        /// <param name="frequency">Frequency in Hz, if Poles/Speed Frequency is set to 50 or 60 Hz.</param>
        /// <returns>SQL query which should be extended</returns>
        private static IQueryable<StdMotorCombinationDb> StdQueryFrequency(
            IQueryable<StdMotorCombinationDb> query, int? frequency)
        {
            if (frequency.HasValue)
            {
                query = query.Where(x => SizerDbFunctions.IsDoubleEqual(x.Operational.Frequency, frequency));
            }

            return query;
        }

		/// <summary>
		/// Adds cnsidering aof tempeature class to operational data criteria.
		/// </summary>
		/// <param name="query">The SQL query</param>
		/// <param name="selectedTemperatureClass">Selected tempeature class. No filter if null.</param>
		/// <returns>Extended query</returns>
		private static IQueryable<StdMotorCombinationDb> StdQueryTemperatureClass(IQueryable<StdMotorCombinationDb> query, TemperatureClass? selectedTemperatureClass)
        {
            if (selectedTemperatureClass.HasValue)
            {
                query = query.Where(x => x.Operational.TemperatureClassUtilization.Equals(
                    selectedTemperatureClass.Value.ToDbEnum()));
            }

            return query;
        }

        /// <summary>
        /// Determines if the object corresponds with filter settings. All not explicitly defined filter settings will be considered as ok.
        /// </summary>
        /// <param name="combinations">Motor combinations for one specific product id</param>
        /// <param name="filterSettings"></param>
        /// <returns>Filter result</returns>
        public static IEnumerable<StdMotorCombinationDb> StdApplyFilter(IEnumerable<StdMotorCombinationDb> combinations, ProductFilterSettings filterSettings)
        {
            // Power
            var powerCriterion = filterSettings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == "ID_Power");
            if (powerCriterion != null)
            {
                // Min value
                if (powerCriterion.MinValue.HasValue)
                {
                    // The bounds are inclusive; both run in memory on the loaded combinations.
                    combinations = combinations.Where(x => x.Operational.RatedPower >= powerCriterion.MinValue.Value.Value);
                }

                // Max value
                if (powerCriterion.MaxValue.HasValue)
                {
                    combinations = combinations.Where(x => x.Operational.RatedPower <= powerCriterion.MaxValue.Value.Value);
                }
            }

            return combinations;
        }

        /// <summary>
        /// Adds criteria on voltage for motor and frequency converter based on motor voltage and frequency converter voltage.
        /// </summary>
        /// <param name="query">SQL query which should be extended</param>
        /// <param name="voltageInfo">Voltage information for motor and frequency converter coupling</param>
        /// <returns></returns>
        internal static IQueryable<StdMotorCombinationDb> StdQueryMinMaxVoltageAndFcId(IQueryable<StdMotorCombinationDb> query, IMotorOrDriveSystemVoltageInformation voltageInfo)
        {
            return StdQueryMinMaxVoltageAndFcId(
                query, voltageInfo.VoltageForOperationalDataAndCurves, 
                voltageInfo.VoltageDataIsForDriveSystem ? null : voltageInfo.FreqConvSeriesId,
                voltageInfo.VoltageDataIsForDriveSystem ? null : voltageInfo.PossibleMotorVoltageData);
        }

        /// <summary>
        /// Adds criteria on voltage for motor and frequency converter based on specified parameters.
        /// </summary>
        /// <param name="query">SQL query which should be extended</param>
        /// <param name="fixTerminalVoltage">voltage for operational data and curves</param>
        /// <param name="fcSeriesId">Series ID of the frequency converter</param>
        /// <param name="voltages4MotorSeriesIds">Possible range of motor terminal voltages</param>
        /// <returns></returns>
        internal static IQueryable<StdMotorCombinationDb> StdQueryMinMaxVoltageAndFcId(IQueryable<StdMotorCombinationDb> query,
            double? fixTerminalVoltage, int? fcSeriesId, IReadOnlyList<MotorVoltageData> voltages4MotorSeriesIds)
        {
            // Tracks whether any alternative was added; without one the query stays unfiltered
            // instead of matching nothing.
            var completePredicate = false;

            // add criteria for fixTerminal Voltage
            var predicateFinal = PredicateBuilder.False<StdMotorCombinationDb>();

            // Criterion must be OR-ed with the criteria for the motor terminal voltage ranges (see below)
            if (fixTerminalVoltage.HasValue)
            {
                var predicateInner = PredicateBuilder.True<StdMotorCombinationDb>();
                // Text for conversion of following lines:
                // Query - the given curve must have exactly the same voltage, frequency and pole number as the checked one
                // React - the constant curve data must be in between min and max data of the currently checked curve.
                //         (This may happen in drive systems: Electronics and motor from one vendor with continueous operation
                //          and voltage of one electronics with overload is in between motor voltage).
                if (fcSeriesId.HasValue && fcSeriesId.Value != -1)
                {
                    predicateInner = predicateInner.And(x => x.Operational.FreqConvSeriesId == null || x.Operational.FreqConvSeriesId == fcSeriesId);
                }

                // Round the fix and plausible motor terminal voltage to 3 significant digits, so that correspondence with
                // operational database entries (Motor_OperationalData) with precision 5
                // is independent from any divergences digits starting from the 4th digit.
                var (roundedFixVoltageForOperationalDataAndCurves, _) = (fixTerminalVoltage.HasValue && !double.IsNaN(fixTerminalVoltage.Value) ? fixTerminalVoltage.Value : 0)
                                                  .RoundToSigDigits(3);

                predicateInner = predicateInner
                               .And(x => x.Operational.MinVoltage <= roundedFixVoltageForOperationalDataAndCurves)
                               .And(x => x.Operational.MaxVoltage >= roundedFixVoltageForOperationalDataAndCurves);

                predicateFinal = predicateFinal.Or(predicateInner);
                completePredicate = true;
            }

            if (voltages4MotorSeriesIds != null && voltages4MotorSeriesIds.Count > 0)
            {
                foreach (var oneVoltageData in voltages4MotorSeriesIds)
                {
                    // Round the fix and plausible motor terminal voltage to 3 significant digits, so that correspondence with
                    // operational database entries (Motor_OperationalData) with precision 5
                    // is independent from any divergences digits starting from the 4th digit.
                    var (roundedTerminalVoltage, _) = (!double.IsNaN(oneVoltageData.MotorTerminalVoltage) ? oneVoltageData.MotorTerminalVoltage : 0).RoundToSigDigits(3);

                    // Text for conversion of following lines:
                    // Query - the given curve must have exactly the same voltage, frequency and pole number as the checked one
                    // React - the constant curve data must be in between min and max data of the currently checked curve.
                    //         (This may happen in drive systems: Electronics and motor from one vendor with continueous operation
                    //          and voltage of one electronics with overload is in between motor voltage).
                    var predicateInner = PredicateBuilder.True<StdMotorCombinationDb>();
                    predicateInner = predicateInner.And(x => x.Product.Basic.SeriesId == oneVoltageData.MotorSeriesId);
                    // Rows without a converter series, or a voltage entry without converter info,
                    // pass regardless of converter.
                    predicateInner = predicateInner.And(x => x.Operational.FreqConvSeriesId == null || oneVoltageData.AssumedOrSelectedFreqConvSeriesInfo == null || x.Operational.FreqConvSeriesId == oneVoltageData.AssumedOrSelectedFreqConvSeriesInfo.SeriesId);
                    predicateInner = predicateInner
                                               .And(x => x.Operational.MinVoltage <= roundedTerminalVoltage)
                                               .And(x => x.Operational.MaxVoltage >= roundedTerminalVoltage);
                    predicateFinal = predicateFinal.Or(predicateInner);
                    completePredicate = true;
                }
            }

            if (completePredicate)
            {
                return query.Where(predicateFinal);
            }

			// No query
            return query;
        }

        /// <summary>
        /// Filter by winding voltages
        /// </summary>
        /// <param name="query">Database query</param>
        /// <param name="windings">Windings</param>
        /// <returns>extended database query</returns>
        private static IQueryable<StdMotorCombinationDb> StdQueryWindings(
            IQueryable<StdMotorCombinationDb> query, WindingsSelection? windings)
        {
            if (windings.HasValue)
            {
                // Some winding selections carry no voltage or no connection; each missing part
                // adds no filter.
                var windingVoltage = ((double?)windings.Value.GetWindingMotorVoltageFromEnum());
                if (windingVoltage.HasValue)
                {
                    query = query.Where(x => SizerDbFunctions.IsDoubleEqual(x.Operational.WindingVoltage, windingVoltage));
                }

                var connection = windings.Value.GetConnectionFromEnum();
                if (connection.HasValue)
                {
                    query = query.Where(x => x.Operational.Connection.Equals(connection.Value.ToDbEnum()));
                }
            }
            return query;
        }

        /// <summary>
        /// Filter by optimization criterion
        /// </summary>
        /// <param name="query">Database query</param>
        /// <param name="optimizedFor">Optimization criterion</param>
        /// <returns></returns>
        private static IQueryable<StdMotorCombinationDb> StdQueryOptimizedFor(
            IQueryable<StdMotorCombinationDb> query, OptimizedFor? optimizedFor)
        {
            if (optimizedFor.HasValue)
            {
                // Rows without an optimization criterion match every criterion.
                query = query.Where(x => x.Operational.OptimizedFor == null || x.Operational.OptimizedFor.Equals(optimizedFor.Value.ToDbEnum()));
            }

            return query;
        }

        private static IQueryable<StdMotorCombinationDb> StdQueryInverterMounting(
            IQueryable<StdMotorCombinationDb> query, InverterMounting? inverterMounting)
        {
            if (inverterMounting.HasValue)
            {
                query = query.Where(x => x.Operational.InverterMounting.Equals(inverterMounting.Value.ToDbEnum()));
            }

            return query;
        }

        public static IQueryable<StdMotorCombinationDb> StdQueryDaisyChain(
            IQueryable<StdMotorCombinationDb> query, DaisyChain? daisyChain)
        {
            if (daisyChain.HasValue)
            {
                // A null DaisyChain adds no filter; otherwise rows must match the chosen value
                // exactly.
                query = query.Where(x => x.Operational.IsDaisyChain == (daisyChain == DaisyChain.Yes));
            }

            return query;
        }

        private static IQueryable<StdMotorCombinationDb> StdQuerySpeedRange(
            IQueryable<StdMotorCombinationDb> query, SpeedRange? speedRange)
        {
            // The unknown speed range is treated as no selection.
            if (speedRange.HasValue && speedRange.Value != SpeedRange.Any)
            {
                query = query.Where(x => x.Operational.SpeedRange.Equals(speedRange.Value.ToDbEnum()));
            }

            return query;
        }

        private static IQueryable<StdMotorCombinationDb> StdQueryPulseFrequency(
            IQueryable<StdMotorCombinationDb> query, PulseFrequency? pulseFrequency)
        {
            if (pulseFrequency.HasValue)
            {
				// Pulse frequency can be null for motor only data and of course for drive system data.
                // Pulse frequency is mandatory and must not be null for all other products 
                var complexWhereLambda = PredicateBuilder.False<StdMotorCombinationDb>();
                // Products that are not drive systems always pass, whatever their pulse frequency.
                complexWhereLambda = complexWhereLambda.Or(x => x.Product.Basic.IsDriveSystem == false);
                complexWhereLambda = complexWhereLambda.Or(x => x.Operational.PulseFrequency.Value.Equals(pulseFrequency.Value.ToDbValue()));
                query = query.Where(complexWhereLambda);
            }

            return query;
        }

		/// <summary>
		/// Filter by mains connection
		/// </summary>
		public static IQueryable<StdMotorCombinationDb> StdQueryMotorConnection(IQueryable<StdMotorCombinationDb> queryCombinations, Connection? motorConnection)
		{
			// No limitation on motor connection.
			if (!motorConnection.HasValue)
			{
				return queryCombinations;
			}

			return queryCombinations.Where(x => x.Operational.Connection.Equals(motorConnection.Value.ToDbEnum()));
		}
		#endregion
	}
}
