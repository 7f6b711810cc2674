/*
 * Looks up motion-control motors through Entity Framework Core without change tracking. It chains
 * filter helpers on products and on product/operational combinations, then finishes the selection
 * in memory. Product-level filters (series, cooling, explosion protection, ambient limits,
 * solution type, inertia, brake, user filters) narrow the base products to ids. Combination-level
 * filters then apply voltage range, frequency-converter series, connection, brake, certificates
 * and rated speed to the combinations of those ids. For each product, the in-memory step keeps one
 * frequency-converter series and the combinations whose reference voltage is closest to the
 * determined voltage. Curves are loaded per operational record, and results are assembled by
 * MotorCommonMethods.MakeMotorProductData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.EntityFrameworkCore;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Siemens.Sizer.Significance;
using OrderNumberOperations = Shared.Database.Infrastructure.Compare.OrderNumberOperations;

namespace Shared.Database.Infrastructure.Adapters.Motor
{
    /// <summary>
    /// Stateless implementation of IMotorQueries; every query helper is static and only composes
    /// the IQueryable or list it is given, so the interface methods can be called in any order and
    /// share nothing but the SizerContext passed in.
    /// </summary>
    internal class MotionControlMotorQueries : IMotorQueries
    {
        #region IMotorQueries

        /// <summary>
        /// Composes only product-level filters and returns the matching product ids; a null
        /// dimSpecs skips the cooling, inertia and brake filters, while portfolioSettings must be
        /// non-null because McQueryPortfolioSelectionSettingsBasic dereferences it. Only the
        /// dictionary keys are used here; the short-option values are checked later per combination
        /// in GetMotorProductsFromBaseTypeIds.
        /// </summary>
        public List<int> GetRelevantMotorBaseTypeIds(
            SizerContext context,
            IReadOnlyDictionary<string, List<string>> matchOrderNumbers,
            IMotorOrDriveSystemVoltageInformation voltageInfo,
            ProductFilterSettings filterSettings,
            MotorDimensioningSpecifications dimSpecs,
            MotorPortfolioSelectionSettings portfolioSettings)
        {
            // Rows are read-only here, so the context does not track them.
            var query = context.McMotorProducts.AsNoTracking();

            query = MotionControlMotorQueries.McQueryCoolingMethods(query, dimSpecs?.CoolingMethods);
            query = MotionControlMotorQueries.McQueryFilters(query, filterSettings);
            query = MotionControlMotorQueries.McQueryPortfolioSelectionSettingsBasic(query, portfolioSettings);
            query = MotionControlMotorQueries.McQueryInertiaClass(query, dimSpecs?.InertiaClasses);
            query = MotionControlMotorQueries.McQueryBrake(query, dimSpecs?.BrakeRequired);

            if (matchOrderNumbers != null)
            {
                // All order-number keys are joined into one pattern string for a single database
                // function call; for example, keys "A?" and "B?" become "A?|B?".
                query = query.Where(x => SizerDbFunctions.MatchOrderNumberListWithQuestionMark(string.Join("|", matchOrderNumbers.Keys), x.OrderNumber));
            }

            // The query runs against the database only at ToList.
            return query
                .Select(x => x.Id)
                .ToList();
        }

        /// <summary>
        /// Expects ids from GetRelevantMotorBaseTypeIds and expands them into combinations with
        /// Product and Operational loaded. Each product keeps only the frequency-converter series
        /// and reference voltage chosen by the terminal-voltage reduction, followed by an in-memory
        /// power filter. Every surviving combination whose short options fit becomes one
        /// MotorProductData with its curves, in OperationalId order.
        /// </summary>
        public List<MotorProductData> GetMotorProductsFromBaseTypeIds(
            SizerContext context,
            List<int> baseTypeIds, // relevant ids
            Connection? motorConnection,
            IReadOnlyDictionary<string, List<string>> matchOrderNumbers,
            IMotorOrDriveSystemVoltageInformation voltageInfo,
            ProductFilterSettings filterSettings,
            MotorDimensioningSpecifications dimSpecs,
            MotorPortfolioSelectionSettings portfolioSettings,
            StandardSupplySystem? standardSupplySystem,
            CancellationToken cancelToken)
        {
            // GetRelevantMotorCombinations returns a materialized list, so McApplyFilter and the
            // OrderBy run in memory rather than in SQL.
            var combinations =
                MotionControlMotorQueries.McApplyFilter(
                    MotionControlMotorQueries.GetRelevantMotorCombinations(
                            context.McMotorCombinations
                                .Include(x => x.Product)
                                .Include(x => x.Operational)
                                .AsNoTracking()
                                .Where(x => baseTypeIds.Contains(x.ProductId))
                            , voltageInfo
                            , motorConnection
                            , dimSpecs
                            , portfolioSettings),
                    filterSettings
                )
                .OrderBy(x => x.OperationalId);

            // Cancellation is checked only around the loop, not inside it; a cancel during curve
            // loading is noticed at the final check.
            cancelToken.ThrowIfCancellationRequested();

            var result = new List<MotorProductData>();

            foreach (var combination in combinations)
            {
                // Uses the product's series and this combination's frequency-converter series; the
                // result can be null, in which case 0 is passed to GetCurves below.
                var voltage = MotorCommonMethods
                    .FindVoltageForOperationalDataAndCurves(voltageInfo, combination.Product.Basic.SeriesId, combination.Operational.FreqConvSeriesId);

                // Depends only on the parameters, so every result gets the same connection
                // regardless of the combination's own data.
                var connection = MotorCommonMethods.FindConnectionForMissingOpData(motorConnection, dimSpecs?.Windings);

                bool matchFilter = true;

                if (matchOrderNumbers != null)
                {
                    // A combination is kept if its product's short options match any short option
                    // in any value list. If every list is empty, Any is false and nothing is
                    // added.
                    matchFilter = matchOrderNumbers.Values.Any(shortOptions => shortOptions.Any(shortOption =>
                         SizerDbFunctions.MatchShortOptionsExtended(combination.Product.ShortOptions, shortOption, string.Empty)));

                }

                if (matchFilter)
                {
                    // A null voltage becomes 0 for the main/secondary curve selection; all curves
                    // of the operational record are still loaded.
                    var (mainCurve, secondaryCurve, allCurves) = MotionControlMotorQueries.GetCurves(context, voltage ?? 0, combination.Operational);
                    var certificates = combination.Operational.ProductCertificates;

                    result.Add(MotorCommonMethods.MakeMotorProductData(combination.Product, certificates, combination.Operational, mainCurve, secondaryCurve, allCurves, connection));
                }
            }

            cancelToken.ThrowIfCancellationRequested();

            return result;
        }

        /// <summary>
        /// Resolves one exact base product by order number and short options and requires a
        /// non-null DeviceVersion. It then picks the combination whose reference voltage is closest
        /// to the given terminal voltage after frequency-converter, connection, voltage-range and
        /// brake filters. Returns null when the base product is missing or ambiguous, or when
        /// dimSpecs is null. Without a terminal voltage, the result carries basic data and
        /// certificates but no operational data or curves.
        /// </summary>
        public MotorProductData GetMotorByConditions(
            SizerContext context,
            MotorBaseTypeId motorBaseTypeId, double? terminalVoltage,
            Connection? motorConnection,
            int? fcSeriesId,
            MotorDimensioningSpecifications dimSpecs,
            StandardSupplySystem standardSupplySystem,
            CancellationToken cancelToken)
        {
            // Take(2) is enough to tell "exactly one" from "none" or "several" without loading
            // every duplicate.
            var baseProducts = MotionControlMotorQueries.McQueryMotorBaseTypeId(context.McMotorProducts.AsNoTracking(), motorBaseTypeId?.ProductId.OrderNumber, motorBaseTypeId?.ProductId.ShortOptions)
                .Where(x => x.Basic.DeviceVersion != null).Take(2)
                .ToList();

            cancelToken.ThrowIfCancellationRequested();

            if (baseProducts.Count != 1)
            {
                return null;
            }

            if (dimSpecs == null)
            {
                return null;
            }

            var baseProduct = baseProducts.FirstOrDefault();

            var query = context.McMotorCombinations.AsNoTracking().Where(x => x.ProductId == baseProduct.Id); ;

            // -1 means no frequency-converter series was given; combinations without a series are
            // always kept.
            if (fcSeriesId.HasValue && fcSeriesId.Value != -1)
            {
                query = query.Where(x => x.Operational.FreqConvSeriesId == null || x.Operational.FreqConvSeriesId == fcSeriesId);
            }

            query = MotionControlMotorQueries.McQueryMotorConnection(query, motorConnection);

            // Operational must be loaded because the closest-voltage step and the curve lookup
            // read it after materialization.
            query = query.Include(x => x.Operational).AsQueryable();

            // A missing or NaN voltage is treated as 0 for the closest-voltage search below.
            var actualTerminalVoltage = terminalVoltage.HasValue && !double.IsNaN(terminalVoltage.Value) ? terminalVoltage.Value : 0;

            if (terminalVoltage.HasValue)
            {
                // Rounding to three significant digits before the range check lets, for example,
                // 399.6 V round to 400 and so match a combination whose MinVoltage is 400.
                var roundedTerminalVoltage = Significance.RoundToSigDigits(actualTerminalVoltage, 3).rounded;
                query = query.Where(x => x.Operational.MinVoltage <= roundedTerminalVoltage && x.Operational.MaxVoltage >= roundedTerminalVoltage);
            }

            query = MotionControlMotorQueries.McQueryOperationalDimSpecs(query, dimSpecs);
            // Materializes the filtered combinations and keeps only those with the reference
            // voltage nearest to actualTerminalVoltage; with no terminal voltage, this is the one
            // nearest to 0.
            query = FindCombinationsWithClosestVoltage(query.ToList(), actualTerminalVoltage).AsQueryable();

            // No ordering is applied, so among several combinations sharing the chosen reference
            // voltage the first in database return order is taken.
            var bestCombination = query.FirstOrDefault();

            MotorCurveDb mainMotorCurveDb = null;
            MotorCurveDb secondaryMotorCurveDb = null;
            List<MotorCurveDb> allMotorCurveDbList = new List<MotorCurveDb>();

            // Curves are fetched with the caller's unrounded terminal voltage and only when a
            // voltage was supplied.
            if (terminalVoltage.HasValue)
            {
                if (bestCombination?.Operational != null)
                {
                    (mainMotorCurveDb, secondaryMotorCurveDb, allMotorCurveDbList) = MotionControlMotorQueries.GetCurves(context, terminalVoltage.Value, bestCombination.Operational);
                }
            }

            cancelToken.ThrowIfCancellationRequested();

            var certificates = bestCombination?.Operational?.ProductCertificates;
            // When no combination survives the filters, certificates are still taken from any
            // combination of the base product so the result is not left without them.
            if (bestCombination == null)
            {
                certificates = context.McMotorCombinations.AsNoTracking().Where(x => x.ProductId == baseProduct.Id).Select(x => x.Operational.ProductCertificates).FirstOrDefault();
            }

            var operational = bestCombination?.Operational;
            if (!terminalVoltage.HasValue)
            {
                operational = null; // keine OpDaten, wenn keine Spannung bekannt ist
            }

            // The connection comes from the requested connection and windings, not from the chosen
            // combination.
            var usedConnection = MotorCommonMethods.FindConnectionForMissingOpData(motorConnection, dimSpecs?.Windings);
            return MotorCommonMethods.MakeMotorProductData(baseProduct, certificates, operational, mainMotorCurveDb, secondaryMotorCurveDb, allMotorCurveDbList, usedConnection);
        }

        /// <summary>
        /// Same base-product resolution and null returns as the voltage overload, but it filters
        /// combinations with the full voltage information, including per-series voltages. The
        /// frequency-converter series and closest reference voltage are then chosen as in the list
        /// queries. motorVoltageInfo must be non-null because it is dereferenced when building the
        /// filter.
        /// </summary>
        public MotorProductData GetMotorByConditions(
            SizerContext context,
            MotorBaseTypeId motorBaseTypeId,
            Connection? motorConnection,
            IMotorOrDriveSystemVoltageInformation motorVoltageInfo,
            MotorDimensioningSpecifications dimSpecs,
            StandardSupplySystem standardSupplySystem,
            CancellationToken cancelToken)
        {
            List<McMotorProductDb> baseProducts = MotionControlMotorQueries.McQueryMotorBaseTypeId(context.McMotorProducts.AsNoTracking(), motorBaseTypeId?.ProductId.OrderNumber, motorBaseTypeId?.ProductId.ShortOptions)
                .Where(x => x.Basic.DeviceVersion != null).Take(2)
                .ToList();

            cancelToken.ThrowIfCancellationRequested();

            if (baseProducts.Count != 1)
            {
                return null;
            }

            if (dimSpecs == null)
            {
                return null;
            }

            var baseProduct = baseProducts.FirstOrDefault();

            var potentialCombinations = context.McMotorCombinations
                                            .Include(x => x.Operational)
                                        .AsNoTracking()
                                        .Where(x => x.ProductId == baseProduct.Id);

            potentialCombinations = MotionControlMotorQueries.McQueryMotorConnection(potentialCombinations, motorConnection);
            potentialCombinations = MotionControlMotorQueries.McQueryMinMaxVoltageAndFcId(potentialCombinations, motorVoltageInfo);
            potentialCombinations = McQueryOperationalDimSpecs(potentialCombinations, dimSpecs);
            // Product must be loaded because the reduction step reads Product.Basic.SeriesId.
            potentialCombinations = potentialCombinations.Include(x => x.Product);

            var combinations = new List<McMotorCombinationDb>();
            // Fills combinations only if a voltage could be determined for the chosen
            // frequency-converter series; otherwise the list stays empty and bestCombination is
            // null.
            ReduceCombinationsByTerminalVoltageForOneMotor(potentialCombinations.ToList(), motorVoltageInfo, combinations);


            var bestCombination = combinations
                                    .FirstOrDefault();

            MotorCurveDb mainMotorCurveDb = null;
            MotorCurveDb secondaryMotorCurveDb = null;
            List<MotorCurveDb> allMotorCurveDbList = new List<MotorCurveDb>();
            double? determinedVoltage = null;

            if (bestCombination != null)
            {
                // Recomputed for the chosen combination's frequency-converter series, which may
                // differ from the requested one when the requested series had no data.
                determinedVoltage = MotorCommonMethods.FindVoltageForOperationalDataAndCurves(
                    motorVoltageInfo, bestCombination.Product.Basic.SeriesId, bestCombination.Operational.FreqConvSeriesId);
            }

            // Without a determined voltage neither curves nor operational data are returned,
            // mirroring the terminalVoltage check in the other overload.
            if (determinedVoltage != null)
            {
                if (bestCombination?.Operational != null)
                {
                    (mainMotorCurveDb, secondaryMotorCurveDb, allMotorCurveDbList) = MotionControlMotorQueries.GetCurves(context, determinedVoltage.Value, bestCombination.Operational);
                }
            }

            cancelToken.ThrowIfCancellationRequested();

            var certificates = bestCombination?.Operational?.ProductCertificates;
            if (bestCombination == null)
            {
                // Fallback so certificates are reported even when no combination passed the
                // filters.
                certificates = context.McMotorCombinations.AsNoTracking().Where(x => x.ProductId == baseProduct.Id).Select(x => x.Operational.ProductCertificates).FirstOrDefault();
            }

            var operational = bestCombination?.Operational;
            if (determinedVoltage == null)
            {
                operational = null; // keine OpDaten, wenn keine Spannung bekannt ist
            }

            var usedConnection = MotorCommonMethods.FindConnectionForMissingOpData(motorConnection, dimSpecs?.Windings);
            return MotorCommonMethods.MakeMotorProductData(baseProduct, certificates, operational, mainMotorCurveDb, secondaryMotorCurveDb, allMotorCurveDbList, usedConnection);
        }

        /// <summary>
        /// Finds operational data for an order-number pattern and exact-fit short options,
        /// optionally narrowed by fixed terminal voltage and frequency-converter series, brake and
        /// rated speed. Returns null if nothing matches. matchOrderNumber must be at least four
        /// characters long, otherwise Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public MotorOperationalData GetMatchingOperationalData(
            SizerContext context,
            string matchOrderNumber,
            string shortOptions,
            MotorDimensioningSpecifications dimSpecs,
            double? terminalVoltage,
            int? fcSeriesId)
        {
            // The literal four-character prefix gives the database a plain StartsWith condition in
            // addition to the pattern-match function.
            string matchOrderNoPrefix = matchOrderNumber.Substring(0, 4);
            var query = context.McMotorProducts.AsNoTracking()
                .Where(x => x.OrderNumber.StartsWith(matchOrderNoPrefix) && SizerDbFunctions.MatchOrderNumbersWithQuestionMark(matchOrderNumber, x.OrderNumber))
                .Where(x => SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions));

            // folgende queries sind nur für die matchOrderNumber oben relevant
            var productIdList = query.Select(x => x.Id).ToList();

            var opDataQuery = context.McMotorCombinations
                .Include(x => x.Product)
                .Include(x => x.Operational)
                .AsNoTracking()
                .Where(x => productIdList.Contains(x.ProductId));

            // No per-series voltage list is passed, so only the fixed terminal voltage branch can
            // filter; with terminalVoltage null no voltage filter is applied at all.
            opDataQuery = MotionControlMotorQueries.McQueryMinMaxVoltageAndFcId(opDataQuery, terminalVoltage, fcSeriesId, null);

            opDataQuery = MotionControlMotorQueries.McQueryOperationalDimSpecs(opDataQuery, dimSpecs);
            opDataQuery = MotionControlMotorQueries.McQueryRatedSpeed(opDataQuery, dimSpecs?.RatedSpeeds);

            if (terminalVoltage.HasValue)
            {
                // Materializes and keeps only combinations at the reference voltage nearest to the
                // terminal voltage; the following ToList then works on this in-memory sequence.
                opDataQuery = FindCombinationsWithClosestVoltage(opDataQuery.ToList(), terminalVoltage.Value).AsQueryable();
            }

            var combinations = opDataQuery.ToList();

            if (!combinations.Any())
            {
                return null;
            }

            // Without a terminal voltage, the first combination is simply the first row returned
            // by the database.
            var bestCombination = combinations.First();
            // Die Spannung wird nicht zurückgegeben, da ich das VoltageData-Objekt extra in MoData ein mal erstellen will


            return MotorCommonMethods.MakeMotorProductData(bestCombination.Product, null, bestCombination.Operational, null, null, null, Connection.Delta).OperationalData;
        }

        /// <summary>
        /// Returns basic data for exactly one base product with a non-null DeviceVersion, or null
        /// when none or several match.
        /// </summary>
        public MotorBasicData GetMotorBasicData(SizerContext context, MotorBaseTypeId motorBaseTypeId, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();

            var baseProducts = MotionControlMotorQueries.McQueryMotorBaseTypeId(context.McMotorProducts.AsNoTracking(), motorBaseTypeId?.ProductId?.OrderNumber, motorBaseTypeId?.ProductId?.ShortOptions)
                .Where(x => x.Basic.DeviceVersion != null).Take(2)
                .ToList();

            cancelToken.ThrowIfCancellationRequested();

            if (baseProducts.Count != 1)
            {
                return null;
            }

            // Operational data, certificates and curves are passed as null, so only BasicData of
            // the built product is used.
            return MotorCommonMethods.MakeMotorProductData(baseProducts.FirstOrDefault(), null, null, null, null, null, Connection.Delta).BasicData;
        }

        /// <summary>
        /// Returns one MotorProductData per combination whose product order number matches the
        /// pattern and whose series and solution type fit the portfolio settings. The operational
        /// order number must be empty or match the same pattern. portfolioSettings must be
        /// non-null. Curves are not loaded, and the connection is always Delta.
        /// </summary>
        public List<MotorProductData> GetMotorsWithMatchingOrderNumber(SizerContext context, string matchOrderNumber, MotorPortfolioSelectionSettings portfolioSettings, CancellationToken cancelToken)
        {
            var result = new List<MotorProductData>();

            var query = context.McMotorProducts.AsNoTracking()
                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(matchOrderNumber, x.OrderNumber));

            query = MotionControlMotorQueries.McQuerySeriesId(query, portfolioSettings);
            query = MotionControlMotorQueries.McQueryMotorSolution(query, portfolioSettings.MotorSolution);

            var productIdList = query.Select(x => x.Id).ToList();

            var combinationQuery = context.McMotorCombinations
                                        .Include(x => x.Product)
                                        .Include(x => x.Operational).AsNoTracking()
                .Where(x => productIdList.Contains(x.ProductId))
                .Where(x => string.IsNullOrEmpty(x.Operational.OperationalOrderNumber) || SizerDbFunctions.MatchOrderNumbersWithQuestionMark(matchOrderNumber, x.Operational.OperationalOrderNumber));


            cancelToken.ThrowIfCancellationRequested();

            // Enumerating the IQueryable executes the combination query here; cancellation is not
            // checked inside the loop.
            foreach (var combination in combinationQuery)
            {
                // kein Datenblatt generieren in MC
                result.Add(MotorCommonMethods.MakeMotorProductData(combination.Product, combination.Operational.ProductCertificates, combination.Operational, null, null, null, Connection.Delta));
            }

            cancelToken.ThrowIfCancellationRequested();

            return result;
        }

        /// <summary>
        /// Resolves an order-number pattern plus exact short options to a concrete product id and
        /// series id. Returns (null, -1) when the pattern is empty or nothing matches. When several
        /// combinations match, the one with the lowest ProductId wins because of the OrderBy.
        /// </summary>
        public (ProductId productId, int seriesId) FindMotorBaseTypeMatchingOrderNumberAndShortOptions(SizerContext context, string matchOrderNumber, string matchShortOptions, MotorSolution? motorSolution)
        {
            var notFoundResult = (productId: (ProductId)null, seriesId: -1);

            if (string.IsNullOrEmpty(matchOrderNumber))
            {
                return notFoundResult;
            }

            // Short patterns are used whole as the prefix, so no Substring exception occurs; for
            // example, "ABC" stays "ABC" and "ABCDEF" becomes "ABCD".
            string orderNoPrefix = matchOrderNumber.Length < 4 ? matchOrderNumber : matchOrderNumber.Substring(0, 4);
            var query = context.McMotorProducts.AsNoTracking()
                .Where(x => x.OrderNumber.StartsWith(orderNoPrefix) && SizerDbFunctions.MatchOrderNumbersWithQuestionMark(matchOrderNumber, x.OrderNumber));
            query = MotionControlMotorQueries.McQueryMotorSolution(query, motorSolution);

            var productIdList = query.Select(x => x.Id).ToList();

            // The short-option comparison uses the product's short options merged with the
            // operational ones, and it runs in memory after ToList.
            var combinations = context.McMotorCombinations
                                        .Include(x => x.Product)
                                        .Include(x => x.Operational)
                                        .AsNoTracking()
                                        .Where(x => productIdList.Contains(x.ProductId))
                                        .Where(x => string.IsNullOrEmpty(x.Operational.OperationalOrderNumber) || SizerDbFunctions.MatchOrderNumbersWithQuestionMark(matchOrderNumber, x.Operational.OperationalOrderNumber))
                                        .OrderBy(x => x.ProductId)
                                        .ToList() // sonst Error: "LINQ: Call to 'MergeOrderNumberAndShortOptions' is not supported in the query translation and is client-evaluated"
                                        .Where(x => SizerDbFunctions.MatchShortOptionsExactly(matchShortOptions, OrderNumberOperations.MergeShortOptions(x.Product.ShortOptions, x.Operational.OperationalShortOptions)));

            var combination = combinations.FirstOrDefault();

            if (combination == null)
            {
                return notFoundResult;
            }

            var mergedOrderData = OrderNumberOperations.MergeOrderNumberAndShortOptions(combination.Product.OrderNumber, combination.Product.ShortOptions, combination.Operational?.OperationalOrderNumber, combination.Operational?.OperationalShortOptions);
            // The returned product id combines the product and operational order numbers and short
            // options; null merged short options become an empty string.
            return (productId: new ProductId(mergedOrderData.orderNumber, mergedOrderData.shortOptions ?? string.Empty, ""), seriesId: combination.Product.Basic.SeriesId);
        }

        public MotorProductData GetAlternativeMotor(SizerContext context, string orderNumber, string shortOptions, int motorFrequency, double voltageForOperationalDataAndCurves, OptimizedFor optimizedFor)
        {
            return null;
        }

        #endregion IMotorQueries

        #region private methods

        /// <summary>
        /// Applies voltage/frequency-converter, certificate, connection and brake filters in SQL,
        /// then materializes and reduces each product to one frequency-converter series and closest
        /// reference voltage. Rated speed is checked only after that reduction and in memory. A
        /// product is therefore dropped when its closest-voltage combinations lack the wanted
        /// speed, even if other voltages have it.
        /// </summary>
        private static List<McMotorCombinationDb> GetRelevantMotorCombinations(
            IQueryable<McMotorCombinationDb> query,
            IMotorOrDriveSystemVoltageInformation voltageInfo,
            Connection? motorConnection,
            MotorDimensioningSpecifications dimSpecs,
            MotorPortfolioSelectionSettings portfolioSettings)
        {
            query = MotionControlMotorQueries.McQueryMinMaxVoltageAndFcId(query, voltageInfo);
            query = MotionControlMotorQueries.McQueryCertificates(query, portfolioSettings);
            query = MotionControlMotorQueries.McQueryMotorConnection(query, motorConnection);
            query = MotionControlMotorQueries.McQueryOperationalDimSpecs(query, dimSpecs);

            // AsQueryable over a list, so the rated-speed filter that follows runs as LINQ to
            // Objects.
            query = ReduceCombinationsByTerminalVoltage(query.ToList(), voltageInfo).AsQueryable();
            query = MotionControlMotorQueries.McQueryRatedSpeed(query, dimSpecs?.RatedSpeeds);


            return query.ToList();
        }

        /// <summary>
        /// Splits the combinations by ProductId in first-seen order and appends each product's
        /// reduced set to one result list; the capacity is the input count because the result is
        /// never larger.
        /// </summary>
        private static List<McMotorCombinationDb> ReduceCombinationsByTerminalVoltage(List<McMotorCombinationDb> combinations, IMotorOrDriveSystemVoltageInformation voltageInfo)
        {
            var motorProducts = combinations.Select(x => x.ProductId).Distinct();
            var resultList = new List<McMotorCombinationDb>(combinations.Count());
            foreach (var id in motorProducts)
            {
                var combinations4Id = combinations.Where(x => x.ProductId == id).ToList();

                if (combinations4Id.Any())
                {
                    ReduceCombinationsByTerminalVoltageForOneMotor(combinations4Id, voltageInfo, resultList);
                }
            }

            return resultList;
        }

        /// <summary>
        /// Chooses one frequency-converter series for this motor: the requested one if any
        /// combination has it, otherwise the series of the first combination in list order, which
        /// may be null. It then keeps only the combinations at the reference voltage closest to the
        /// voltage determined for that series. Nothing is appended when no voltage can be
        /// determined.
        /// </summary>
        private static void ReduceCombinationsByTerminalVoltageForOneMotor(List<McMotorCombinationDb> combinations4MotorId, IMotorOrDriveSystemVoltageInformation voltageInfo, List<McMotorCombinationDb> resultList)
        {
            if (combinations4MotorId.Count == 0)
            {
                return;
            }

            // if data was found with this frequency converter id (e.g. for 50Hz motor -> take data with this frequency converter id)
            // this means all further selection (for the common dimensio - NO curves) is done with this frequency converter id

            int? convSeriesId;
            // The comparison uses nullable equality, so a null requested series matches
            // combinations without a series.
            if (combinations4MotorId.Any(x => x.Operational.FreqConvSeriesId == voltageInfo.FreqConvSeriesId))
            {
                convSeriesId = voltageInfo.FreqConvSeriesId;
            }
            else
            {
                convSeriesId = combinations4MotorId.Select(x => x.Operational.FreqConvSeriesId).Distinct().FirstOrDefault();
            }

            // Never empty, because convSeriesId was taken from one of these combinations; this
            // keeps the First() call below from throwing.
            var combinations4MotorIdAnd4FcId = combinations4MotorId.Where(x => x.Operational.FreqConvSeriesId == convSeriesId).ToList();

            // the following is done for not reliably working MotorReferenceVoltageSearch
            double? determinedVoltageForOperationalData = MotorCommonMethods
                .FindVoltageForOperationalDataAndCurves(voltageInfo, combinations4MotorIdAnd4FcId.First().Product.Basic.SeriesId, convSeriesId);

            // Without a determined voltage this motor contributes no combinations at all.
            if (determinedVoltageForOperationalData == null)
            {
                return;
            }

            var combinations = FindCombinationsWithClosestVoltage(combinations4MotorIdAnd4FcId, determinedVoltageForOperationalData.Value).ToList();

            if (combinations.Any())
            {
                resultList.AddRange(combinations);
            }
        }


        /// <summary>
        /// Scans for the reference voltage with the smallest absolute distance to the given voltage
        /// and returns every combination at exactly that reference voltage. For example, reference
        /// voltages 230, 400, 400 and 480 at 415 V give distances 185, 15, 15 and 65, so both 400 V
        /// combinations are returned. An empty input yields an empty result; the Where is deferred
        /// until the caller enumerates it.
        /// </summary>
        private static IEnumerable<McMotorCombinationDb> FindCombinationsWithClosestVoltage(List<McMotorCombinationDb> combinations4Id, double voltage)
        {
            // all has the same id (product of operational data / curve data)
            var closestDistance = double.MaxValue;
            var voltageToUse = 0.0;

            foreach (var combination in combinations4Id)
            {
                var distance = Math.Abs(combination.Operational.ReferenceVoltage - voltage);

                // A strictly-lower comparison means that when two voltages are equally close (380
                // and 420 around 400), the one met first is kept.
                if (Siemens.Sizer.Significance.Compare.Double.IsLower(distance, closestDistance))
                {
                    voltageToUse = combination.Operational.ReferenceVoltage;
                    closestDistance = distance;
                };
            }

            // Exact equality is reliable here because voltageToUse was copied from one of the
            // ReferenceVoltage values.
            return combinations4Id.Where(x => x.Operational.ReferenceVoltage == voltageToUse);
        }

        /// <summary>
        /// Loads every curve linked to the operational record through McMotorCurveCombinations and
        /// lets MotorCommonMethods pick the main and secondary curve for the voltage. A null
        /// operational record yields two nulls and an empty, never null, list.
        /// </summary>
        public static (MotorCurveDb mainMotorCurveDb, MotorCurveDb secondaryMotorCurveDb, List<MotorCurveDb> allMotorCurveDbList) GetCurves(SizerContext context, double terminalVoltage, McMotorOperationalDb selectedOperationalDataDb)
        {
            if (selectedOperationalDataDb != null)
            {
                var allMotorCurveDbList = context.McMotorCurveCombinations
                                            .AsNoTracking()
                                            .Where(x => x.OperationalId == selectedOperationalDataDb.Id)
                                            .Select(x => x.Curve).ToList();

                var (mainMotorCurveDb, secondaryMotorCurveDb) = MotorCommonMethods.GetMainAndSecondaryMotorCurves(allMotorCurveDbList, terminalVoltage);

                return (mainMotorCurveDb, secondaryMotorCurveDb, allMotorCurveDbList);
            }
            else
            {
                return (null, null, new List<MotorCurveDb>());
            }
        }

        #endregion private methods

        #region IQueryable<McMotorProductDb>

        /// <summary>
        /// Applies three user filters identified by criterion id: product series, an inclusive
        /// shaft-height range, and a substring match on the internal motor type; criteria that are
        /// absent leave the query unchanged.
        /// </summary>
        public static IQueryable<McMotorProductDb> McQueryFilters(IQueryable<McMotorProductDb> query, ProductFilterSettings filterSettings)
        {
            var productSeries = filterSettings?.SelectionFilter?.FirstOrDefault(x => x.CriteriaId == "ID_ProductSeries")?.SelectedValues;

            if (productSeries != null)
            {
                // Values that do not parse as int are skipped; if none parse, the list is empty
                // and the filter excludes every product.
                var productSeriesIdListConverted = new List<int>();
                foreach (var productSeriesId in productSeries)
                {
                    if (int.TryParse(productSeriesId, out int seriesId))
                    {
                        productSeriesIdListConverted.Add(seriesId);
                    }
                }

                query = query.Where(x => productSeriesIdListConverted.Contains(x.Basic.SeriesId));
            }

            var shaftHeightCriterion = filterSettings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == "ID_ShaftHeight");
            if (shaftHeightCriterion != null)
            {
                if (shaftHeightCriterion.MinValue.HasValue)
                {
                    // MinValue is a nullable wrapping another nullable-like value, hence
                    // Value.Value; "not lower than min" makes the bound inclusive, within the
                    // tolerance of SizerDbFunctions.IsDoubleLower.
                    query = query.Where(x => SizerDbFunctions.IsDoubleLower(x.Basic.ShaftHeight, shaftHeightCriterion.MinValue.Value.Value) == false);
                }

                if (shaftHeightCriterion.MaxValue.HasValue)
                {
                    query = query.Where(x => SizerDbFunctions.IsDoubleGreater(x.Basic.ShaftHeight, shaftHeightCriterion.MaxValue.Value.Value) == false);
                }
            }

            var internalMotorTypeCriterion = filterSettings?.PureTextFilter?.FirstOrDefault(x => x.CriteriaId == "ID_InternalMotorType");
            if (!string.IsNullOrEmpty(internalMotorTypeCriterion?.TextValue))
            {
                // Trimming ignores surrounding spaces in the filter text; products without an
                // internal motor type never match.
                var trimmedFilterString = internalMotorTypeCriterion.TextValue.Trim();
                query = query.Where(x => x.Basic.InternalMotorType != null && x.Basic.InternalMotorType.Contains(trimmedFilterString));
            }

            return query;
        }

        /// <summary>
        /// A null list means no cooling requirement, but an empty list means none is acceptable:
        /// Contains on an empty list is always false, so no product passes.
        /// </summary>
        public static IQueryable<McMotorProductDb> McQueryCoolingMethods(IQueryable<McMotorProductDb> query, IReadOnlyList<CoolingMethod> coolingMethods)
        {
            if (coolingMethods == null)
            {
                return query;
            }
            else if (!coolingMethods.Any())
            {
                return query.Where(x => new List<MotorCoolingMethodDb>().Contains(x.Basic.CoolingMethod));
            }

            var coolingMethodsDb = new List<MotorCoolingMethodDb>();
            foreach (var coolingMethod in coolingMethods)
            {
                coolingMethodsDb.Add(coolingMethod.ToDbEnum());
            }

            return query.Where(x => coolingMethodsDb.Contains(x.Basic.CoolingMethod));
        }

        /// <summary>
        /// Chains series, explosion protection, ambient conditions and motor solution; settings
        /// must be non-null because each step dereferences it.
        /// </summary>
        public static IQueryable<McMotorProductDb> McQueryPortfolioSelectionSettingsBasic(IQueryable<McMotorProductDb> query, MotorPortfolioSelectionSettings settings)
        {
            query = McQuerySeriesId(query, settings);
            query = McQueryExplosionProtection(query, settings);
            query = McQueryAmbientOptions(query, settings);
            query = McQueryMotorSolution(query, settings.MotorSolution);
            return query;
        }

        public static IQueryable<McMotorProductDb> McQuerySeriesId(IQueryable<McMotorProductDb> query, MotorPortfolioSelectionSettings settings)
        {
            // Only products whose series id is in MotorSeries pass; an empty MotorSeries list
            // excludes everything.
            return query.Where(x => settings.MotorSeries.Contains(x.Basic.SeriesId));
        }

        public static IQueryable<McMotorProductDb> McQueryExplosionProtection(IQueryable<McMotorProductDb> query, MotorPortfolioSelectionSettings settings)
        {
            // HasFlag requires the product's flags to contain every bit of the required value, so
            // a required value with no bits set lets every product pass.
            query = query.Where(x => x.Basic.ExplosionProtectionGas.HasFlag(settings.ExplosionProtectionGas.ToDbEnum()));
            query = query.Where(x => x.Basic.ExplosionProtectionDust.HasFlag(settings.ExplosionProtectionDust.ToDbEnum()));
            return query;
        }

        public static IQueryable<McMotorProductDb> McQueryAmbientOptions(IQueryable<McMotorProductDb> query, MotorPortfolioSelectionSettings settings)
        {
            if (settings.AmbientConditions == null)
            {
                return query;
            }

            // The product's limits must be at least the installation altitude and ambient
            // temperature; CommonConditions must be non-null once AmbientConditions is set.
            return query.Where(x => x.Basic.MaxAltitude >= settings.AmbientConditions.CommonConditions.InstallationAltitude
                   && x.Basic.MaxAmbientTemperature >= settings.AmbientConditions.CommonConditions.AmbientTemperature);
        }

        public static IQueryable<McMotorProductDb> McQueryMotorSolution(IQueryable<McMotorProductDb> query, MotorSolution? motorSolution)
        {
            if (!motorSolution.HasValue)
            {
                return query;
            }

            // The product type flags must contain all bits of the requested solution's type.
            return query.Where(x => x.Basic.Type.HasFlag(motorSolution.Value.ToMotorTypeDb()));
        }

        public static IQueryable<McMotorProductDb> McQueryMotorBaseTypeId(IQueryable<McMotorProductDb> query, string orderNumber, string shortOptions)
        {
            // Exact match, no wildcards; empty or null short options match only rows whose
            // ShortOptions column is null, not rows holding an empty string.
            query = query.Where(x => x.OrderNumber == orderNumber);

            if (string.IsNullOrEmpty(shortOptions))
            {
                query = query.Where(x => x.ShortOptions == null);
            }
            else
            {
                query = query.Where(x => x.ShortOptions == shortOptions);
            }

            return query;
        }

        /// <summary>
        /// With certificates required, combinations with null certificates are kept and all others
        /// must contain every required bit; for example, requiring A|B keeps A|B|C but drops A
        /// alone.
        /// </summary>
        public static IQueryable<McMotorCombinationDb> McQueryCertificates(IQueryable<McMotorCombinationDb> query, MotorPortfolioSelectionSettings settings)
        {
            if (settings.ProductCertificates != ProductCertificates.None)
            {
                var portfolioCertificates = settings.ProductCertificates.ToDbEnum();

                query = query.Where(x => x.Operational.ProductCertificates == null // alle anzeigen
                                    || (x.Operational.ProductCertificates & portfolioCertificates) == portfolioCertificates); // nach Eigenschaft selektieren
            }

            return query;
        }

        /// <summary>
        /// A null or empty list, or one containing Any, means no inertia filter; otherwise the
        /// product needs an inertia class from the list, and products with none are excluded.
        /// </summary>
        public static IQueryable<McMotorProductDb> McQueryInertiaClass(IQueryable<McMotorProductDb> query, IReadOnlyList<InertiaClass> inertiaClasses)
        {
            if (inertiaClasses == null)
            {
                return query;
            }
            else if (!inertiaClasses.Any())
            {
                return query;
            }
            else if (inertiaClasses.Contains(InertiaClass.Any) || inertiaClasses.Contains(InertiaClass.Any))
            {
                // falls before-action mehere gesetzt sind kehrt No oder Any immer zurück
                return query;
            }

            var inertiaClassList = new List<InertiaClassDb>();
            foreach (var critNum in inertiaClasses)
            {
                inertiaClassList.Add(critNum.ToDbEnum());
            }

            return query.Where(x => x.Basic.InertiaClass.HasValue && inertiaClassList.Contains(x.Basic.InertiaClass.Value));
        }

        /// <summary>
        /// When a brake is required, products with a mandatory or optional brake or no brake value
        /// pass. Otherwise, products where a brake is not available, optional, or without a value
        /// pass. The integer codes follow the inline comments.
        /// </summary>
        public static IQueryable<McMotorProductDb> McQueryBrake(IQueryable<McMotorProductDb> query, BrakeRequired? brakeRequired)
        {
            if (!brakeRequired.HasValue)
            {
                return query;
            }

            var requiredBrake = brakeRequired.Value;

            // Starting from False means the OR chain matches only the listed cases; without it the
            // first Or would always be true.
            var condition = PredicateBuilder.False<McMotorProductDb>();
            if (requiredBrake == BrakeRequired.Yes)
            {
                condition = condition.Or(x => x.Basic.Brake.HasValue && (int)x.Basic.Brake.Value == 2)// BrakeDb.Mandatory
                                     .Or(x => x.Basic.Brake.HasValue && (int)x.Basic.Brake.Value == 0)// BrakeDb.Optional
                                     .Or(x => x.Basic.Brake.HasValue == false); // noBrake;
            }
            else
            {
                condition = condition.Or(x => x.Basic.Brake.HasValue && (int)x.Basic.Brake.Value == 1) // BrakeDb.NotAvailable
                                     .Or(x => x.Basic.Brake.HasValue && (int)x.Basic.Brake.Value == 0)// BrakeDb.Optional
                                     .Or(x => x.Basic.Brake.HasValue == false); // noBrake;
            }

            return query.Where(condition);
        }

        #endregion IQueryable<McMotorProductDb>

        #region IQueryable<McMotorCombinationDb>

        /// <summary>
        /// Only the brake requirement is applied at combination level; a null dimSpecs applies
        /// nothing.
        /// </summary>
        public static IQueryable<McMotorCombinationDb> McQueryOperationalDimSpecs(IQueryable<McMotorCombinationDb> query, MotorDimensioningSpecifications dimSpecs)
        {
            query = MotionControlMotorQueries.McQueryOperationalBrake(query, dimSpecs?.BrakeRequired);

            return query;
        }

        /// <summary>
        /// Same brake rule as McQueryBrake, but evaluated on the operational record's brake value
        /// instead of the product's.
        /// </summary>
        public static IQueryable<McMotorCombinationDb> McQueryOperationalBrake(IQueryable<McMotorCombinationDb> query, BrakeRequired? brakeRequired)
        {
            if (!brakeRequired.HasValue)
            {
                return query;
            }

            var requiredBrake = brakeRequired.Value;

            var condition = PredicateBuilder.False<McMotorCombinationDb>();
            if (requiredBrake == BrakeRequired.Yes)
            {
                condition = condition.Or(x => x.Operational.Brake.HasValue && (int)x.Operational.Brake.Value == 2)// BrakeDb.Mandatory
                                     .Or(x => x.Operational.Brake.HasValue && (int)x.Operational.Brake.Value == 0)// BrakeDb.Optional
                                     .Or(x => x.Operational.Brake.HasValue == false); // noBrake;
            }
            else
            {
                condition = condition.Or(x => x.Operational.Brake.HasValue && (int)x.Operational.Brake.Value == 1) // BrakeDb.NotAvailable
                                     .Or(x => x.Operational.Brake.HasValue && (int)x.Operational.Brake.Value == 0)// BrakeDb.Optional
                                     .Or(x => x.Operational.Brake.HasValue == false); // noBrake;
            }

            return query.Where(condition);
        }

        /// <summary>
        /// A null or empty list, or one containing Any, means no speed filter; otherwise each enum
        /// is converted to its numeric speed and compared for exact equality with the operational
        /// rated speed.
        /// </summary>
        public static IQueryable<McMotorCombinationDb> McQueryRatedSpeed(IQueryable<McMotorCombinationDb> query, IReadOnlyList<RatedSpeed> ratedSpeeds)
        {
            if (ratedSpeeds == null)
            {
                return query;
            }
            else if (!ratedSpeeds.Any())
            {
                return query;
            }
            else if (ratedSpeeds.Contains(RatedSpeed.Any) || ratedSpeeds.Contains(RatedSpeed.Any))
            {
                // falls before-action mehere gesetzt sind kehrt No oder Any immer zurück
                return query;
            }

            var ratedSpeedList = new List<double>();
            foreach (var critNum in ratedSpeeds)
            {
                ratedSpeedList.Add(critNum.GetNumericValueFromEnum());
            }

            return query.Where(x => ratedSpeedList.Contains(x.Operational.RatedSpeed));
        }

        /// <summary>
        /// Inclusive power range on the operational rated power, evaluated in memory on an
        /// IEnumerable rather than in SQL.
        /// </summary>
        public static IEnumerable<McMotorCombinationDb> McApplyFilter(IEnumerable<McMotorCombinationDb> combinations, ProductFilterSettings filterSettings)
        {
            var powerCriterion = filterSettings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == "ID_Power");

            if (powerCriterion != null)
            {
                if (powerCriterion.MinValue.HasValue)
                {
                    combinations = combinations.Where(x => x.Operational.RatedPower >= powerCriterion.MinValue.Value.Value);
                }

                if (powerCriterion.MaxValue.HasValue)
                {
                    combinations = combinations.Where(x => x.Operational.RatedPower <= powerCriterion.MaxValue.Value.Value);
                }
            }

            return combinations;
        }

        /// <summary>
        /// Unpacks the voltage information; voltageInfo must be non-null.
        /// </summary>
        internal static IQueryable<McMotorCombinationDb> McQueryMinMaxVoltageAndFcId(IQueryable<McMotorCombinationDb> query, IMotorOrDriveSystemVoltageInformation voltageInfo)
        {
            return McQueryMinMaxVoltageAndFcId(query, voltageInfo.VoltageForOperationalDataAndCurves, voltageInfo.FreqConvSeriesId, voltageInfo.PossibleMotorVoltageData);
        }

        /// <summary>
        /// Builds an OR of voltage conditions: one for the fixed terminal voltage (with optional
        /// frequency-converter series) and one per motor series voltage entry. A combination passes
        /// if it satisfies any branch. If neither input is given, the query is returned unfiltered.
        /// </summary>
        internal static IQueryable<McMotorCombinationDb> McQueryMinMaxVoltageAndFcId(IQueryable<McMotorCombinationDb> query, double? fixTerminalVoltage, int? fcSeriesId, IReadOnlyList<MotorVoltageData> voltages4MotorSeriesIds)
        {
            bool atLeastOneUsed = false;
            // The flag prevents returning a Where built on the bare False seed, which would remove
            // every combination.
            var combinedConditions = PredicateBuilder.False<McMotorCombinationDb>();

            if (fixTerminalVoltage.HasValue)
            {
                var fixVoltageConditions = PredicateBuilder.True<McMotorCombinationDb>();

                // Frequency-Converter-ID
                if (fcSeriesId.HasValue && fcSeriesId.Value != -1)
                {
                    fixVoltageConditions = fixVoltageConditions.And(x => x.Operational.FreqConvSeriesId == null || x.Operational.FreqConvSeriesId == fcSeriesId);
                }

                // NaN is replaced by 0 before rounding to three significant digits, keeping the
                // range comparison well defined.
                var roundedFixVoltageForOperationalDataAndCurves = Significance.RoundToSigDigits(!double.IsNaN(fixTerminalVoltage.Value) ? fixTerminalVoltage.Value : 0, 3).rounded;
                fixVoltageConditions = fixVoltageConditions
                    .And(x => x.Operational.MinVoltage <= roundedFixVoltageForOperationalDataAndCurves)
                    .And(x => x.Operational.MaxVoltage >= roundedFixVoltageForOperationalDataAndCurves);

                combinedConditions = combinedConditions.Or(fixVoltageConditions);

                atLeastOneUsed = true;
            }

            if (voltages4MotorSeriesIds != null && voltages4MotorSeriesIds.Count > 0)
            {
                foreach (var oneVoltageData in voltages4MotorSeriesIds)
                {
                    // Each entry gets its own rounded voltage; since C# foreach variables are
                    // fresh per iteration, every lambda branch keeps its own entry.
                    var roundedTerminalVoltage = Significance.RoundToSigDigits(!double.IsNaN(oneVoltageData.MotorTerminalVoltage) ? oneVoltageData.MotorTerminalVoltage : 0, 3).rounded;

                    var specOpCondition = PredicateBuilder.True<McMotorCombinationDb>()
                                .And(x => x.Product.Basic.SeriesId == oneVoltageData.MotorSeriesId)
                                // Frequency-Converter-ID - efficiency and torque curves are independent from frequency converter selection
                                // - some motor are only available for frequency converters (like for 16VAR frequency converter)
                                .And(x => x.Operational.FreqConvSeriesId == null || oneVoltageData.AssumedOrSelectedFreqConvSeriesInfo == null || x.Operational.FreqConvSeriesId == oneVoltageData.AssumedOrSelectedFreqConvSeriesInfo.SeriesId)
                                .And(x => x.Operational.MinVoltage <= roundedTerminalVoltage)
                                .And(x => x.Operational.MaxVoltage >= roundedTerminalVoltage);

                    combinedConditions = combinedConditions.Or(specOpCondition);
                    atLeastOneUsed = true;
                }
            }

            if (atLeastOneUsed)
            {
                // filter by electric data
                return query.Where(combinedConditions);
            }

            return query;
        }

        /// <summary>
        /// With no connection given, all combinations pass; otherwise the operational connection
        /// must equal the converted database enum.
        /// </summary>
        public static IQueryable<McMotorCombinationDb> McQueryMotorConnection(IQueryable<McMotorCombinationDb> queryCombinations, Connection? motorConnection)
        {
            if (!motorConnection.HasValue)
            {
                return queryCombinations;
            }

            return queryCombinations.Where(x => x.Operational.Connection.Equals(motorConnection.Value.ToDbEnum()));
        }

        #endregion IQueryable<McMotorCombinationDb>
    }
}
