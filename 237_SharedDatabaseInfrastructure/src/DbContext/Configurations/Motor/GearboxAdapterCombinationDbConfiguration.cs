/*
 * Maps gearbox–adapter link rows carrying an optional TorqueM1; every row needs an adapter, while
 * the gearbox key may be null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

public class GearboxAdapterCombinationDbConfiguration : IEntityTypeConfiguration<GearboxAdapterCombinationDb>
{
    public void Configure(EntityTypeBuilder<GearboxAdapterCombinationDb> builder)
    {
        builder.ToTable("Motor.GearboxAdapterCombinations");

        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        builder.Property(x => x.TorqueM1).IsRequired(false);

        builder.HasOne(e => e.Gearbox)
            .WithMany(p => p.GearboxAdapterCombinations)
            .HasForeignKey(p => p.GearboxFKey)
            .IsRequired(false);

        // By EF Core convention a required link cascades deletes from the adapter to its
        // combinations; the adapter-side mapping declares the same link and must agree on
        // IsRequired.
        builder.HasOne(e => e.Adapter)
            .WithMany(p => p.GearboxAdapterCombinations)
            .HasForeignKey(p => p.AdapterFKey)
            .IsRequired(true);
    }
}
