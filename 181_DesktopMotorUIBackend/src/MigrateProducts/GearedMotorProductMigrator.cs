/*
 * Migrates a geared motor described by a single order number to its successor and derives the
 * matching gearbox from the motor database. MigrateProducts looks up the successor, rebuilds its
 * number and short options, and checks that the base-type options survive. It then finds the
 * successor motor and a gearbox number and options for it, and merges them into one full article
 * number. Any failed step returns one error id and no product. With store set, three numbers are
 * written to the motor or the axis according to the successor's migration strategy.
 */
using System.Collections.Generic;

using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Desktop.Motor.UI.Backend.MigrateProducts
{
   public class GearedMotorProductMigrator : IProductMigrator
   {
      private IAxis Axis { get; }
      private IDBAdapterForSysConstr DbSystem { get; }
      private IDBAdapterForMotors DbMotor { get; }

      public GearedMotorProductMigrator(IAxis axis, IDBAdapterForSysConstr dbSystem, IDBAdapterForMotors dbMotor)
      {
         Axis = axis;
         DbSystem = dbSystem;
         DbMotor = dbMotor;
      }

      public (IEnumerable<MigratedProduct> migratedProduct, IEnumerable<string> errorMessages, IEnumerable<string> remarkMessage) MigrateProducts(bool store)
      {
         // Message id for every failure except the base-type mismatch.
         string idsNoSuccessorFoundError = "Sizer_ID_Error_Product_Migration";

         var motor = Axis?.GetMotor();
         if (motor == null)
         {
            return (new List<MigratedProduct>(), new List<string>{ idsNoSuccessorFoundError }, new List<string>());
         }

         string orderNumberWithExtText = motor.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber;
         var motorDataId = motor.GetSelectedBaseTypeDataId();
         if (motorDataId == null)
         {
            // No selected base type means no migration and no error.
            return (new List<MigratedProduct>(), new List<string>(), new List<string>());
         }

         string baseTypeOptions = motorDataId.GetBaseTypeShortOptions();

         // The extension texts are reattached to the successor's full order number later.
         var (orderNumberWithoutHyphensAndExtText, orderNumberOptions, extensionTexts) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(orderNumberWithExtText);
         SuccessorProductInfo successorProductInfo = DbSystem.GetSuccessorProduct(orderNumberWithoutHyphensAndExtText, orderNumberOptions);
         if (string.IsNullOrEmpty(successorProductInfo?.SuccessorOrderNumber))
         {
            return (new List<MigratedProduct>(), new List<string>{ idsNoSuccessorFoundError }, new List<string>());
         }


         string successorOrderNumber = SuccessorProductHelper.MigrateOrderNumber(orderNumberWithoutHyphensAndExtText, successorProductInfo.SuccessorOrderNumber);
         var successorShortOptions = SuccessorProductHelper.MigrateShortOptions(orderNumberOptions, successorProductInfo.ShortOptions2BeRemoved, successorProductInfo.SuccessorShortOptions2BeAdded);
         // The migrated options, joined with spaces, must match the base-type options followed by
         // " *". Otherwise the migration is rejected with its own error id.
         bool match = OrderNumberOperations.MatchShortOptionsExtended(string.Join(" ", successorShortOptions.ToArray()), baseTypeOptions + " *", null);
         
         if ( ! match)
         {
            return (new List<MigratedProduct>(), new List<string>{"Sizer_ID_Error_Product_Migration_BasetypeOptionsChanged"}, new List<string>());
         }

         var motorSolution = Axis.GetPortfolioSettings().GetMotorSolution();
         // dbSeriesId is passed on only for the Simple strategy.
         var (dbProduct, dbSeriesId) = DbMotor.FindMotorMatchingOrderNumberAndShortOptionsWithSeriesId(successorOrderNumber, baseTypeOptions, motorSolution);
         
         if (dbProduct == null)
         {
            return (new List<MigratedProduct>(), new List<string>{ idsNoSuccessorFoundError }, new List<string>());
         }

         // The gearbox lookup uses the migrated successor options, while the motor lookup above
         // uses the base-type options.
         var (gearboxAlgOrderNumber, gearboxAlgOptions) = DbMotor.GetGearboxMatchingOrderNumberAndShortOptions(successorOrderNumber, successorShortOptions);
         
         if (string.IsNullOrEmpty(gearboxAlgOrderNumber))
         {
            return (new List<MigratedProduct>(), new List<string>{ idsNoSuccessorFoundError }, new List<string>());
         }

         OrderNumberOperations orderNumberOperations = new OrderNumberOperations(dbProduct.OrderNumber, OrderNumberOperations.SplitShortOptions(dbProduct.ShortOptions));
         // This is read before Merge so that it reflects the motor product alone. Reading it
         // afterwards from the same object would give the merged number.
         string motorArticleNumberWithSuccessor = orderNumberOperations.GetOrderNumberWithShortOptionsAsString();

         OrderNumberOperations algorithmOrderNumberOperation = new OrderNumberOperations(gearboxAlgOrderNumber, OrderNumberOperations.SplitShortOptions(gearboxAlgOptions));
         // If the motor and gearbox numbers cannot be merged, the migration fails with the
         // no-successor error.
         if ( ! orderNumberOperations.Merge(algorithmOrderNumberOperation))
         {
            return (new List<MigratedProduct>(), new List<string>{ idsNoSuccessorFoundError }, new List<string>());
         }

         string fullGearMotorArticleNumber = orderNumberOperations.GetOrderNumberWithShortOptionsAsString();
         // Built from the migrated number and options plus the original extension texts, not from
         // the database products.
         string gearboxFullOrderNumberWithSuccessor = SuccessorProductHelper.BuildFullArticleOrdNbWithExtensionTexts(successorOrderNumber, successorShortOptions, extensionTexts);

         if (store)
         {
            // Strategies other than UNKNOWN and Simple store nothing.
            switch (successorProductInfo?.MigrationStrategy)
            {
               case Shared.Common.DomainModel.Commons.Enums.ProductMigrationStrategy.UNKNOWN:
                  {
                     motor.SetMigratedGearedMotorProduct(fullGearMotorArticleNumber, motorArticleNumberWithSuccessor, gearboxFullOrderNumberWithSuccessor);
                     break;
                  }
               case Shared.Common.DomainModel.Commons.Enums.ProductMigrationStrategy.Simple:
                  //Keep old series or use series id.
                  Axis.SetMigratedGearedMotorProductAndItsSeries(fullGearMotorArticleNumber, motorArticleNumberWithSuccessor, gearboxFullOrderNumberWithSuccessor, dbSeriesId);
                  break;
            }
         }

         // The returned pair shows the original number and the full successor number, both
         // hyphenated, rather than the merged article number. The successor's migration message is
         // the only remark.
         return (new List<MigratedProduct> { new (ArticleWithQuantity.AddHyphens(orderNumberWithExtText), ArticleWithQuantity.AddHyphens(gearboxFullOrderNumberWithSuccessor))}, new List<string>(), new List<string>{ successorProductInfo.MigrationMessage });
      }

      /// <summary>
      /// Updated article lists are ignored.
      /// </summary>
      public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
      {
      }

   }
}
