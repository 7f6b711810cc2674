/*
 * Maps DC link accessories to their table with a generated Id, a required order number, series
 * name and description, and length limits on the two code columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

public class DcLinkAccessoryDbConfiguration : IEntityTypeConfiguration<DcLinkAccessoryDb>
{
    public void Configure(EntityTypeBuilder<DcLinkAccessoryDb> builder)
    {
        builder.ToTable("FrequencyConverter.DcLinkAccessories");

        builder.HasKey(x => x.Id);

        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        builder.Property(x => x.OrderNumber).HasMaxLength(16).IsRequired();

        // Here ShortOptions is limited to 15 characters, while the control unit table allows 32.
        builder.Property(x => x.ShortOptions).HasMaxLength(15).IsRequired(false);

        // No maximum length is set, so the provider's unbounded string type is used.
        builder.Property(x => x.SeriesName).IsRequired();

        builder.Property(x => x.CurrentCarryingCapacity);

        builder.Property(x => x.Width);

        builder.Property(x => x.Height);

        builder.Property(x => x.Depth);

        builder.Property(x => x.Description).IsRequired();
    }
}
