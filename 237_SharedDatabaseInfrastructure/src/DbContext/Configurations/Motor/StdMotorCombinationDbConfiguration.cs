using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

/// <summary>
/// Maps StdMotorCombinationDb as a join between a product and an operational record, each of which
/// can have many combinations.
/// </summary>
internal class StdMotorCombinationDbConfiguration : IEntityTypeConfiguration<StdMotorCombinationDb>
{
    public void Configure(EntityTypeBuilder<StdMotorCombinationDb> builder)
    {
        // Fails at once with ArgumentNullException if no builder is passed.
        ArgumentNullException.ThrowIfNull(builder);

        builder.ToTable("Motor.StdMotorCombinations");
        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        // ProductId is the foreign key; the reverse side is the product's MotorCombinations
        // collection.
        builder.HasOne(x => x.Product)
            .WithMany(x => x.MotorCombinations)
            .HasForeignKey(x => x.ProductId);

        builder.HasOne(x => x.Operational)
            .WithMany(x => x.MotorCombinations)
            .HasForeignKey(x => x.OperationalId);

        // A composite index over both foreign keys, for lookups of a product and operational pair.
        builder.HasIndex(x => new { x.ProductId, x.OperationalId });
    }
}
