/*
 * Maps the capacitor module catalogue with a database-generated Id. Capacitance, names,
 * description, installation and type are required, while power, current and dimension values are
 * optional. Order number plus short options identify a module in lookups, and an index on that
 * pair backs them.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

public class CapacitorModulesDbConfiguration : IEntityTypeConfiguration<CapacitorModulesDb>
{
    public void Configure(EntityTypeBuilder<CapacitorModulesDb> builder)
    {
        builder.ToTable("FrequencyConverter.CapacitorModules");

        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        builder.Property(x => x.OrderNumber).HasMaxLength(16).IsRequired();
        // Unlike the braking resistor table, both order number and short options are required
        // here, so every module row has a complete pair.
        builder.Property(x => x.ShortOptions).HasMaxLength(15).IsRequired();
        builder.Property(x => x.ProductName).HasMaxLength(256).IsRequired();
        builder.Property(x => x.Capacitance).IsRequired();
        builder.Property(x => x.PowerLoss).IsRequired(false);
        builder.Property(x => x.DCLinkCurrentCarryingCapacity).IsRequired(false);
        builder.Property(x => x.CurrentCarryingCapacity24V).IsRequired(false);
        builder.Property(x => x.CurrentConsumption24V).IsRequired(false);
        builder.Property(x => x.Width).IsRequired(false);
        builder.Property(x => x.Height).IsRequired(false);
        builder.Property(x => x.Depth).IsRequired(false);
        builder.Property(x => x.ProductDescription).HasMaxLength(256).IsRequired();
        builder.Property(x => x.Installation).HasMaxLength(10).IsRequired();
        builder.Property(x => x.Type).HasMaxLength(30).IsRequired();

        // Column order in this composite index matters. Queries filtering on OrderNumber alone can
        // use it, but queries on ShortOptions alone cannot.
        builder.HasIndex(x => new { x.OrderNumber, x.ShortOptions });
    }
}
