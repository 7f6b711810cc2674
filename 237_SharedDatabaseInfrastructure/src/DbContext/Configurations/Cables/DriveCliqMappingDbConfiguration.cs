/*
 * Configures EF Core for DRIVE-CLiQ mapping rows: the table they are read from and written to, and
 * Id as the key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Cables;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Cables;

/// <summary>
/// Maps DriveCliqMappingDb to its table as named in TableNames.
/// </summary>
internal class DriveCliqMappingDbConfiguration : IEntityTypeConfiguration<DriveCliqMappingDb>
{
    public void Configure(EntityTypeBuilder<DriveCliqMappingDb> builder)
    {
        builder.ToTable(TableNames.DriveCliqMapping);
        builder.HasKey(x => x.Id);
        // Id is generated when a row is added, so inserts need not supply a key for mapping rows.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
    }
}
