/*
 * Maps the entity that joins linear motor operational data to curves, keyed by all four linking
 * values so a given operational set pairs with a given curve only once.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.LinearMotor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.LinearMotor;

internal class LinearMotorCurveCombinationDbConfiguration : IEntityTypeConfiguration<LinearMotorCurveCombinationDb>
{
    public void Configure(EntityTypeBuilder<LinearMotorCurveCombinationDb> builder)
    {
        builder.ToTable("LinearMotor.CurveCombinations");

        // The alias OperationalDataId renames nothing; EF reads the property it accesses,
        // OrderNumber, as the key column.
        builder.HasKey(x => new
        {
            OperationalDataId = x.OrderNumber,
            x.CoolingMethod,
            x.RefVoltage,
            x.CurveId
        });

        // Three of the four key parts also serve as the foreign key, so the operational principal
        // needs a key made of these three values in this order.
        _ = builder
                .HasOne(x => x.Operational)
                .WithMany(x => x.Curves)
                .HasForeignKey(x => new
                {
                    x.OrderNumber,
                    x.CoolingMethod,
                    x.RefVoltage
                });

        _ = builder
            .HasOne(x => x.Curve)
            .WithMany(x => x.Operational)
            .HasForeignKey(x => x.CurveId);
    }
}
