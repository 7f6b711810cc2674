/*
 * Maps a gearbox adapter with owned general and mechanical data and two collections of combination
 * rows. By default owned types become extra columns of the adapter's table, named with the
 * navigation as prefix, so their lengths and indexes are set through the owned builders in the two
 * helpers.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

public class GearboxAdapterDbConfiguration : IEntityTypeConfiguration<GearboxAdapterDb>
{
    public void Configure(EntityTypeBuilder<GearboxAdapterDb> builder)
    {
        builder.ToTable("Motor.GearboxAdapters");

        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        builder.OwnsOne(p => p.General, ConfigureGeneralData);
        builder.OwnsOne(p => p.Mechanical, ConfigureMechanicalData);
        builder.HasMany(p => p.GearboxAdapterCombinations)
            .WithOne(p => p.Adapter)
            .HasForeignKey(p => p.AdapterFKey)
            .IsRequired(true);
        // Here the adapter link is optional, so a motor-gearbox-adapter combination may have a
        // null AdapterFKey, unlike gearbox-adapter combinations.
        builder.HasMany(p => p.MotorGearboxAdapterCombinations)
            .WithOne(p => p.Adapter)
            .HasForeignKey(p => p.AdapterFKey)
            .IsRequired(false);
    }

    private void ConfigureGeneralData(OwnedNavigationBuilder<GearboxAdapterDb, GearboxAdapterGeneralDb> builder)
    {
        builder.Property(x => x.OrderNumber).HasMaxLength(16).IsRequired();
        builder.Property(x => x.ShortOptions).HasMaxLength(32).IsRequired(false);
        builder.Property(x => x.AdapterId).HasMaxLength(128).IsRequired();
        builder.Property(x => x.Type).HasMaxLength(2).IsRequired(false);

        // Non-unique indexes on the adapter table's owned columns, so adapters may share an order
        // number or adapter id.
        builder.HasIndex(x => x.OrderNumber);
        builder.HasIndex(x => x.AdapterId);
    }

    private void ConfigureMechanicalData(OwnedNavigationBuilder<GearboxAdapterDb, GearboxAdapterMechanicalDb> builder)
    {
        builder.Property(x => x.Inertia).IsRequired(false);
        builder.Property(x => x.Efficiency).IsRequired();
        builder.Property(x => x.MaxInputSpeed).IsRequired(false);
        builder.Property(x => x.MaxEmergencyInputTorque).IsRequired(false);
    }
}
