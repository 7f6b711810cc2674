/*
 * Maps motor combinations to the table "Motor.McMotorCombinations" as rows that link a product to
 * an operational record, each through its own foreign key. Each row has a generated Id, and there
 * is a composite index over both keys.
 */
namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

using System;
using Entities.Motor;
using Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

internal class McMotorCombinationDbConfiguration : IEntityTypeConfiguration<McMotorCombinationDb>
{
    public void Configure(EntityTypeBuilder<McMotorCombinationDb> builder)
    {
        // A null builder is rejected at once with ArgumentNullException instead of failing on the
        // first builder call.
        if (builder == null)
        {
            throw new ArgumentNullException(nameof(builder));
        }

        _ = builder.ToTable("Motor.McMotorCombinations");

        _ = builder.HasKey(x => x.Id);
        _ = builder.Property(x => x.Id).ValueGeneratedOnAdd();

        _ = builder
            .HasOne(x => x.Product)
            .WithMany(x => x.MotorCombinations)
            .HasForeignKey(x => x.ProductId);

        // McMotorOperationalDbConfiguration declares this same relationship from the other side,
        // so a change to these navigations or to OperationalId must be made in both places.
        _ = builder
            .HasOne(x => x.Operational)
            .WithMany(x => x.MotorCombinations)
            .HasForeignKey(x => x.OperationalId);

        // The index is not unique, so one product and operational pair may appear in more than one
        // row.
        _ = builder.HasIndex(x => new { x.ProductId, x.OperationalId });
    }
}
