/*
 * Maps the rows that pair a converter, identified by order number and optional short options, with
 * a control unit's internal id.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

internal sealed class CuConverterCombinationDbConfiguration : IEntityTypeConfiguration<CuConverterCombinationDb>
{
    public void Configure(EntityTypeBuilder<CuConverterCombinationDb> builder)
    {
        builder.ToTable("FrequencyConverter.CuConverterCombinations");

        builder.HasKey(x => x.Id);

        // The database assigns Id on insert, so new rows are added with Id unset.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        builder.Property(x => x.ConverterOrderNumber).HasMaxLength(16);

        builder.Property(x => x.ConverterShortOptions).HasMaxLength(32).IsRequired(false);

        // Only the NOT NULL rule is set here, and no relationship is configured.
        builder.Property(x => x.CuInternalId).IsRequired();
    }
}
