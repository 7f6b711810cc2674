/*
 * Maps the motor operational entity to the table "Motor.McMotorOperational" and marks every
 * configured column as optional, so any operating, thermal, brake or current interpolation value
 * may be stored as null. No key is declared here, so EF Core conventions choose the primary key.
 * The file also declares the relationship to motor combinations from this side: one operational
 * record owns many combinations, each linked through OperationalId.
 */
namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

using Entities.Motor;
using Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

internal class McMotorOperationalDbConfiguration : IEntityTypeConfiguration<McMotorOperationalDb>
{
    public void Configure(EntityTypeBuilder<McMotorOperationalDb> builder)
    {
        _ = builder.ToTable("Motor.McMotorOperational");

        // Each IsRequired(false) below needs a nullable CLR property, because EF Core rejects
        // optional configuration of a non-nullable value type.
        _ = builder.Property(x => x.OverloadCheckMethod).IsRequired(false);
        _ = builder.Property(x => x.StallTorque).IsRequired(false);
        _ = builder.Property(x => x.StallCurrent).IsRequired(false);
        _ = builder.Property(x => x.ShortCircuitCurrent).IsRequired(false);
        _ = builder.Property(x => x.MaxCurrentTimeConstant).IsRequired(false);
        _ = builder.Property(x => x.K4HeatingFactor).IsRequired(false);
        _ = builder.Property(x => x.K4CoolingFactor).IsRequired(false);
        _ = builder.Property(x => x.MaxSpeedInv_410).IsRequired(false);
        _ = builder.Property(x => x.MaxSpeedInv_820).IsRequired(false);
        _ = builder.Property(x => x.AllowVpm).IsRequired(false);

        _ = builder.Property(x => x.StaticTorqueThermal).IsRequired(false);
        _ = builder.Property(x => x.StaticSpeedThermal).IsRequired(false);
        _ = builder.Property(x => x.DefaultResistancePerMeter).IsRequired(false);
        _ = builder.Property(x => x.Brake).IsRequired(false);

        // The two torque points and the two current points are nullable one by one, so a row may
        // hold some of them without the others. Code interpolating between them must therefore
        // check each value.
        _ = builder.Property(x => x.CurrentInterpolTorque1).IsRequired(false);
        _ = builder.Property(x => x.CurrentInterpolTorque2).IsRequired(false);
        _ = builder.Property(x => x.CurrentInterpolCurrent1).IsRequired(false);
        _ = builder.Property(x => x.CurrentInterpolCurrent2).IsRequired(false);
        _ = builder.Property(x => x.CurrentInterpolType).IsRequired(false);

        // Navigation: one operational record has many motor combinations
        _ = builder
            .HasMany(x => x.MotorCombinations)
            .WithOne(x => x.Operational)
            .HasForeignKey(x => x.OperationalId);
    }
}
