using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Common.UI.Backend.Controller.MigrateProducts;

/// <summary>
/// Creates the product migrators of the cables of one axis (power, signal and the two direct measuring systems).
/// </summary>
public interface ICableProductMigratorFactory
{
    IProductMigrator CreatePowerCableProductMigrator(IAxis axis);

    IProductMigrator CreateSignalCableProductMigrator(IAxis axis);

    IProductMigrator CreateDms1CableProductMigrator(IAxis axis);

    IProductMigrator CreateDms2CableProductMigrator(IAxis axis);
}
