/*
 * Maps DRIVE-CLiQ hub rows for EF Core; their table name constant sits with the frequency
 * converter tables, and Id is the key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

/// <summary>
/// Maps DriveCliqHubDb to its table as named in TableNames.
/// </summary>
internal class DriveCliqHubDbConfiguration : IEntityTypeConfiguration<DriveCliqHubDb>
{
    public void Configure(EntityTypeBuilder<DriveCliqHubDb> builder)
    {
        builder.ToTable(TableNames.FrequencyConverterDriveCliqHubs);
        builder.HasKey(x => x.Id);
        // Generated on add, so a new hub row receives its Id when it is saved.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
    }
}
