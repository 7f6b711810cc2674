/*
 * Sets up the EF Core mapping for bundled DRIVE-CLiQ cable rows: the table they go to and Id as
 * their primary key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Cables;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Cables;

/// <summary>
/// Maps DriveCliqBundledCableDb to its table as named in TableNames.
/// </summary>
internal class DriveCliqBundledCableDbConfiguration : IEntityTypeConfiguration<DriveCliqBundledCableDb>
{
    public void Configure(EntityTypeBuilder<DriveCliqBundledCableDb> builder)
    {
        builder.ToTable(TableNames.DriveCliqBundledCables);
        builder.HasKey(x => x.Id);
        // Id is generated when a row is added, so code that inserts bundled cables leaves it
        // unset.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
    }
}
