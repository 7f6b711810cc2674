/*
 * Maps order number pattern rows for EF Core: the table that holds them, with Id as the
 * single-column primary key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Common;

/// <summary>
/// Maps OrderNumberPatternDb to its table as named in TableNames.
/// </summary>
internal class OrderNumberPatternDbConfiguration : IEntityTypeConfiguration<OrderNumberPatternDb>
{
    public void Configure(EntityTypeBuilder<OrderNumberPatternDb> builder)
    {
        builder.ToTable(TableNames.OrderNumberPatterns);
        builder.HasKey(x => x.Id);
        // Generated on add, so the key of a new pattern row comes from the store and not from the
        // caller.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
    }
}
