using Microsoft.EntityFrameworkCore;
using Shared.Database.Infrastructure.DbContext.Configurations.Common;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

/// <summary>
/// The converter side of the shared aux current consumption mapping (table named in TableNames).
/// </summary>
public class FreqConvAuxCurrentConsumptionDbConfiguration : AuxCurrentConsumptionDbConfiguration<FreqConvAuxCurrentConsumptionDb>
{
    public override void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<FreqConvAuxCurrentConsumptionDb> builder)
    {
        builder.ToTable(TableNames.FrequencyConverterAuxCurrentConsumptions);
        base.Configure(builder);
    }
}
