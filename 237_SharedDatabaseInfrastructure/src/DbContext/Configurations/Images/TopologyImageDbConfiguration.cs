using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Images;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Images;

/// <summary>
/// Entity Framework Core configuration for TopologyImageDb entity.
/// Defines the database mapping, constraints, and indexes for topology images.
/// </summary>
public class TopologyImageDbConfiguration : ImageDbConfiguration<TopologyImageDb>
{
    /// <summary>
    /// Same pattern as the product image mapping: this class sets only the table name, and the base
    /// class supplies the key, required fields and order number index.
    /// </summary>
    public override void Configure(EntityTypeBuilder<TopologyImageDb> builder)
    {
        builder.ToTable("Image.TopologyImages");

        // Call base configuration
        base.Configure(builder);
    }
}
