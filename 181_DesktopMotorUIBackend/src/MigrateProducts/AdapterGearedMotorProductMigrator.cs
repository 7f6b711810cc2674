/*
 * Migrates the configured motor's adapter and gearbox order numbers to the successor products that
 * the system-constraints database names for them. MigrateProducts reads the motor from the axis,
 * splits each order number into a hyphen-free number, short options and extension texts, and looks
 * up a successor for each part. The migration fails only when neither part has a successor. An
 * adapter successor must keep the base-type short options and must resolve to a motor in the motor
 * database, while a gearbox successor is rebuilt without either check. Each migrated part yields
 * an old-to-new pair and a remark, and with store set the new numbers are written to the motor or
 * the axis according to the migration strategy.
 */
using System.Collections.Generic;

using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Desktop.Motor.UI.Backend.MigrateProducts;

public class AdapterGearedMotorProductMigrator : IProductMigrator
   {
      /// <summary>
      /// When null, the motor lookup yields null and MigrateProducts returns the no-successor
      /// error.
      /// </summary>
      private IAxis Axis { get; }
      private IDBAdapterForSysConstr DbSystem { get; }
      private IDBAdapterForMotors DbMotor { get; }

      public AdapterGearedMotorProductMigrator(IAxis axis, IDBAdapterForSysConstr dbSystem, IDBAdapterForMotors dbMotor)
         {
            Axis = axis;
            DbSystem = dbSystem;
            DbMotor = dbMotor;
         }

      /// <summary>
      /// Returns migrated pairs, error message ids and remarks. Every failure path returns no pairs
      /// and one error id, except a missing base type, which returns three empty lists.
      /// </summary>
      public (IEnumerable<MigratedProduct> migratedProduct, IEnumerable<string> errorMessages, IEnumerable<string> remarkMessage) MigrateProducts(bool store)
         {
            List<MigratedProduct> migratedProducts = new();
            // Message id shared by the missing-motor, no-successor and missing-database-product
            // failures.
            string idsNoSuccessorFoundError = "Sizer_ID_Error_Product_Migration";
            List<string> warnings = new();

            var motor = Axis?.GetMotor();
            if (motor == null)
            {
               return (new List<MigratedProduct>(), new List<string>{ idsNoSuccessorFoundError }, new List<string>());
            }

            string adapterOrderNumber = motor.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber;
            string gearBoxOrderNumber = motor.GetGearBoxOrderNumbers()?.PrimaryOrderNumber;
            MotorProductDataId motorDataId = motor.GetSelectedBaseTypeDataId();
            // With no selected base type nothing is migrated and no error is reported.
            if (motorDataId == null)
            {
               return (new List<MigratedProduct>(), new List<string>(), new List<string>());
            }

            // Used to check that the adapter successor still carries the base-type options and to
            // look up the successor motor.
            string baseTypeOptions = motorDataId.GetBaseTypeShortOptions();

            // The extension texts split off here are reattached when the full successor number is
            // built.
            var (adapterNoHyphens, adapterShortOptions, adapterExtensionTexts) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(adapterOrderNumber);
            SuccessorProductInfo adapterSuccessor = DbSystem.GetSuccessorProduct(adapterNoHyphens, adapterShortOptions);

            var (gearboxNoHyphens, gearboxShortOptions, gearboxExtensionTexts) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(gearBoxOrderNumber);
            SuccessorProductInfo gearboxSuccessor = DbSystem.GetSuccessorProduct(gearboxNoHyphens, gearboxShortOptions);

            // One successor is enough. The other part's result strings stay empty and still reach
            // the store call.
            if (string.IsNullOrEmpty(adapterSuccessor?.SuccessorOrderNumber) &&
                string.IsNullOrEmpty(gearboxSuccessor?.SuccessorOrderNumber))
            {
               return (new List<MigratedProduct>(), new List<string>{ idsNoSuccessorFoundError }, new List<string>());
            }

            // These stay empty, and motorSeriesId stays null, when the adapter has no successor.
            string adapterOrderNumberWithSuccessor = string.Empty;
            string adapterFullOrderNumberWithSuccessor = string.Empty;
            int? motorSeriesId = null;


            
            #region Adapter Successor

            if (!string.IsNullOrEmpty(adapterSuccessor?.SuccessorOrderNumber))
            {
               string successorOrderNumber = SuccessorProductHelper.MigrateOrderNumber(adapterNoHyphens, adapterSuccessor.SuccessorOrderNumber);
               var successorShortOptions = SuccessorProductHelper.MigrateShortOptions(adapterShortOptions, adapterSuccessor.ShortOptions2BeRemoved, adapterSuccessor.SuccessorShortOptions2BeAdded);
               // The migrated options are joined with single spaces and compared against the
               // base-type options followed by " *". A mismatch aborts the whole migration and
               // also drops any gearbox successor.
               bool match = OrderNumberOperations.MatchShortOptionsExtended(string.Join(" ", successorShortOptions.ToArray()), baseTypeOptions + " *", null);
               if ( ! match)
               {
                  return (new List<MigratedProduct>(), new List<string>{"Sizer_ID_Error_Product_Migration_BasetypeOptionsChanged"}, new List<string>());
               }

               var motorSolution = Axis.GetPortfolioSettings().GetMotorSolution();
               // The lookup pairs the successor number with the base-type options rather than the
               // migrated ones, within the portfolio's motor solution. The series id is kept for
               // the Simple strategy.
               var (dbProduct, dbSeriesId) = DbMotor.FindMotorMatchingOrderNumberAndShortOptionsWithSeriesId(successorOrderNumber, baseTypeOptions, motorSolution);
               motorSeriesId = dbSeriesId;
               if (dbProduct == null)
               {
                  return (new List<MigratedProduct>(), new List<string>{ idsNoSuccessorFoundError }, new List<string>());
               }

               // Built from the database product's own number and options, whereas the full number
               // on the next line uses the migrated options plus the original extension texts.
               adapterOrderNumberWithSuccessor = new OrderNumberOperations(dbProduct.OrderNumber, OrderNumberOperations.SplitShortOptions(dbProduct.ShortOptions)).GetOrderNumberWithShortOptionsAsString();
               adapterFullOrderNumberWithSuccessor = SuccessorProductHelper.BuildFullArticleOrdNbWithExtensionTexts(successorOrderNumber, successorShortOptions, adapterExtensionTexts);
               migratedProducts.Add(new MigratedProduct(ArticleWithQuantity.AddHyphens(adapterOrderNumber), ArticleWithQuantity.AddHyphens(adapterFullOrderNumberWithSuccessor)));
               // One remark is added for each migrated part.
               warnings.Add(adapterSuccessor.MigrationMessage);
            }
            #endregion
            #region Gearbox Successor
            // Stays empty when the gearbox has no successor.
            string gearboxFullOrderNumberWithSuccessor = string.Empty;
            if (!string.IsNullOrEmpty(gearboxSuccessor?.SuccessorOrderNumber))
            {
               string successorOrderNumber = SuccessorProductHelper.MigrateOrderNumber(gearboxNoHyphens, gearboxSuccessor.SuccessorOrderNumber);
               var successorShortOptions = SuccessorProductHelper.MigrateShortOptions(gearboxShortOptions, gearboxSuccessor.ShortOptions2BeRemoved, gearboxSuccessor.SuccessorShortOptions2BeAdded);

               // Unlike the adapter, the gearbox successor gets no base-type check and no database
               // lookup.
               gearboxFullOrderNumberWithSuccessor = SuccessorProductHelper.BuildFullArticleOrdNbWithExtensionTexts(successorOrderNumber, successorShortOptions, gearboxExtensionTexts);
               migratedProducts.Add(new MigratedProduct(ArticleWithQuantity.AddHyphens(gearBoxOrderNumber), ArticleWithQuantity.AddHyphens(gearboxFullOrderNumberWithSuccessor)));
               warnings.Add(gearboxSuccessor.MigrationMessage);
            }
            #endregion
            #region Savce Migration Result
            
            if (store)
            {
               // The adapter's strategy wins unless the adapter has no successor info or its
               // strategy is the enum's zero value. In that case the gearbox's strategy is used,
               // which is null when the gearbox has no successor info.
               var migrationStrategy = adapterSuccessor != null && adapterSuccessor.MigrationStrategy != default(Shared.Common.DomainModel.Commons.Enums.ProductMigrationStrategy)
                  ? adapterSuccessor.MigrationStrategy
                  : gearboxSuccessor?.MigrationStrategy;
               // Any strategy other than UNKNOWN or Simple, including null, stores nothing.
               switch (migrationStrategy)
               {
                  case Shared.Common.DomainModel.Commons.Enums.ProductMigrationStrategy.UNKNOWN:
                     {
                        // UNKNOWN writes onto the motor only and passes no series id.
                        motor.SetMigratedAdapterGearedMotorProduct(adapterOrderNumberWithSuccessor, adapterFullOrderNumberWithSuccessor, gearboxFullOrderNumberWithSuccessor);
                        break;
                     }
                  case Shared.Common.DomainModel.Commons.Enums.ProductMigrationStrategy.Simple:
                     //Keep old series or use series id.
                     Axis.SetMigratedAdapterGearedMotorProductAndItsSeries(adapterOrderNumberWithSuccessor, adapterFullOrderNumberWithSuccessor, gearboxFullOrderNumberWithSuccessor, motorSeriesId);
                     break;
               }
            }
            #endregion

            // On success the error list is empty.
            return (migratedProducts, new List<string>(), warnings);
         }
      
      /// <summary>
      /// Updated article lists are ignored.
      /// </summary>
      public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
         {
         }
      
   }
