/*
 * Builds the three motor product migrators for a given axis, handing each the same two database
 * adapters received by the constructor. Each call creates a new migrator, and the caller chooses
 * the method that matches the motor's kind.
 */
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Desktop.Motor.UI.Backend.MigrateProducts;

public class MotorProductMigratorFactory : IProductMigratorFactory
{
    /// <summary>
    /// Shared by every migrator this factory creates.
    /// </summary>
    private IDBAdapterForSysConstr DbSystem { get; }
    private IDBAdapterForMotors DbMotor { get; }

    public MotorProductMigratorFactory(IDBAdapterForSysConstr dbSystem, IDBAdapterForMotors dbMotor)
    {
        DbSystem = dbSystem;
        DbMotor = dbMotor;
    }

    public IProductMigrator CreateNonGearedProductMigrator(IAxis axis)
    {
        return new NonGearedMotorProductMigrator(axis, DbSystem, DbMotor);
    }

    public IProductMigrator CreateGearedProductMigrator(IAxis axis)
    {
        return new GearedMotorProductMigrator(axis, DbSystem, DbMotor);
    }

    public IProductMigrator CreateAdapterGearedProductMigrator(IAxis axis)
    {
        return new AdapterGearedMotorProductMigrator(axis, DbSystem, DbMotor);
    }
}
