/*
 * Migrates the DMS2 basic cable article of an axis to its successor product, using the same shared
 * signal-cable routine as the DMS1 migrator. With no axis cable, or no DMS2 basic article on it,
 * all three result lists come back empty: nothing migrated, no error and no remark.
 */
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.MigrateProducts;

/// <summary>
/// Migrates the basic cable of the second DMS connection in the same way as the DMS1 migrator,
/// tagged as DirectMeasurementSystem2.
/// </summary>
public class Dms2CableProductMigrator : IProductMigrator
{
    public IAxis Axis { get; }
    public IDBAdapterForSysConstr DbSystem { get; }
    public IDBAdapterForCables DbAdapterForCables { get; }
    public ISizerGlobalization Globalization { get; }

    public Dms2CableProductMigrator(IAxis axis, IDBAdapterForSysConstr dbSystem, IDBAdapterForCables dbAdapterForCables, ISizerGlobalization globalization)
    {
        Axis = axis;
        DbSystem = dbSystem;
        DbAdapterForCables = dbAdapterForCables;
        Globalization = globalization;
    }

    public (IEnumerable<MigratedProduct> migratedProduct, IEnumerable<string> errorMessages, IEnumerable<string> remarkMessage) MigrateProducts(bool store)
    {
        // This is the string handed to the shared routine for its error case, matching the one the
        // other migrators use.
        var unableToDecodeErrorMessage = "Sizer_ID_Error_Product_Migration";
        var axisCable = Axis.GetCable();
        if (axisCable == null)
        {
            return (new List<MigratedProduct>(), new List<string>(), new List<string>());
        }
        var basicDmsCable = axisCable.GetDms2ConnectionBasicCableArticle();
        if (basicDmsCable == null)
        {
            return (new List<MigratedProduct>(), new List<string>(), new List<string>());
        }
        // The only difference from the DMS1 migrator is the article getter above and this
        // connection tag; store is forwarded so the shared routine decides whether to write the
        // new article.
        return SignalCableProductMigrator.HandleBaseSignalCable(store, basicDmsCable, unableToDecodeErrorMessage, axisCable, DbSystem, DbAdapterForCables, Globalization, CableConnectionType.DirectMeasurementSystem2);
    }

    public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
    {
    }
}
