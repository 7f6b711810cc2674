/*
 * Holds the shared mapping for image entities. The abstract generic base sets the generated Id
 * key, a required order number, optional short options and exclusions, a required ImageId of at
 * most 30 characters, and a non-unique index on OrderNumber. ProductImageDbConfiguration and
 * TopologyImageDbConfiguration each set their own table and then call this base.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Images;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Images;

public abstract class ImageDbConfiguration<T> : IEntityTypeConfiguration<T> where T : ImageDb
{
    [SuppressMessage("ReSharper", "CompareOfFloatsByEqualityOperator")]
    public virtual void Configure(EntityTypeBuilder<T> builder)
    {
        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        builder.Property(x => x.OrderNumber).IsRequired();
        builder.Property(x => x.ShortOptions).IsRequired(false);
        builder.Property(x => x.ShortOptionsExclusions).IsRequired(false);
        builder.Property(x => x.ImageId).HasMaxLength(30).IsRequired();

        // Add indexes for better query performance
        builder.HasIndex(x => x.OrderNumber);
    }
}
