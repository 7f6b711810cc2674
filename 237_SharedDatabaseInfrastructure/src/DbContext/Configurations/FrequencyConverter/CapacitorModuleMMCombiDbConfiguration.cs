/*
 * Has the same shape as the LM combination mapping, but in its own table. Each row ties a
 * capacitor module, referenced by order number and short options, to device order number and short
 * options columns that stay unlinked.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

public class CapacitorModuleMMCombiDbConfiguration : IEntityTypeConfiguration<CapacitorModuleMMCombiDb>
{
    public void Configure(EntityTypeBuilder<CapacitorModuleMMCombiDb> builder)
    {
        builder.ToTable("FrequencyConverter.CapacitorModuleMMCombi");

        builder.HasKey(x => x.Id);
        // Id values are generated on insert when the entity leaves Id at its default value.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        builder.Property(x => x.CMOrderNumber).HasMaxLength(16).IsRequired();
        builder.Property(x => x.CMShortOptions).HasMaxLength(15).IsRequired(false);
        builder.Property(x => x.DeviceOrderNumber).HasMaxLength(16).IsRequired();
        builder.Property(x => x.DeviceShortOptions).HasMaxLength(15).IsRequired(false);

        // The link targets the module's order number and short options pair rather than its Id.
        // IsRequired makes every combination row need a matching module.
        builder.HasOne(x => x.CapacitorModule)
               .WithMany()
               .HasForeignKey(x => new { x.CMOrderNumber, x.CMShortOptions })
               .HasPrincipalKey(x => new { x.OrderNumber, x.ShortOptions })
               .IsRequired();
    }
}
