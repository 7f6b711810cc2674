/*
 * Maps rows that pair a motor order number with an optional adapter and an optional gearbox. Each
 * link uses its own nullable foreign key. The order number is indexed for lookups.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

/// <summary>
/// Configuration for <see cref="MotorGearboxAdapterCombinationDb"/>
/// </summary>
public class MotorGearboxAdapterCombinationDbConfiguration : IEntityTypeConfiguration<MotorGearboxAdapterCombinationDb>
{
    public void Configure(EntityTypeBuilder<MotorGearboxAdapterCombinationDb> builder)
    {
        builder.ToTable("Motor.MotorGearboxAdapterCombinations");

        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        builder.Property(x => x.OrderNumber).IsRequired();
        builder.Property(x => x.ShortOptions).IsRequired(false);
        builder.Property(x => x.ConnectionType).IsRequired();
        builder.Property(x => x.IsDefaultAdapter).IsRequired(false);

        builder.HasIndex(x => x.OrderNumber);

        // Both links are optional, so a row may reference an adapter, a gearbox, both or neither.
        // By EF Core default, deleting a tracked principal sets the matching key to null instead
        // of cascading.
        builder.HasOne(x => x.Adapter)
               .WithMany(x => x.MotorGearboxAdapterCombinations)
               .HasForeignKey(x => x.AdapterFKey)
               .IsRequired(false);

        builder.HasOne(x => x.Gearbox)
              .WithMany(x => x.MotorGearboxAdapterCombinations)
              .HasForeignKey(x => x.GearboxFKey)
              .IsRequired(false);
    }
}
