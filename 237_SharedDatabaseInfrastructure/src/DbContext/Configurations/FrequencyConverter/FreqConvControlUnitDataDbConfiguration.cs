using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

/// <summary>
/// Maps FreqConvControlUnitDataDb to its table as named in TableNames.
/// </summary>
internal class FreqConvControlUnitDataDbConfiguration : IEntityTypeConfiguration<FreqConvControlUnitDataDb>
{
    public void Configure(EntityTypeBuilder<FreqConvControlUnitDataDb> builder)
    {
        builder.ToTable(TableNames.FrequencyConverterFreqConvControlUnitData);
        // Rows carry no Id and are only read.
        builder.HasNoKey();
    }
}
