/*
 * Replaces the basic power cable of an axis with its successor product. MigrateProducts reads the
 * current basic cable article, asks the system database for a successor order number, loads that
 * successor from the cable database, and builds a new cable article from it with
 * GetArticleForCable. The axis cable is changed only when store is true and the migration strategy
 * is Simple; otherwise the call only reports what the migration would be. Each result holds three
 * lists: migrated products, error messages and remarks.
 */
using Desktop.Cable.UI.Backend.ConnectionSelection.Common;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.MigrateProducts;

public class PowerCableProductMigrator : IProductMigrator
{
    public IAxis Axis { get; }
    public IDBAdapterForSysConstr DbSystem { get; }
    public IDBAdapterForCables DbAdapterForCables { get; }
    public ISizerGlobalization Globalization { get; }

    public PowerCableProductMigrator(IAxis axis, IDBAdapterForSysConstr dbSystem, IDBAdapterForCables dbAdapterForCables, ISizerGlobalization globalization)
    {
        Axis = axis;
        DbSystem = dbSystem;
        DbAdapterForCables = dbAdapterForCables;
        Globalization = globalization;
    }

    /// <summary>
    /// Returns all lists empty when there is nothing to migrate (no cable, no basic article, blank
    /// order number), and the single error string when a successor cannot be resolved or loaded.
    /// </summary>
    public (IEnumerable<MigratedProduct> migratedProduct, IEnumerable<string> errorMessages, IEnumerable<string> remarkMessage) MigrateProducts(bool store)
    {
        var unableToDecodeErrorMessage = "Sizer_ID_Error_Product_Migration";
        var axisCable = Axis.GetCable();
        if (axisCable == null)
        {
            return (new List<MigratedProduct>(), new List<string>(), new List<string>());
        }

        // Only the first article tagged BasicCable is migrated; other articles in the power
        // connection are left as they are.
        var basicPowerCable = axisCable.GetPowerConnectionArticles().FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable);
        if (basicPowerCable == null)
        {
            return (new List<MigratedProduct>(), new List<string>(), new List<string>());
        }
        var orderNumber = basicPowerCable.OrderNumber;
        if (string.IsNullOrWhiteSpace(orderNumber))
        {
            return (new List<MigratedProduct>(), new List<string>(), new List<string>());
        }
        //always remove hyphens, cable db inSxx.xx.xx get the data without hyphens
        orderNumber = orderNumber.RemoveHyphens();
        // The lookup uses the hyphen-free number and an empty second argument. A null result and
        // an empty successor number both take the error return below, so after that check
        // migrationMessage is non-null.
        var migrationMessage = DbSystem.GetSuccessorProduct(orderNumber, string.Empty);
        if (String.IsNullOrEmpty(migrationMessage?.SuccessorOrderNumber))
        {
            return (new List<MigratedProduct>(), new List<string> { unableToDecodeErrorMessage }, new List<string>());
        }
        var successorOrderNumber = migrationMessage.SuccessorOrderNumber;
        var basicPowerCableNew = DbAdapterForCables.GetBasePowerCableFromOrderNumber(successorOrderNumber);
        if (basicPowerCableNew == null)
        {
            return (new List<MigratedProduct>(), new List<string> { unableToDecodeErrorMessage }, new List<string>());
        }
        var newArticle = GetArticleForCable(basicPowerCableNew, successorOrderNumber, ArticleAtConnectionType.BasicCable);
        if (store)
        {
            // With any other strategy the article is not written back, yet the product is still
            // reported below as migrated, together with its migration message.
            if (migrationMessage?.MigrationStrategy == ProductMigrationStrategy.Simple)
            {
                axisCable.UpdatePowerConnectionSelectionArticle(newArticle);
            }
        }

        // Both order numbers are re-hyphenated for the report, undoing the RemoveHyphens above;
        // the database's migration message becomes the only remark.
        return (new List<MigratedProduct> { new MigratedProduct(orderNumber.AddHyphens(), migrationMessage?.SuccessorOrderNumber?.AddHyphens()) }, new List<string>(), new List<string> { migrationMessage.MigrationMessage });
    }

    public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
    {
    }

    /// <summary>
    /// Builds the article that replaces the basic cable. The length is the database's fixed length
    /// when one is set; otherwise TryDecodeLength derives it from the successor order number into
    /// fixLength, which starts at 0.
    /// </summary>
    private CableArticleInformation GetArticleForCable(BasePowerCable cable, string completeOrderNumber,
        ArticleAtConnectionType connectionType)
    {
        if (cable == null)
        {
            throw new ArgumentNullException(nameof(cable));
        }
        var fixLength = 0d;
        if (!cable.GeneralData.FixLength.HasValue)
        {
            CableLengthCoder.TryDecodeLength(completeOrderNumber, out fixLength);
        }
        // Connector names are used only for PreAssemblingType.PAT_PREASSEMBLED_SEPARATE_CONNECTORS. Every other type
        // gets empty strings.
        var text = CableOrderListHelper.GetCableProductArticleText(Globalization, cable.GeneralData.FixLength?.Value ?? fixLength,
            cable.GeneralData.Description,
            cable.GeneralData.PreAssembledType == PreAssemblingType.PAT_PREASSEMBLED_SEPARATE_CONNECTORS ? cable.GeneralData.ConnectorMotorSide : string.Empty,
            cable.GeneralData.PreAssembledType == PreAssemblingType.PAT_PREASSEMBLED_SEPARATE_CONNECTORS ? cable.GeneralData.ConnectorInverterSide : string.Empty);
        // The same length and connector rule feed both the article fields and the article text, so
        // the two agree; the order number is stored in hyphenated form.
        return new CableArticleInformation(connectionType,
            completeOrderNumber.AddHyphens(),
            cable.GeneralData.Manufacturer,
            cable.GeneralData.IsTrailable,
            cable.GeneralData.IsCableDrum,
            cable.GeneralData.FixLength ?? new Siemens.Sizer.Significance.SZDouble(fixLength),
            cable.GeneralData.Description,
            cable.GeneralData.PreAssembledType == PreAssemblingType.PAT_PREASSEMBLED_SEPARATE_CONNECTORS ? cable.GeneralData.ConnectorMotorSide : string.Empty,
            cable.GeneralData.PreAssembledType == PreAssemblingType.PAT_PREASSEMBLED_SEPARATE_CONNECTORS ? cable.GeneralData.ConnectorInverterSide : string.Empty,
            text);
    }
}
