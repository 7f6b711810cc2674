/*
 * Maps the basic line filter entity onto its own table with a database-generated Id key, a
 * required order number and series name, optional short options of up to 32 characters, and
 * optional width, height, depth and rated power columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

public class BasicLineFilterDbConfiguration : IEntityTypeConfiguration<BasicLineFilterDb>
{
    public void Configure(EntityTypeBuilder<BasicLineFilterDb> builder)
    {
        // The dot is part of the table name itself, because this overload sets no separate schema.
        builder.ToTable("FrequencyConverter.BasicLineFilters");

        builder.HasKey(x => x.Id);

        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        builder.Property(x => x.OrderNumber).IsRequired();
        builder.Property(x => x.ShortOptions).HasMaxLength(32).IsRequired(false);
        builder.Property(x => x.SeriesName).HasMaxLength(256).IsRequired();

        // Dimensions & rating
        builder.Property(x => x.Width).IsRequired(false);
        builder.Property(x => x.Height).IsRequired(false);
        builder.Property(x => x.Depth).IsRequired(false);
        builder.Property(x => x.PRated).IsRequired(false);
    }
}
