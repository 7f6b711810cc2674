using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Images;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Images;

/// <summary>
/// Entity Framework Core configuration for ProductImageDb entity.
/// Defines the database mapping, constraints, and indexes for product images.
/// </summary>
public class ProductImageDbConfiguration : ImageDbConfiguration<ProductImageDb>
{
    /// <summary>
    /// The table name is set here and the rest of the mapping comes from the base class. Leaving
    /// out the base call would leave the entity without a key.
    /// </summary>
    public override void Configure(EntityTypeBuilder<ProductImageDb> builder)
    {
        builder.ToTable("Image.ProductImages");

        // Call base configuration
        base.Configure(builder);
    }
}
