/*
 * Maps McMotorProductDb and its owned McMotorBasicDb data for EF Core. Configure sets the table,
 * the key, the order-number columns and the one-to-many link to McMotorCombinationDb. It then
 * passes the owned Basic navigation to ConfigureBasicData, which marks each motor property as
 * required or optional and sets text lengths. EF Core runs Configure while building the model, so
 * these rules shape queries and migrations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.DbContext.Converters;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

internal class McMotorProductDbConfiguration : IEntityTypeConfiguration<McMotorProductDb>
{
    public void Configure(EntityTypeBuilder<McMotorProductDb> builder)
    {
        // The whole string, dot included, becomes the table name, because no schema argument is
        // passed.
        builder.ToTable("Motor.McProducts");

        builder.HasKey(x => x.Id);
        // The database generates Id on insert, so new products are added without setting a key.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        builder.Property(x => x.OrderNumber).HasMaxLength(16);
        builder.Property(x => x.ShortOptions).HasMaxLength(15).IsRequired(false);
        // Basic is an owned type, so by EF Core convention its properties are stored as columns of
        // this same table and it has no key of its own.
        builder.OwnsOne(x => x.Basic, ConfigureBasicData);
        
        builder.HasMany<McMotorCombinationDb>(x => x.MotorCombinations)
            .WithOne(x => x.Product)
            .HasForeignKey((x => x.ProductId));

        // This composite index is not unique. Because OrderNumber is its leading column, it also
        // serves lookups by order number alone.
        builder.HasIndex(x => new{ x.OrderNumber, x.ShortOptions });
    }
    private void ConfigureBasicData(OwnedNavigationBuilder<McMotorProductDb, McMotorBasicDb> builder)
    {
        builder.Property(x => x.SeriesId).IsRequired();
        builder.Property(x => x.SeriesName).HasMaxLength(256).IsRequired();
        builder.Property(x => x.Technology).IsRequired();
        builder.Property(x => x.CurrentCalculationMethod).IsRequired(false);
        builder.Property(x => x.Type).IsRequired();
        builder.Property(x => x.CoolingMethod).IsRequired();
        builder.Property(x => x.ShaftHeight).IsRequired();
        builder.Property(x => x.ShaftHeightString).HasMaxLength(10).IsRequired();
        builder.Property(x => x.NumberOfPoles).IsRequired();
        builder.Property(x => x.MotorInertia).IsRequired();
        builder.Property(x => x.ThermalTimeConstant).IsRequired();
            
        builder.Property(x => x.ThermalTimeConstantFactor).IsRequired(false);
        builder.Property(x => x.WindingTimeConstant).IsRequired(false);
        builder.Property(x => x.WindingTempErrorLimit).IsRequired(false);
        builder.Property(x => x.VoltageConstant).IsRequired(false);
        builder.Property(x => x.StrandResistanceCold).IsRequired(false);
        builder.Property(x => x.RotatingFieldInductanceTransverse).IsRequired(false);
        builder.Property(x => x.RotatingFieldInductanceLongitudinal).IsRequired(false);
        builder.Property(x => x.InductanceOfSeriesReactor).IsRequired(false);
        builder.Property(x => x.IronPowerLoss).IsRequired(false);
        builder.Property(x => x.InertiaClass).IsRequired(false);
        builder.Property(x => x.Brake).IsRequired(false);

        builder.Property(x => x.MaxAltitude).IsRequired();
        builder.Property(x => x.MaxAmbientTemperature).IsRequired();
        builder.Property(x => x.CoolantTempRated).IsRequired(false);
        builder.Property(x => x.ExplosionProtectionDust).IsRequired();
        builder.Property(x => x.ExplosionProtectionGas).IsRequired();
        // Curve3DConverter turns the curve into a single string column and back again on read. The
        // torque curve must be present, while the rotation-speed curve below may be null.
        builder.Property(x => x.DeratingCurveTorque).HasConversion<string>(new Curve3DConverter()).IsRequired();
        builder.Property(x => x.DeratingCurveRotationSpeed).HasConversion<string>(new Curve3DConverter()).IsRequired(false);
        builder.Property(x => x.InternalMotorType).HasMaxLength(256).IsRequired(false);
        builder.Property(x => x.DeviceVersion).HasMaxLength(256).IsRequired();
    }
}
