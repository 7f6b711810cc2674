/*
 * Configures EF Core for voltage sensing module rows: their table in the frequency converter group
 * of TableNames, and Id as the primary key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

/// <summary>
/// Maps VoltageSensingModuleDb to its table as named in TableNames.
/// </summary>
internal class VoltageSensingModuleDbConfiguration : IEntityTypeConfiguration<VoltageSensingModuleDb>
{
    public void Configure(EntityTypeBuilder<VoltageSensingModuleDb> builder)
    {
        builder.ToTable(TableNames.FrequencyConverterVoltageSensingModules);
        builder.HasKey(x => x.Id);
        // Because Id is generated on add, a new sensing module row gets its key only when it is
        // saved.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
    }
}
