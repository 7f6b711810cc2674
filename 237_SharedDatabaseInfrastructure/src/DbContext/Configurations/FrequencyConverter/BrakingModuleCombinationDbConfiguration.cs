/*
 * Maps braking module combinations, each linking one braking module to a device identified by its
 * order number and optional short options.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

public sealed class BrakingModuleCombinationDbConfiguration : IEntityTypeConfiguration<BrakingModuleCombinationDb>
{
    public void Configure(EntityTypeBuilder<BrakingModuleCombinationDb> builder)
    {
        builder.ToTable("FrequencyConverter.BrakingModuleCombinations");

        builder.HasKey(x => x.Id);

        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        // Length 50 matches the string key of BrakingModuleDb, which this column references.
        builder.Property(x => x.BrakingModuleId).HasMaxLength(50).IsRequired();
        builder.Property(x => x.DeviceOrderNumber).HasMaxLength(16).IsRequired();
        builder.Property(x => x.DeviceShortOptions).HasMaxLength(15).IsRequired(false);

        // WithMany() has no navigation, so BrakingModuleDb gets no collection of combinations, and
        // IsRequired means every row must point at an existing module.
        builder.HasOne(e => e.BrakingModule)
            .WithMany()
            .HasForeignKey(e => e.BrakingModuleId)
            .IsRequired();
    }
}
