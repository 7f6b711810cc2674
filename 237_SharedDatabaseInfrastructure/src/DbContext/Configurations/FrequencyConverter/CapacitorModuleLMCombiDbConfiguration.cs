/*
 * Maps a row that pairs a capacitor module with a device, each identified by an order number plus
 * short options. Only the module side becomes a relationship. The device columns stay plain
 * strings with no link configured.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

public class CapacitorModuleLMCombiDbConfiguration : IEntityTypeConfiguration<CapacitorModuleLMCombiDb>
{
    public void Configure(EntityTypeBuilder<CapacitorModuleLMCombiDb> builder)
    {
        builder.ToTable("FrequencyConverter.CapacitorModuleLMCombi");

        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        builder.HasKey(x => x.Id);
        builder.Property(x => x.CMOrderNumber).HasMaxLength(16).IsRequired();
        builder.Property(x => x.CMShortOptions).HasMaxLength(15).IsRequired(false);
        builder.Property(x => x.DeviceOrderNumber).HasMaxLength(16).IsRequired();
        builder.Property(x => x.DeviceShortOptions).HasMaxLength(15).IsRequired(false);

        // HasPrincipalKey turns the module's OrderNumber and ShortOptions into an alternate key,
        // which the database enforces as unique. WithMany without a navigation means the module
        // keeps no list of these rows.
        builder.HasOne(x => x.CapacitorModule)
               .WithMany()
               .HasForeignKey(x => new { x.CMOrderNumber, x.CMShortOptions })
               .HasPrincipalKey(x => new { x.OrderNumber, x.ShortOptions })
               .IsRequired();
    }
}
