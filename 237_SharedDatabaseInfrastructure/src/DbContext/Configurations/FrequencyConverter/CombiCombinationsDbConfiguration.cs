/*
 * Maps combination rows keyed by order number plus short options. Each row holds required CombiMM1
 * to CombiMM3 entries, an optional CombiMM4, and ExtMM current, axis-count and construction
 * values.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

public class CombiCombinationsDbConfiguration : IEntityTypeConfiguration<CombiCombinationsDb>
{
    public void Configure(EntityTypeBuilder<CombiCombinationsDb> builder)
    {
        builder.ToTable("FrequencyConverter.CombiCombinations");

        // The composite key allows each order number and short options pair only once. Both parts
        // are required, because key columns cannot be null.
        builder.HasKey(x => new { x.OrderNumber, x.ShortOptions });
        builder.Property(x => x.OrderNumber).HasMaxLength(16).IsRequired();
        builder.Property(x => x.ShortOptions).HasMaxLength(15).IsRequired();
        builder.Property(x => x.CombiMM1).IsRequired();
        builder.Property(x => x.CombiMM2).IsRequired();
        builder.Property(x => x.CombiMM3).IsRequired();
        builder.Property(x => x.CombiMM4).IsRequired(false);
        builder.Property(x => x.ExtMM_MaxCurrent).IsRequired();
        builder.Property(x => x.ExtMM_MaxAxesCount).IsRequired();
        builder.Property(x => x.ExtMM_TypeOfConstruction).IsRequired();

        builder.HasIndex(x => new { x.OrderNumber, x.ShortOptions });
    }
}
