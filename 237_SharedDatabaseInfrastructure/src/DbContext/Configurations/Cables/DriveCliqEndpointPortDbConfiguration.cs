using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Cables;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Cables;

/// <summary>
/// Maps DriveCliqEndpointPortDb to its table as named in TableNames.
/// </summary>
internal class DriveCliqEndpointPortDbConfiguration : IEntityTypeConfiguration<DriveCliqEndpointPortDb>
{
    public void Configure(EntityTypeBuilder<DriveCliqEndpointPortDb> builder)
    {
        builder.ToTable(TableNames.DriveCliqEndpointPorts);
        // A join row without an Id: endpoint and port together identify it.
        builder.HasKey(x => new { x.EndpointId, x.PortId });
        builder.HasOne(x => x.Endpoint).WithMany(x => x.EndpointPorts).HasForeignKey(x => x.EndpointId);
        builder.HasOne(x => x.Port).WithMany().HasForeignKey(x => x.PortId);
    }
}
