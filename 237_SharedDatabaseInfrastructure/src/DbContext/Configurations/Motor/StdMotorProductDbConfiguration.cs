/*
 * Maps standard motor products: a generated key, a length-limited order number and short options,
 * an owned block of basic data, and a one-to-many link to motor combinations. Configure passes
 * ConfigureBasicData to OwnsOne, which calls it to set up the owned block's columns. An index on
 * order number plus short options supports lookups by that pair.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.DbContext.Converters;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

internal class StdMotorProductDbConfiguration : IEntityTypeConfiguration<StdMotorProductDb>
{
    public void Configure(EntityTypeBuilder<StdMotorProductDb> builder)
    {
        builder.ToTable("Motor.StdProducts");

        builder.HasKey(x => x.Id);

        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        // The order number is capped at 16 characters and short options at 15, and short options
        // may be null.
        builder.Property(x => x.OrderNumber).HasMaxLength(16);
        builder.Property(x => x.ShortOptions).HasMaxLength(15).IsRequired(required: false);

        // By default OwnsOne stores Basic in the product table, with column names built from the
        // navigation and property names, for example Basic_SeriesId.
        _ = builder.OwnsOne(x => x.Basic, ConfigureBasicData);

        _ = builder
            .HasMany(x => x.MotorCombinations)
            .WithOne(x => x.Product)
            .HasForeignKey(x => x.ProductId);

        // The index is not unique, so two products may share the same order number and short
        // options.
        _ = builder.HasIndex(x => new { x.OrderNumber, x.ShortOptions });
    }

    /// <summary>
    /// OwnsOne calls this method, and its builder sees only the properties of the owned
    /// StdMotorBasicDb.
    /// </summary>
    private void ConfigureBasicData(OwnedNavigationBuilder<StdMotorProductDb, StdMotorBasicDb> builder)
    {
        builder.Property(x => x.SeriesId).IsRequired(required: true);
        builder.Property(x => x.SeriesName).HasMaxLength(256).IsRequired(required: true);
        builder.Property(x => x.Technology).IsRequired(required: true);
        builder.Property(x => x.CurrentCalculationMethod).IsRequired(required: false);
        builder.Property(x => x.Type).IsRequired(required: true);
        builder.Property(x => x.CoolingMethod).IsRequired(required: true);
        builder.Property(x => x.TemperatureClass).IsRequired(required: true);
        builder.Property(x => x.ShaftHeight).IsRequired(required: true);
        builder.Property(x => x.ShaftHeightString).HasMaxLength(10).IsRequired(required: true);
        builder.Property(x => x.NumberOfPoles).IsRequired(required: true);
        builder.Property(x => x.MotorInertia).IsRequired(required: true);
        builder.Property(x => x.ThermalTimeConstant).IsRequired(required: true);
        builder.Property(x => x.Brake).IsRequired(required: false);
        builder.Property(x => x.MaxAltitude).IsRequired(required: true);
        builder.Property(x => x.MaxAmbientTemperature).IsRequired(required: true);
        builder.Property(x => x.ExplosionProtectionDust).IsRequired(required: true);
        builder.Property(x => x.ExplosionProtectionGas).IsRequired(required: true);
        // The torque derating curve is converted with Curve3DConverter to a storable value and
        // must be present.
        builder
             .Property(x => x.DeratingCurveTorque)
             .HasConversion(new Curve3DConverter())
             .IsRequired(required: true);

        builder.Property(x => x.IsPauseReduced).IsRequired(required: true);
        builder.Property(x => x.IsDriveSystem).IsRequired(required: true);
        // Of the four length-capped columns in the basic data, InternalMotorType is the only one
        // that may be null.
        builder.Property(x => x.InternalMotorType).HasMaxLength(256).IsRequired(required: false);
        builder.Property(x => x.DeviceVersion).HasMaxLength(256).IsRequired(required: true);
    }
}
