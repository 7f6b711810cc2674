/*
 * Gives EF Core the table and key of DriveCliqEndpointDb, the rows that the endpoint converter
 * turns into DriveCliqEndpointData.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Cables;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Cables;

/// <summary>
/// Maps DriveCliqEndpointDb to its table as named in TableNames.
/// </summary>
internal class DriveCliqEndpointDbConfiguration : IEntityTypeConfiguration<DriveCliqEndpointDb>
{
    public void Configure(EntityTypeBuilder<DriveCliqEndpointDb> builder)
    {
        builder.ToTable(TableNames.DriveCliqEndpoints);
        builder.HasKey(x => x.Id);
        // Because Id is generated on add, an endpoint row's key is supplied when the row is saved.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
    }
}
