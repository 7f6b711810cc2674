/*
 * Maps the engine-series combination entity to the System.ConfigEngineSeriesIdCombinations table
 * for EF Core: an Id key that the caller supplies, two required series columns, and a composite
 * index over those two columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.System;

namespace Shared.Database.Infrastructure.DbContext.Configurations.System;

internal class ConfigEngineSeriesIdCombinationDbConfiguration
    : IEntityTypeConfiguration<ConfigEngineSeriesIdCombinationDb>
{
    #region IEntityTypeConfiguration<ConfigEngineSeriesIdCombinationDb> Members

    public void Configure(EntityTypeBuilder<ConfigEngineSeriesIdCombinationDb> builder)
    {
        builder.ToTable("System.ConfigEngineSeriesIdCombinations");

        // PrimaryKey
        builder.HasKey(x => x.Id);
        // The database never generates Ids, so each inserted row must already carry its own Id.
        builder.Property(x => x.Id)
            .ValueGeneratedNever();

        builder.Property(x => x.SeriesId)
            .IsRequired();
        builder.Property(x => x.EngineId)
            .IsRequired();
        // The index is not unique, so the same SeriesId/EngineId pair may occur in several rows.
        builder.HasIndex(x => new { x.SeriesId, x.EngineId });
    }

    #endregion
}
