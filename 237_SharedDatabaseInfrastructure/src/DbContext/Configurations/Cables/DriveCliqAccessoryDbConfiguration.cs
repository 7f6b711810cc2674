/*
 * Tells EF Core how to store DriveCliqAccessoryDb rows: which table holds them and that Id is
 * their primary key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Cables;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Cables;

/// <summary>
/// Maps DriveCliqAccessoryDb to its table as named in TableNames.
/// </summary>
internal class DriveCliqAccessoryDbConfiguration : IEntityTypeConfiguration<DriveCliqAccessoryDb>
{
    public void Configure(EntityTypeBuilder<DriveCliqAccessoryDb> builder)
    {
        builder.ToTable(TableNames.DriveCliqAccessories);
        builder.HasKey(x => x.Id);
        // Because Id is generated on add, new accessory rows get their key when saved, not from
        // the caller.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
    }
}
