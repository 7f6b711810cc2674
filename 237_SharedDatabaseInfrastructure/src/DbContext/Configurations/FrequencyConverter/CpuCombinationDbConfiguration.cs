/*
 * Maps the join rows that tie a control unit to a CPU series and to a CuCpuDependantData row, and
 * declares both foreign keys.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

internal class CpuCombinationDbConfiguration : IEntityTypeConfiguration<CpuCombinationDb>
{
    public void Configure(EntityTypeBuilder<CpuCombinationDb> builder)
    {
        builder.ToTable("FrequencyConverter.CPUCombinations");

        // Each control unit appears once per CPU series: CuId 5 may have rows for series 1 and 2,
        // but a second row for series 1 is rejected.
        builder.HasKey(x => new { x.CpuSeriesId, x.CuId });

        builder.Property(x => x.CpuSeriesId).IsRequired();

        builder.Property(x => x.CuId).IsRequired();

        builder.Property(x => x.CcddId).IsRequired();

        builder.Property(x => x.AddOrder);

        builder.HasOne(x => x.Cu).WithMany(x => x.CpuCombinations).HasForeignKey(x => x.CuId);

        builder.HasOne(x => x.CuCpuDependantData).WithMany(x => x.CpuCombinations).HasForeignKey(x => x.CcddId);
    }
}
