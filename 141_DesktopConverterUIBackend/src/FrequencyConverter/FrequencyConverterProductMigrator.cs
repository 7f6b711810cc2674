/*
 * Looks up the successor of the currently configured frequency converter and reports the old and
 * new order numbers as one migrated product pair. MigrateProducts reads the primary order number,
 * asks the system-configuration adapter for its successor, then loads the successor's converter
 * data under the standard supply system settings. It returns early with three empty sequences when
 * no order numbers are configured. It returns the single error message id when no successor order
 * number is found or its converter data is missing. Only when store is true does it write the
 * successor back into the frequency converter, together with the article list last handed in
 * through SetUpdatedArticles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Motor.ApplicationServices.Common;

namespace Desktop.Converter.UI.Backend.FrequencyConverter
{
    public class FrequencyConverterProductMigrator : IProductMigrator
    {
        private readonly IFrequencyConverter _frequencyConverter;
        private readonly IPortfolioSettings _portfolioSettings;
        private readonly IDBAdapterForSysConstr _dbAdapterForSysConstr;
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
        private readonly IDBAdapterForPortfolioSelection _dbAdapterForPortfolio;

        /// <summary>
        /// Held between calls and read only by a storing MigrateProducts, so SetUpdatedArticles
        /// must run first for the articles to be passed on; until then the field is null.
        /// </summary>
        private IReadOnlyList<UpdatedDeviceArticles> _updatedArticles;

        private IDBAdapterForSysConstr DbAdapterForSysConstr => _dbAdapterForSysConstr;
        private IDBAdapterForFreqConv DbAdapterForFreqConv => _dbAdapterForFreqConv;
        private IDBAdapterForPortfolioSelection DbAdapterForPortfolio => _dbAdapterForPortfolio;


        public FrequencyConverterProductMigrator(IFrequencyConverter frequencyConverter, IPortfolioSettings portfolioSettings,
            IDBAdapterForSysConstr dbAdapterForSysConstr, IDBAdapterForFreqConv dbAdapterForFreqConv, IDBAdapterForPortfolioSelection dbAdapterForPortfolio)
        {
            _frequencyConverter = frequencyConverter;
            _portfolioSettings = portfolioSettings;
            _dbAdapterForSysConstr = dbAdapterForSysConstr;
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
            _dbAdapterForPortfolio = dbAdapterForPortfolio;
        }
        /// <summary>
        /// Returns migrated pairs, error message ids and remark messages. On success there is
        /// exactly one pair, no errors and one remark. The store flag changes only whether the
        /// converter is updated, not what is returned.
        /// </summary>
        public (IEnumerable<MigratedProduct> migratedProduct, IEnumerable<string> errorMessages, IEnumerable<string> remarkMessage) MigrateProducts(bool store)
        {
            // This is a message id, not display text; both failure paths after the order-number
            // check return this same id.
            var errorMessageId = "Sizer_ID_Error_Product_Migration";

            var articles = _frequencyConverter.GetOrderNumbersForConfiguration();

            // Having no configured order numbers is not an error: nothing is migrated and no
            // message is returned.
            if (articles == null)
            {
                return (Enumerable.Empty<MigratedProduct>(), Enumerable.Empty<string>(), Enumerable.Empty<string>());
            }

            // The successor is looked up by the primary order number alone, with an empty second
            // argument.
            var successorProduct = DbAdapterForSysConstr.GetSuccessorProduct(articles.PrimaryOrderNumber, string.Empty);

            // The ?. check sends a null lookup result and an empty successor order number down the
            // same error path.
            if (string.IsNullOrEmpty(successorProduct?.SuccessorOrderNumber))
            {
                return (Enumerable.Empty<MigratedProduct>(),new[] { errorMessageId }, Enumerable.Empty<string>());
            }

            var portfolioSelectionSettings = _portfolioSettings.GetStandardSupplySystem();

            // A null result means the successor has no converter data under these portfolio
            // settings, which also ends in the error id.
            var successorFc = DbAdapterForFreqConv.GetConverter(successorProduct.SuccessorOrderNumber, portfolioSelectionSettings);

            if (successorFc == null)
            {
                return (Enumerable.Empty<MigratedProduct>(), new[] { errorMessageId }, Enumerable.Empty<string>());
            }

            // The successor number goes through the helper with an empty extension list and empty
            // text, so no extension texts are added to it.
            var successorOrderNumber = SuccessorProductHelper.BuildFullArticleOrdNbWithExtensionTexts(successorProduct.SuccessorOrderNumber, new List<string>(Enumerable.Empty<string>()), string.Empty);

            // When the portfolio adapter or the short name is null, the series name becomes empty
            // instead of the call failing.
            var seriesName = DbAdapterForPortfolio?.GetFreqConvSeriesShortName(successorFc.GeneralData.SeriesId) ?? string.Empty;

            // Only the ForceMigrationFirmware strategy sets this flag; every other strategy passes
            // false.
            var productMigrationForceMigrationStrategyFirmware = successorProduct.MigrationStrategy == ProductMigrationStrategy.ForceMigrationFirmware;

            if (store)
            {
                _frequencyConverter.SetMigratedFrequencyConverterProduct(successorOrderNumber, successorFc, seriesName, _updatedArticles, productMigrationForceMigrationStrategyFirmware);
            }

            // Both numbers are hyphenated for the result only, while the stored number stays
            // unhyphenated; the remark is the successor's migration message as the lookup returned
            // it.
            return (new List<MigratedProduct>
            {
                new(ArticleWithQuantity.AddHyphens(articles.PrimaryOrderNumber), ArticleWithQuantity.AddHyphens(successorOrderNumber))
            }, Enumerable.Empty<string>(), new[] { successorProduct.MigrationMessage });
        }
        /// <summary>
        /// Replaces the previous list; the new list takes effect at the next storing
        /// MigrateProducts call.
        /// </summary>
        public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            _updatedArticles = updatedArticles;
        }
    }
}
