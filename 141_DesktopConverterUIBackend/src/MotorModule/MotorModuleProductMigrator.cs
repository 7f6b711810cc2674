/*
 * Maps the motor module's current primary order number to a successor product and, on request,
 * stores it. The successor is looked up through the system-constraint adapter and must also exist
 * as a Gen2 converter in the motor module adapter before an article string is built. The result
 * tuple holds migrated old/new pairs, error ids and migration messages, in that order.
 * SetUpdatedArticles feeds the list handed over on storing; until it is called, that field is
 * null.
 */
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Motor.ApplicationServices.Common;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Desktop.Converter.UI.Backend.MotorModule
{
    public class MotorModuleProductMigrator : IProductMigrator
    {
        private readonly IMotorModule _motorModule;
        /// <summary>
        /// Set only through SetUpdatedArticles and passed on unchanged when storing.
        /// </summary>
        private IReadOnlyList<UpdatedDeviceArticles> _updatedArticles = null!;

        private IDBAdapterForSysConstr DbAdapterForSysConstr { get; }
        private IDBAdapterForMotorModules DbAdapterForMotorModules { get; }

        public MotorModuleProductMigrator(
            IMotorModule motorModule,
            IDBAdapterForSysConstr dbAdapterForSysConstr,
            IDBAdapterForMotorModules dbAdapterForMotorModules)
        {
            _motorModule = motorModule;
            DbAdapterForSysConstr = dbAdapterForSysConstr;
            DbAdapterForMotorModules = dbAdapterForMotorModules;
        }
        
        /// <summary>
        /// Outcomes: no order numbers gives three empty sequences, so there is nothing to migrate
        /// and no error; a missing successor or a missing Gen2 converter gives one error id;
        /// success gives one old/new pair, no errors and one migration message.
        /// </summary>
        public (IEnumerable<MigratedProduct>, IEnumerable<string>, IEnumerable<string>) MigrateProducts(bool store)
        {
            // One error id covers both failure cases below, so callers cannot tell them apart.
            string errorIdOrderNumberNotValid = "Sizer_ID_Error_Product_Migration";

            var orderNumbers = _motorModule.GetOrderNumbersForConfiguration();
            if (orderNumbers is null)
            {
                return ([], [], []);
            }

            // An empty string is passed as the second lookup argument; the result is null-checked
            // through its SuccessorOrderNumber.
            var successorProduct = DbAdapterForSysConstr.GetSuccessorProduct(orderNumbers.PrimaryOrderNumber, string.Empty);
            if (string.IsNullOrEmpty(successorProduct?.SuccessorOrderNumber))
            {
                return ([], [errorIdOrderNumberNotValid], []);
            }

            // The successor must also exist as a Gen2 converter; otherwise the same error
            // id is returned.
            MotorModuleProductData? mmProductData = DbAdapterForMotorModules.GetConverter(
                successorProduct.SuccessorOrderNumber, ControlUnitGeneration.Gen2);
            if (mmProductData is null)
            {
                return ([], [errorIdOrderNumberNotValid], []);
            }

            // The article is built from the successor number with no extension texts and an empty
            // third argument.
            var articleToStore = SuccessorProductHelper.BuildFullArticleOrdNbWithExtensionTexts(
                successorProduct.SuccessorOrderNumber, new List<string>(), string.Empty);

            // With store false, the same result is computed and returned but nothing is written to
            // the motor module, so this works as a preview.
            if (store)
            {
                _motorModule.SetMigratedMotorModuleProduct(
                    successorProduct.SuccessorOrderNumber, articleToStore, mmProductData, _updatedArticles);
            }

            // Hyphens are added only to the returned display pair; articleToStore is written
            // exactly as built.
            return (
                new List<MigratedProduct>
                {
                    new(ArticleWithQuantity.AddHyphens(orderNumbers.PrimaryOrderNumber),
                        ArticleWithQuantity.AddHyphens(articleToStore))
                },
                [],
                [successorProduct.MigrationMessage]
            );
        }
        /// <summary>
        /// Keeps the given list for the next call to MigrateProducts with store set to true.
        /// </summary>
        public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            _updatedArticles = updatedArticles;
        }
    }
}
