// Creates the product migrator of an axis's motor, as 190's DependencyBuilder registers and its dimensioning modules resolve it.
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.MigrateProducts;

public interface IProductMigratorFactory
{
    IProductMigrator CreateNonGearedProductMigrator(IAxis axis);
    IProductMigrator CreateGearedProductMigrator(IAxis axis);
    IProductMigrator CreateAdapterGearedProductMigrator(IAxis axis);
}
