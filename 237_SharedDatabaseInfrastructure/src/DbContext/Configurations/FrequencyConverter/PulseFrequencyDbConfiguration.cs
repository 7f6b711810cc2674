/*
 * Maps PulseFrequencyDb onto the table FrequencyConverter.PulseFrequencies and adds indexes on
 * OrderNumber, SeriesId and ShortOptions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

public class PulseFrequencyDbConfiguration : IEntityTypeConfiguration<PulseFrequencyDb>
{
    /// <inheritdoc />
    public void Configure(EntityTypeBuilder<PulseFrequencyDb> builder)
    {
        builder.ToTable("FrequencyConverter.PulseFrequencies");

        // Configure the primary key
        builder.HasKey(x => x.Id);

        // Configure properties
        builder.Property(x => x.Id)
            .ValueGeneratedOnAdd();

        builder.Property(x => x.SeriesId)
            .IsRequired();

        // OrderNumber is limited to 16 characters and ShortOptions below to 15, which also bounds
        // the size of their index keys.
        builder.Property(x => x.OrderNumber)
            .HasMaxLength(16)
            .IsRequired();

        builder.Property(x => x.ShortOptions)
            .HasMaxLength(15)
            .IsRequired(false);

        builder.Property(x => x.ControlMethod)
            .IsRequired();

        builder.Property(x => x.PulseFrequency)
            .IsRequired();

        builder.Property(x => x.MaxOutputFrequency)
            .IsRequired();

        builder.Property(x => x.MaxOutputFrequencyExpert)
            .IsRequired(false);

        builder.Property(x => x.LimitWithoutHighOutputFrequencyLicense)
            .IsRequired(false);

        // These are three separate single-column indexes rather than one composite index. None is
        // unique, so several rows may share an order number, series or option string.
        builder.HasIndex(x => x.OrderNumber);
        builder.HasIndex(x => x.SeriesId);
        builder.HasIndex(x => x.ShortOptions);
    }
}
