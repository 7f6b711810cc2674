/*
 * Sets the EF Core table and primary key for distinct converter series info rows, so the context
 * can query and save them by Id.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

/// <summary>
/// Maps DistinctConverterSeriesInfoDb to its table as named in TableNames.
/// </summary>
internal class DistinctConverterSeriesInfoDbConfiguration : IEntityTypeConfiguration<DistinctConverterSeriesInfoDb>
{
    public void Configure(EntityTypeBuilder<DistinctConverterSeriesInfoDb> builder)
    {
        builder.ToTable(TableNames.DistinctConverterSeriesInfo);
        builder.HasKey(x => x.Id);
        // Id is generated on add, so inserting a series info row needs no key set by hand
        // beforehand.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
    }
}
