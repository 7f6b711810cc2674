/*
 * Maps LineReactorDb to its table for EF Core. Configure names the table, makes Id a
 * database-generated key, bounds the text columns and leaves the dimensions and the comment
 * optional.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

public class LineReactorDbConfiguration : IEntityTypeConfiguration<LineReactorDb>
{
    public void Configure(EntityTypeBuilder<LineReactorDb> builder)
    {
        // As in the other configurations, the dot is part of the table name and no schema is
        // given.
        builder.ToTable("FrequencyConverter.LineReactors");
        builder.HasKey(x => x.Id);

        builder.Property(x => x.Id)
            .ValueGeneratedOnAdd();

        builder.Property(x => x.OrderNumber)
            .IsRequired();

        builder.Property(x => x.ShortOptions)
            .HasMaxLength(32)
            .IsRequired(false);

        builder.Property(x => x.SeriesName)
            .HasMaxLength(256)
            .IsRequired();

        builder.Property(x => x.Width)
            .IsRequired(false);

        builder.Property(x => x.Height)
            .IsRequired(false);

        builder.Property(x => x.Depth)
            .IsRequired(false);

        // Comment may be NULL; when present, it holds at most 256 characters.
        builder.Property(x => x.Comment)
            .HasMaxLength(256)
            .IsRequired(false);
    }
}
