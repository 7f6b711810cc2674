/*
 * Migrates the DMS1 basic cable article of an axis to its successor product by delegating to the
 * shared signal-cable routine. An axis with no cable, or a cable with no DMS1 basic article,
 * yields three empty lists: nothing migrated, no error and no remark.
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
/// Migrates the basic cable of the first DMS connection. The shared signal-cable routine does the
/// work, tagged as DirectMeasurementSystem1.
/// </summary>
public class Dms1CableProductMigrator : IProductMigrator
{
    public IAxis Axis { get; }
    public IDBAdapterForSysConstr DbSystem { get; }
    public IDBAdapterForCables DbAdapterForCables { get; }
    public ISizerGlobalization Globalization { get; }

    public Dms1CableProductMigrator(IAxis axis, IDBAdapterForSysConstr dbSystem, IDBAdapterForCables dbAdapterForCables, ISizerGlobalization globalization)
    {
        Axis = axis;
        DbSystem = dbSystem;
        DbAdapterForCables = dbAdapterForCables;
        Globalization = globalization;
    }

    public (IEnumerable<MigratedProduct> migratedProduct, IEnumerable<string> errorMessages, IEnumerable<string> remarkMessage) MigrateProducts(bool store)
    {
        // This is the same string the power migrator returns as its only error message when no
        // successor can be resolved.
        var unableToDecodeErrorMessage = "Sizer_ID_Error_Product_Migration";
        var axisCable = Axis.GetCable();
        if (axisCable == null)
        {
            return (new List<MigratedProduct>(), new List<string>(), new List<string>());
        }
        var basicDmsCable = axisCable.GetDms1ConnectionBasicCableArticle();
        if (basicDmsCable == null)
        {
            return (new List<MigratedProduct>(), new List<string>(), new List<string>());
        }
        // The store flag is passed through unchanged, so whether the axis cable is updated is
        // decided inside the shared routine; the connection type tells it which connection the
        // article belongs to.
        return SignalCableProductMigrator.HandleBaseSignalCable(store, basicDmsCable, unableToDecodeErrorMessage, axisCable, DbSystem, DbAdapterForCables, Globalization, CableConnectionType.DirectMeasurementSystem1);
    }

    public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
    {
    }
}
