/*
 * Replaces a discontinued basic signal cable article on an axis's cable with its successor
 * product. MigrateProducts finds the cable and its basic cable article, then hands off to the
 * static HandleBaseSignalCable. HandleBaseSignalCable looks up the successor order number in the
 * system database and loads the successor's cable data. It builds a new article from that data
 * and, only if asked to store and the migration strategy is Simple, writes the article back for
 * the given connection type. Results come back as a tuple of migrated products, error messages and
 * remark messages, and in every case the tuple has three empty or filled lists rather than nulls.
 */
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Cable.UI.Backend.MigrateProducts
{
    public class SignalCableProductMigrator : IProductMigrator
    {
        public IAxis Axis { get; }

        public IDBAdapterForSysConstr DbSystem { get; }
        public IDBAdapterForCables DbAdapterForCables { get; }

        public ISizerGlobalization Globalization { get; }

        public SignalCableProductMigrator(IAxis axis, IDBAdapterForSysConstr dbSystem, IDBAdapterForCables dbAdapterForCables, ISizerGlobalization globalization)
        {
            Axis = axis;
            DbSystem = dbSystem;
            DbAdapterForCables = dbAdapterForCables;
            Globalization = globalization;
        }

        public (IEnumerable<MigratedProduct> migratedProduct, IEnumerable<string> errorMessages, IEnumerable<string> remarkMessage) MigrateProducts(bool store)
        {
            // Used as the single error entry whenever no successor or no successor cable data can
            // be found.
            var errorMsg = "Sizer_ID_Error_Product_Migration";

            var cable = Axis.GetCable();
            // An axis without a cable, or a cable without a basic cable article, isn't an error:
            // both return three empty lists.
            if (cable == null)
            {
                return (new List<MigratedProduct>(), new List<string>(), new List<string>());
            }

            var baseCable = cable.GetSignalConnectionArticles().FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable);
            if (baseCable == null)
            {
                return (new List<MigratedProduct>(), new List<string>(), new List<string>());
            }

            return HandleBaseSignalCable(store, baseCable, errorMsg, cable, DbSystem, DbAdapterForCables, Globalization, CableConnectionType.Signal);
        }

        /// <summary>
        /// Static and parameterised by connection type, so the same steps can migrate a basic cable
        /// for the Signal or DMS1/DMS2 connections; errorMsg is reported as is.
        /// </summary>
        public static (IEnumerable<MigratedProduct> migratedProducts, IEnumerable<string> missingProducts, IEnumerable<string> migrationProtocol) HandleBaseSignalCable(bool store, CableArticleInformation baseCable, string errorMsg, ICable cable, IDBAdapterForSysConstr dbSystem, IDBAdapterForCables dbAdapterForCables, ISizerGlobalization globalization, CableConnectionType cableConnectionType)
        {
            var orderNumber = baseCable.OrderNumber;
            // A blank order number means there is nothing to migrate, so the lists come back empty
            // and no error is reported.
            if (string.IsNullOrWhiteSpace(orderNumber))
            {
                return (new List<MigratedProduct>(), new List<string>(), new List<string>());
            }
            // The database lookups work on order numbers without hyphens, and the hyphens are
            // added back only in the returned MigratedProduct.
            orderNumber = orderNumber.RemoveHyphens();

            var successor = dbSystem.GetSuccessorProduct(orderNumber, string.Empty);
            // A null successor and a successor with an empty order number are both treated as "no
            // successor" and reported with errorMsg.
            if (string.IsNullOrEmpty(successor?.SuccessorOrderNumber))
            {
                return (new List<MigratedProduct>(), new List<string> { errorMsg }, new List<string>());
            }

            var successorOrderNumber = successor.SuccessorOrderNumber;
            var cableData = dbAdapterForCables.GetBaseSignalCableFromOrderNumber(successorOrderNumber);
            if (cableData == null)
            {
                return (new List<MigratedProduct>(), new List<string> { errorMsg }, new List<string>());
            }

            // The article is built even when store is false, because the caller still gets the
            // migrated product pair and remark in the result.
            var article = GetArticleForCable(cableData, successorOrderNumber, ArticleAtConnectionType.BasicCable, globalization);

            // store migrated article
            if (store)
            {
                // For any strategy other than Simple the cable is left unchanged, but the
                // migration is still returned as if it succeeded.
                if (successor?.MigrationStrategy == ProductMigrationStrategy.Simple)
                {
                    // Connection types other than Signal, DMS1 and DMS2 fall through the switch
                    // without updating anything.
                    switch (cableConnectionType)
                    {
                        case CableConnectionType.Signal:
                            cable.UpdateSignalConnectionSelectionArticle(article);
                            break;
                        case CableConnectionType.DirectMeasurementSystem1:
                            cable.UpdateDms1ConnectionBasicCableArticle(article);
                            break;
                        case CableConnectionType.DirectMeasurementSystem2:
                            cable.UpdateDms2ConnectionBasicCableArticle(article);
                            break;
                    }
                }
            }

            // The remark list holds the successor's MigrationMessage as given, so it may contain a
            // null or empty entry.
            return (new List<MigratedProduct> { new MigratedProduct(orderNumber.AddHyphens(), successor?.SuccessorOrderNumber.AddHyphens()) }, new List<string>(), new List<string> { successor.MigrationMessage });
        }

        /// <summary>
        /// Builds a basic cable article from database cable data. The length is the fixed length
        /// when one is set, and otherwise it is decoded from the order number.
        /// </summary>
        private static CableArticleInformation GetArticleForCable(BaseSignalCable cable, string completeOrderNumber, ArticleAtConnectionType connectionType, ISizerGlobalization globalization)
        {
            if (cable == null)
            {
                throw new ArgumentNullException(nameof(cable));
            }

            // Starts at 0.0 and is only set by decoding when there is no fixed length; the
            // decode's success flag isn't checked.
            var cableLength = 0.0;
            if (!cable.GeneralData.FixLength.HasValue)
            {
                CableLengthCoder.TryDecodeLength(completeOrderNumber, out cableLength);
            }

            // Connector names go into the article text only for cables with PreAssembledType
            // PAT_NO, and pre-assembled cables get empty connector strings.
            var productArticleText = Cable.UI.Backend.ConnectionSelection.Common.CableOrderListHelper.GetCableProductArticleText(
                globalization,
                cable.GeneralData.FixLength.HasValue ? cable.GeneralData.FixLength.GetValueOrDefault().Value : cableLength,
                cable.GeneralData.Description,
                cable.GeneralData.PreAssembledType == PreAssemblingType.PAT_NO ? cable.GeneralData.ConnectorMotorSide : string.Empty,
                cable.GeneralData.PreAssembledType == PreAssemblingType.PAT_NO ? cable.GeneralData.ConnectorInverterSide : string.Empty);

            // Uses the same length and connector rules as the article text above, so the article's
            // fields and its text agree; the stored order number gets its hyphens back.
            return new CableArticleInformation(connectionType, completeOrderNumber.AddHyphens(), cable.GeneralData.Manufacturer, cable.GeneralData.IsTrailable, cable.GeneralData.IsCableDrum, cable.GeneralData.FixLength.HasValue ? cable.GeneralData.FixLength.GetValueOrDefault() : new SZDouble(cableLength), cable.GeneralData.Description, cable.GeneralData.PreAssembledType == PreAssemblingType.PAT_NO ? cable.GeneralData.ConnectorMotorSide : string.Empty, cable.GeneralData.PreAssembledType == PreAssemblingType.PAT_NO ? cable.GeneralData.ConnectorInverterSide : string.Empty, productArticleText);
        }

        public void SetUpdatedArticles(IReadOnlyList<Shared.Common.DomainModel.Commons.UpdateArticle.UpdatedDeviceArticles> updatedArticles)
        {
        }
    }
}
