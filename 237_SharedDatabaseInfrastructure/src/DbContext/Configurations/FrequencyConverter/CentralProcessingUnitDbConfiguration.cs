/*
 * Maps CPU records whose Id is assigned by the application rather than the database. Each record
 * carries per-CPU limits on modules, control units and combi products. Two lookup paths are
 * indexed: by order number with CNC software, and by series.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

internal class CentralProcessingUnitDbConfiguration : IEntityTypeConfiguration<CentralProcessingUnitDb>
{
    public void Configure(EntityTypeBuilder<CentralProcessingUnitDb> builder)
    {
        builder.ToTable("FrequencyConverter.CentralProcessingUnits");

        builder.HasKey(x => x.Id);
        // ValueGeneratedNever means inserts send whatever Id the entity carries. Callers must set
        // a distinct Id before saving, or the insert fails on a duplicate key.
        builder.Property(x => x.Id).ValueGeneratedNever();
        // Unlike the order number columns in the other tables, no maximum length is configured
        // here.
        builder.Property(x => x.OrderNumber).IsRequired();
        builder.Property(x => x.CncSoftware).IsRequired(false);
        builder.Property(x => x.SeriesId).IsRequired();
        builder.Property(x => x.SeriesName).HasMaxLength(256).IsRequired();
        builder.Property(x => x.CpuType).IsRequired();
        builder.Property(x => x.MaxNxModules).IsRequired();
        builder.Property(x => x.MaxNx10).IsRequired();
        builder.Property(x => x.MaxNx15).IsRequired();
        builder.Property(x => x.MaxCU3x0).IsRequired();
        builder.Property(x => x.MaxCU).IsRequired();
        builder.Property(x => x.MaxCU3203).IsRequired();
        builder.Property(x => x.CUIntegratedGen).IsRequired(false);
        builder.Property(x => x.MaxCombiProducts).IsRequired();
        builder.Property(x => x.HighPerformanceAxisPerCPU).IsRequired();
        builder.Property(x => x.CombiExpansionPulseFrequencyLimit).IsRequired(false);
        builder.Property(x => x.CombiExpansionAxisWithSameCU).IsRequired();

        // Lookups by OrderNumber alone can use this index. Lookups by CncSoftware alone cannot,
        // because it is the second column.
        builder.HasIndex(x => new { x.OrderNumber, x.CncSoftware });
        builder.HasIndex(x => x.SeriesId);
    }
}
