/*
 * Sets the EF Core table and primary key for voltage protection module rows, taking the table name
 * from the frequency converter group of TableNames.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

/// <summary>
/// Maps VoltageProtectionModuleDb to its table as named in TableNames.
/// </summary>
internal class VoltageProtectionModuleDbConfiguration : IEntityTypeConfiguration<VoltageProtectionModuleDb>
{
    public void Configure(EntityTypeBuilder<VoltageProtectionModuleDb> builder)
    {
        builder.ToTable(TableNames.FrequencyConverterVoltageProtectionModules);
        builder.HasKey(x => x.Id);
        // Id is generated when a row is added, so callers inserting protection modules leave it
        // unset.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
    }
}
