/*
 * Replaces an axis's discontinued non-geared motor with its successor product. The motor's order
 * number is split into a base number, short options and an extension text. The successor data then
 * supplies the new order number and the options to remove and add, and the result must still match
 * the motor's base type options and be found in the motor database. Only when the store flag is
 * set does the migration strategy write the new product to the axis, but the migrated pair and
 * message are returned either way.
 */
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainServices.Interfaces.Database;
using System.Collections.Generic;
using System.Linq;

using ArticleWithQuantity = Shared.Common.DomainModel.Commons.ArticleWithQuantity;
namespace Desktop.Motor.UI.Backend.MigrateProducts
{
    public class NonGearedMotorProductMigrator : IProductMigrator
    {
        private IAxis Axis { get; }
        private IDBAdapterForSysConstr DbSystem { get; }
        private IDBAdapterForMotors DbMotor { get; }

        public NonGearedMotorProductMigrator(IAxis axis, IDBAdapterForSysConstr dbSystem, IDBAdapterForMotors dbMotor)
        {
            this.Axis = axis;
            this.DbSystem = dbSystem;
            this.DbMotor = dbMotor;
        }

        /// <summary>
        /// Процесс замены устаревшего мотора новым.
        /// </summary>
        public (IEnumerable<MigratedProduct>, IEnumerable<string>, IEnumerable<string>) MigrateProducts(bool store)
        {
            // Each early failure reports this message id, or a suffixed form of it, in the second
            // tuple item.
            var productMigrationErrorLogMessageId = "Sizer_ID_Error_Product_Migration";

            var motor = Axis?.GetMotor();

            // With no axis or no motor there is nothing to migrate, which counts as an error.
            if (motor == null)
            {
                return (new List<MigratedProduct>(), new List<string> { productMigrationErrorLogMessageId }, new List<string>());
            }

            var orderNumber = motor.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber;
            var motorBaseTypeDataId = motor.GetSelectedBaseTypeDataId();
            // With no selected base type, the method returns three empty lists: no migration and
            // no error.
            if (motorBaseTypeDataId == null)
            {
                return (new List<MigratedProduct>(), new List<string>(), new List<string>());
            }

            var baseTypeShortOptions = motorBaseTypeDataId.GetBaseTypeShortOptions();

            (var orderNumberOld, var oldShortOptions, var extensionText) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(orderNumber);

            // A missing successor record and an empty successor order number are treated alike, as
            // a failed migration.
            var successorProductData = DbSystem.GetSuccessorProduct(orderNumberOld, oldShortOptions);
            if (string.IsNullOrEmpty(successorProductData?.SuccessorOrderNumber))
            {
                return (new List<MigratedProduct>(), new List<string> { productMigrationErrorLogMessageId }, new List<string>());
            }

            // The old number and short options are rewritten from the successor data. For the
            // options, the listed removals are applied and the successor's additions are included.
            var newMigratedMotorOrderNumber = SuccessorProductHelper.MigrateOrderNumber(orderNumberOld, successorProductData.SuccessorOrderNumber);
            var newMigratedMotorShortOptions = SuccessorProductHelper.MigrateShortOptions(oldShortOptions, successorProductData.ShortOptions2BeRemoved, successorProductData.SuccessorShortOptions2BeAdded);

            // The migrated options are joined with spaces and matched against the base type
            // options followed by " *". A mismatch is reported with the _BasetypeOptionsChanged
            // suffix.
            if (!OrderNumberOperations.MatchShortOptionsExtended(string.Join(" ", newMigratedMotorShortOptions.ToArray()), baseTypeShortOptions + " *", null))
            {
                return (new List<MigratedProduct>(), new List<string> { $"{productMigrationErrorLogMessageId}_BasetypeOptionsChanged" }, new List<string>());
            }

            var motorSolution = Axis.GetPortfolioSettings().GetMotorSolution();

            // Получение мотора из базы данных и списка типовых моторов
            var (productId, typemotorIndex) = DbMotor.FindMotorMatchingOrderNumberAndShortOptionsWithSeriesId(newMigratedMotorOrderNumber, baseTypeShortOptions, motorSolution);
            // The lookup uses the migrated order number but the base type's short options, within
            // the axis's motor solution. No matching product means failure.
            if (productId == null)
            {
                return (new List<MigratedProduct>(), new List<string>() { productMigrationErrorLogMessageId }, new List<string>());
            }

            // The database product's own order number and options are used for what gets stored.
            // The display text below uses the migrated values instead.
            var newMigratedounts = new OrderNumberOperations(productId.OrderNumber, OrderNumberOperations.SplitShortOptions(productId.ShortOptions));

            var fullArticleOrderNumberWithExtTexts = SuccessorProductHelper.BuildFullArticleOrdNbWithExtensionTexts(newMigratedMotorOrderNumber, newMigratedMotorShortOptions, extensionText);

            if (store)
            {
                // Only the two listed strategies write anything. Any other strategy, or none,
                // stores nothing but still returns a successful result.
                switch (successorProductData?.MigrationStrategy)
                {
                    case Shared.Common.DomainModel.Commons.Enums.ProductMigrationStrategy.ForceMigrationFirmware:
                        motor.SetMigratedMotorProduct(newMigratedounts.GetOrderNumberWithShortOptionsAsString(), fullArticleOrderNumberWithExtTexts);
                        break;
                    case Shared.Common.DomainModel.Commons.Enums.ProductMigrationStrategy.SimpleWithSeriesSelection:
                        // This strategy also passes the type motor index, so the axis can set the
                        // motor's series along with the product.
                        Axis.SetMigratedMotorProductAndItsSeries(newMigratedounts.GetOrderNumberWithShortOptionsAsString(), fullArticleOrderNumberWithExtTexts, typemotorIndex);
                        break;
                }
            }

            // On success the result holds one old/new article pair with hyphens added, no errors,
            // and the successor's migration message as the only info text.
            return (new List<MigratedProduct>() { new MigratedProduct(ArticleWithQuantity.AddHyphens(orderNumber), ArticleWithQuantity.AddHyphens(fullArticleOrderNumberWithExtTexts)) },
                new List<string>(),
                new List<string>() { successorProductData.MigrationMessage });
        }

        /// <summary>
        /// Updated articles are accepted but ignored by this migrator.
        /// </summary>
        public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        { }

    }
}
