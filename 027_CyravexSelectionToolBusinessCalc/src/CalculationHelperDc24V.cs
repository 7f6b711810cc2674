/*
 * Computes 24 V DC current-consumption figures for articles and racks from product data and
 * per-article custom properties, returning them as consumption info or as data tables of
 * calculation results. Every current value comes from GetCurrentConsumption, which reads four
 * product properties by article order number and picks one by property key. Per-article values
 * feed rack sums over a DC 24 V group, summary rows and detailed per-article rows. The summary and
 * detailed tables get a limit column that adds the custom SumCurrent text property to the product
 * EncoderCurrent; callers can drop that column afterwards.
 */
using System.Data;

using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Info = Cyravex.Business.SelectionTool.Services.CurrentConsumptionInfo;
using ProductProperties = Cyravex.SelectionTool.Business.Calculation.Types.CyravexNames.ProductProperties;

namespace Cyravex.SelectionTool.Business.Calculation
{
    /// <summary>
    /// Stateless helpers; every method works only on its arguments and the product service.
    /// </summary>
    public static class CalculationHelperDc24V
    {
        /// <summary>
        /// Builds one detailed-table row with the order number, the nominal consumption in ampere,
        /// and a limit made of the custom SumCurrent plus the product EncoderCurrent. The three
        /// values are added in the same order as the columns CalculateDetailedCurrentConsumption
        /// creates.
        /// </summary>
        private static void AddCurrentConsumptionRow(Article article, DataTable table,
            IProductService productService)
        {
            CalculationResult currentResult = new CalculationResult(ValueWithUnit.Create(article.Mlfb, Unit.String));
            CalculationResult subResult =
                GetCurrentConsumptionResult(productService, article, nameof(ProductProperties.CurrentConsumtion));

            // EncoderCurrent is read in milliampere, and SumCurrent is read in ampere. The sum is
            // then expressed in ampere.
            CalculationResult limitResult =
                new CalculationResult((OptionalCustomArticleProperty(article, nameof(ProductProperties.SumCurrent)) +
                                       GetCalculationResultForOptionalProperty(article,
                                                   nameof(ProductProperties.EncoderCurrent), productService)
                                               .ValueWithUnit)
                                       .AsUnit(Unit.Ampere));
            table.Rows.Add(currentResult, subResult, limitResult);
        }

        /// <summary>
        /// Adds the article's summed current from CalculationHelper to its product consumption for
        /// the given key.
        /// </summary>
        private static ValueWithUnit CalculateCurrentConsumptionForArticle(IProductService productService,
            Article article,
            string propertyKey)
        {
            ValueWithUnit consumption = GetCurrentConsumption(productService, article, propertyKey);
            ValueWithUnit sumCurrent = CalculationHelper.CalculateSumCurrent(article);

            // A missing product value is returned as null instead of becoming the sum current
            // alone, so callers can tell that the data was absent.
            if (consumption.IsNull)
            {
                return consumption;
            }

            return consumption + sumCurrent;
        }

        /// <summary>
        /// Fills the info with the nominal and maximum values for one article; each value counts as
        /// valid only when its result is not null.
        /// </summary>
        public static Info
            CalculateCurrentConsumptionForSingleArticle(IProductService productService,
                Article article)
        {
            ValueWithUnit currentConsumptionResult =
                CalculateCurrentConsumptionForArticle(productService, article, nameof(ProductProperties.CurrentConsumtion));
            ValueWithUnit currentConsumptionMaxResult =
                CalculateCurrentConsumptionForArticle(productService, article,
                    nameof(ProductProperties.CurrentConsumptionMax));

            return new Info(currentConsumptionResult.AsDouble(), !currentConsumptionResult.IsNull,
                currentConsumptionMaxResult.AsDouble(), !currentConsumptionMaxResult.IsNull);
        }

        /// <summary>
        /// Sums the consumption of every module in the DC 24 V group that CalculationHelper finds
        /// for this module's rack.
        /// </summary>
        private static ValueWithUnit CalculateCurrentConsumptionInRack(IProductService productService,
            ISolutionGraph solutionGraph, Article article, string propertyKey)
        {
            var device = solutionGraph.GetParent<Device>(article);
            var rack = solutionGraph.GetParent<Rack>(article);
            var module = article as Module;

            // Returns NaN in ampere unless the article is a Module with both a Device and a Rack
            // parent; the public overload uses NaN to mark the result invalid.
            if (null == device || null == rack || null == module)
            {
                return ValueWithUnit.Create(double.NaN.ToString(CultureInfo.InvariantCulture), Unit.Ampere);
            }

            // If the group is empty, the total is a null ampere value instead of zero.
            return CalculationHelper.GetDc24VoltGroup(solutionGraph, rack, module).Select(m =>
                CalculateCurrentConsumptionForArticle(productService, m, propertyKey)).DefaultIfEmpty(ValueWithUnit
                .CreateNull(Unit.Ampere)).Sum();
        }


        /// <summary>
        /// Validity is tested with double.IsNaN, not IsNull, so the NaN returned for an article
        /// outside a device or rack marks the value invalid.
        /// </summary>
        public static Info
            CalculateCurrentConsumptionInRack(IProductService productService,
                ISolutionGraph solutionGraph, Article article)
        {
            ValueWithUnit currentConsumptionResult =
                CalculateCurrentConsumptionInRack(productService, solutionGraph, article,
                    nameof(ProductProperties.CurrentConsumtion));
            ValueWithUnit currentConsumptionMaxResult =
                CalculateCurrentConsumptionInRack(productService, solutionGraph, article,
                    nameof(ProductProperties.CurrentConsumptionMax));

            return new Info(currentConsumptionResult.AsDouble(),
                !double.IsNaN(currentConsumptionResult.AsDouble()), currentConsumptionMaxResult.AsDouble(),
                !double.IsNaN(currentConsumptionMaxResult.AsDouble()));
        }

        /// <summary>
        /// Builds a one-row table made of a text-id title, the nominal sum and the limit sum.
        /// Columns are created before the rows are added, and the SumCurrent column is removed
        /// afterwards if it is not wanted.
        /// </summary>
        public static CalculationResult CalculateCurrentConsumptionSummary(IProductService productService,
            IEnumerable<Article> articles, bool withSumCurrent)
        {
            string[] columns =
            {
                "Limits.ModuleDescription",
                "Limits.CurrentConsumptionNominal",
                "Limits.SumCurrent"
            };

            ValueWithUnit lineTitle = ValueWithUnit.Create("Limits.CurrentConsumptionSumColumn", Unit.String);
            DataTable data = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);
            // Shared placeholder for cells with no data: a null ampere value marked Complete.
            CalculationResult invalidNull = new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere), CalculationStatus.Complete);

            // The articles are materialised once because they are counted, enumerated and passed
            // on several times.
            List<Article> enumerable = articles.ToList();

            // With no articles, the row still appears, holding null placeholders in both value
            // cells.
            if (!enumerable.Any())
            {
                data.Rows.Add(new CalculationResult(lineTitle) {IsTextId = true}, invalidNull, invalidNull);
                return new CalculationResult(data);
            }

            // Articles with no usable consumption value are dropped here, so this list can be
            // shorter than the article list.
            List<ValueWithUnit> currentConsumptionWithUnits =
                GetProductDataValues(productService, enumerable,
                    nameof(ProductProperties.CurrentConsumtion)).ToList();

            // Marks the sum Incomplete when some articles gave no value; for example, 3 articles
            // with 2 values give Incomplete.
            CalculationStatus currentConsumptionWarning = enumerable.Count > currentConsumptionWithUnits.Count
                ? CalculationStatus.Incomplete
                : CalculationStatus.Complete;

            CalculationResult normalSum = currentConsumptionWithUnits.Any()
                ? new CalculationResult(currentConsumptionWithUnits.DefaultIfEmpty(ValueWithUnit
                    .CreateNull(Unit.Ampere)).Sum().AsUnit(Unit.Ampere), currentConsumptionWarning)
                : invalidNull;

            // The limit values combine every custom SumCurrent with every product EncoderCurrent
            // that is present and not NaN, across all articles.
            List<ValueWithUnit> limits =
                OptionalCustomArticleProperties(enumerable,
                    nameof(ProductProperties.SumCurrent)).ToList();

            limits.AddRange(GetOptionalDataValues(enumerable, nameof(ProductProperties.EncoderCurrent),
                productService));

            CalculationResult limitsSum = limits.Any()
                ? new CalculationResult(limits.DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Ampere)).Sum()
                    .AsUnit(Unit.Ampere))
                : invalidNull;

            data.Rows.Add(new CalculationResult(lineTitle) {IsTextId = true}, normalSum, limitsSum);

            // The row was already added, so removing the column also discards the limit cell.
            if (!withSumCurrent)
            {
                data.Columns.Remove("Limits.SumCurrent");
            }

            return new CalculationResult(data);
        }

        public static CalculationResult
            CalculateCurrentConsumptionSummaryForArticlesInRack(IProductService productService,
                ISolutionGraph solutionGraph, Device device)
        {
            // Only modules plugged into the device's racks are counted, and the summary always
            // keeps the SumCurrent column.
            var articles = device.GetArticlesPluggedInRacks<Module>(solutionGraph);

            return CalculateCurrentConsumptionSummary(productService, articles, true);
        }

        /// <summary>
        /// Adds one row per article in input order; an empty input gives a table with headers and
        /// no rows.
        /// </summary>
        public static DataTable CalculateDetailedCurrentConsumption(IProductService productService,
            IEnumerable<Article> articles, bool withSumCurrent)
        {
            string[] columns =
            {
                "Limits.OrderNumber",
                "Limits.CurrentConsumptionNominal",
                "Limits.SumCurrent"
            };

            DataTable data = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);

            foreach (var article in articles)
            {
                AddCurrentConsumptionRow(article, data, productService);
            }

            if (!withSumCurrent)
            {
                data.Columns.Remove("Limits.SumCurrent");
            }

            return data;
        }

        public static DataTable CalculateDetailedCurrentConsumptionForArticlesInRack(
            IProductService productService, ISolutionGraph solutionGraph, Device device,
            bool replaceNominalWithMax = false)
        {
            // Always keeps the SumCurrent column.
            var articles = device.GetArticlesPluggedInRacks<Module>(solutionGraph);

            return CalculateDetailedCurrentConsumption(productService, articles, true);
        }

        public static DataTable
            CalculateDetailedCurrentConsumptionForModuleInDevice(ISolutionGraph solutionGraph,
                Device device,
                IProductService productService)
        {
            // Uses the device's unplugged modules that have only an order, and drops the
            // SumCurrent column.
            var articles = device.GetArticlesUnpluggedWithOrderOnly<Module>(solutionGraph, false);

            return CalculateDetailedCurrentConsumption(productService, articles, false);
        }

        /// <summary>
        /// Keeps a valid maximum as it is; otherwise the maximum becomes 1.5 times the nominal
        /// value and takes the nominal value's validity, so 0.2 A nominal gives 0.3 A maximum.
        /// </summary>
        public static Info
            CalculateMaxFromNormal(Info consumption)
        {
            if (consumption.CurrentConsumptionMaxValid)
            {
                return consumption;
            }
            else
            {
                return new Info(consumption.CurrentConsumption, consumption.CurrentConsumptionValid,
                    consumption.CurrentConsumption * 1.5, consumption.CurrentConsumptionValid);
            }
        }

        /// <summary>
        /// If the nominal value is invalid, both fields are taken from the maximum, so a 0.4 A
        /// maximum also gives a 0.4 A nominal value with the maximum's validity.
        /// </summary>
        public static Info
            CalculateNormalFromMax(Info consumption)
        {
            if (consumption.CurrentConsumptionValid)
            {
                return consumption;
            }
            else
            {
                return new Info(consumption.CurrentConsumptionMax, consumption.CurrentConsumptionMaxValid,
                    consumption.CurrentConsumptionMax, consumption.CurrentConsumptionMaxValid);
            }
        }


        /// <summary>
        /// Sums only the maximum consumption of the articles that have one; if none do, it returns
        /// a null ampere value marked Complete.
        /// </summary>
        private static CalculationResult
            CalculateSumCurrentConsumption(IProductService productService, IEnumerable<Article> articles)
        {
            // Reuses the list if one was passed, so a lazy sequence is enumerated only once.
            IList<Article> enumerable = articles as IList<Article> ?? articles.ToList();
            CalculationResult invalid = new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere), CalculationStatus.Complete);
            List<ValueWithUnit> maxConsumption =
                GetProductDataValues(productService, enumerable,
                    nameof(ProductProperties.CurrentConsumptionMax)).ToList();
            if (!maxConsumption.Any())
            {
                return invalid;
            }

            return new CalculationResult(maxConsumption.DefaultIfEmpty(ValueWithUnit
                .CreateNull(Unit.Ampere)).Sum().AsUnit(Unit.Ampere));
        }

        public static CalculationResult
            CalculateSumCurrentConsumptionForArticlesInRack(IProductService productService,
                ISolutionGraph solutionGraph, Device device)
        {
            var articles = device.GetArticlesPluggedInRacks<Module>(solutionGraph);

            return CalculateSumCurrentConsumption(productService, articles);
        }

        /// <summary>
        /// Reads a product property only when the service reports it. EncoderCurrent is read in
        /// milliampere and every other key in ampere.
        /// </summary>
        private static CalculationResult GetCalculationResultForOptionalProperty(Article article, string propertyKey,
            IProductService productService)
        {
            bool hasProperty = productService.HasProperty(article.Mlfb, propertyKey);
            var unit = propertyKey == nameof(ProductProperties.EncoderCurrent) ? Unit.MilliAmpere : Unit.Ampere;
            if (!hasProperty)
            {
                // An absent property gives a null ampere value, which the row's limit addition
                // then has to cope with.
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere), CalculationStatus.Complete);
            }

            return new CalculationResult(productService.GetArticlePropertyValue(article.Mlfb, propertyKey)
                .AsUnit(unit), CalculationStatus.Complete);
        }

        /// <summary>
        /// Reads a custom property stored on the article. A missing key or a value that is not a
        /// string gives a null value in the key's unit.
        /// </summary>
        private static ValueWithUnit OptionalCustomArticleProperty(Article fromArticle, string propertyKey)
        {
            var unit = propertyKey == nameof(ProductProperties.EncoderCurrent) ? Unit.MilliAmpere : Unit.Ampere;

            if (!fromArticle.TryGetValue(propertyKey, out var value))
            {
                return ValueWithUnit.CreateNull(unit);
            }

            if (value is not string strVal)
            {
                return ValueWithUnit.CreateNull(unit);
            }

            // The text is parsed with the invariant culture, so the decimal separator is a point;
            // text that is not a number makes double.Parse throw a FormatException.
            return ValueWithUnit.Create(double.Parse(strVal, CultureInfo.InvariantCulture),
                unit);
        }

        /// <summary>
        /// All four consumption properties are fetched on every call, whatever the key, and then
        /// one is chosen.
        /// </summary>
        private static ValueWithUnit GetCurrentConsumption(IProductService productService, IArticle article,
            string propertyKey)
        {
            ValueWithUnit currentConsumptionMax = productService.GetPropertyValueById(article.Mlfb,
                nameof(ProductProperties.CurrentConsumptionMax), false);
            ValueWithUnit currentConsumptionElectronics =
                productService.GetPropertyValueById(article.Mlfb, nameof(ProductProperties.CurrentConsumtion), false);
            ValueWithUnit currentConsumptionBackplaneBus = productService.GetPropertyValueById(article.Mlfb,
                nameof(ProductProperties.CurrentConsumptionBackplaneBus), false);
            ValueWithUnit currentConsumptionTypical =
                productService.GetPropertyValueById(article.Mlfb, nameof(ProductProperties.CurrentConsumptionTypical),
                    false);

            // For the nominal key, the electronics value is preferred, then the typical value,
            // then the maximum value; for example, with no electronics value, a null typical value
            // and 0.3 A maximum, 0.3 A is returned. Any key not listed here throws.
            return propertyKey switch
            {
                nameof(ProductProperties.CurrentConsumptionMax) => currentConsumptionMax,
                nameof(ProductProperties.CurrentConsumptionTypical) => currentConsumptionTypical,
                nameof(ProductProperties.CurrentConsumtion) => !currentConsumptionElectronics.IsNull
                    ? currentConsumptionElectronics
                    : currentConsumptionTypical.IsNull
                        ? currentConsumptionMax
                        : currentConsumptionTypical,
                nameof(ProductProperties.CurrentConsumptionBackplaneBus) => currentConsumptionBackplaneBus,
                _ => throw new CalculationServiceException($"PropertyKey for CurrentConsumption not supported."),
            };
        }

        /// <summary>
        /// Wraps the chosen consumption as a result in ampere. A null value is passed on as null in
        /// the unit it already had.
        /// </summary>
        private static CalculationResult GetCurrentConsumptionResult(IProductService productService, Article article,
            string propertyKey)
        {
            ValueWithUnit currentConsumption = GetCurrentConsumption(productService, article, propertyKey);
            if (currentConsumption.IsNull)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(currentConsumption.Unit));
            }

            return new CalculationResult(currentConsumption.AsUnit(Unit.Ampere));
        }

        /// <summary>
        /// Lazily yields the values of a product property for the articles that have it, converted
        /// to milliampere for EncoderCurrent and to ampere otherwise, and skips any value that is
        /// NaN.
        /// </summary>
        private static IEnumerable<ValueWithUnit>
            GetOptionalDataValues(IEnumerable<Article> articles, string propertyKey,
                IProductService productService)
        {
            return articles
                .Where(article => productService.HasProperty(article.Mlfb, propertyKey))
                .Select(article => productService.GetArticlePropertyValue(article.Mlfb, propertyKey)
                    .AsUnit(propertyKey == nameof(ProductProperties.EncoderCurrent)
                        ? Unit.MilliAmpere
                        : Unit.Ampere))
                .Where(value => !double.IsNaN(value.AsDouble()));
        }

        /// <summary>
        /// Lazily yields the custom property of each article and skips the articles that lack it or
        /// hold a value that is not a string.
        /// </summary>
        private static IEnumerable<ValueWithUnit>
            OptionalCustomArticleProperties(IEnumerable<Article> fromArticles, string propertyKey)
        {
            return fromArticles.Select(article =>
                    OptionalCustomArticleProperty(article, propertyKey))
                .Where(val => !val.IsNull);
        }

        /// <summary>
        /// Lazily resolves each article's consumption for the key and skips null results, so the
        /// output can be shorter than the input.
        /// </summary>
        private static IEnumerable<ValueWithUnit> GetProductDataValues(IProductService productService,
            IEnumerable<Article> articles, string propertyKey)
        {
            return articles.Select(article => GetCurrentConsumption(productService, article, propertyKey))
                .Where(value => !value.IsNull);
        }
    }
}
