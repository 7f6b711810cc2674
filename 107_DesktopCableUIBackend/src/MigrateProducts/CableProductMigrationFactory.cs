/*
 * Builds the four product migrators for one axis, handing each the same system-constraint database
 * adapter, cable database adapter and globalization service that the factory received at
 * construction. Each Create method returns a new migrator per call, so no migrator state is shared
 * between axes; only the three injected services are shared.
 */
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.MigrateProducts;

public class CableProductMigrationFactory : ICableProductMigratorFactory
{
    public IDBAdapterForSysConstr DbSystem { get; }
    public IDBAdapterForCables DbAdapterForCables { get; }
    public ISizerGlobalization Globalization { get; }

    public CableProductMigrationFactory(IDBAdapterForSysConstr dbSystem, IDBAdapterForCables dbAdapterForCables, ISizerGlobalization globalization)
    {
        DbSystem = dbSystem;
        DbAdapterForCables = dbAdapterForCables;
        Globalization = globalization;
    }

    /// <summary>
    /// The axis is passed per call rather than injected, so one factory instance can serve any
    /// number of axes.
    /// </summary>
    public IProductMigrator CreatePowerCableProductMigrator(IAxis axis)
    {
        return new PowerCableProductMigrator(axis, DbSystem, DbAdapterForCables, Globalization);
    }

    public IProductMigrator CreateSignalCableProductMigrator(IAxis axis)
    {
        return new SignalCableProductMigrator(axis, DbSystem, DbAdapterForCables, Globalization);
    }

    public IProductMigrator CreateDms1CableProductMigrator(IAxis axis)
    {
        return new Dms1CableProductMigrator(axis, DbSystem, DbAdapterForCables, Globalization);
    }

    public IProductMigrator CreateDms2CableProductMigrator(IAxis axis)
    {
        return new Dms2CableProductMigrator(axis, DbSystem, DbAdapterForCables, Globalization);
    }
}
