/*
 * Gives EF Core the table and key of DriveCliqCableDb, which are the rows the cable converter
 * turns into DriveCliqCable objects.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Cables;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Cables;

/// <summary>
/// Maps DriveCliqCableDb to its table as named in TableNames.
/// </summary>
internal class DriveCliqCableDbConfiguration : IEntityTypeConfiguration<DriveCliqCableDb>
{
    public void Configure(EntityTypeBuilder<DriveCliqCableDb> builder)
    {
        builder.ToTable(TableNames.DriveCliqCables);
        builder.HasKey(x => x.Id);
        // Id is generated on insert, so a new cable row gets its key when it is saved.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
    }
}
