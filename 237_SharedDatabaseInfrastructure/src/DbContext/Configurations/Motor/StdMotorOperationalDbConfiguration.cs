/*
 * Maps standard motor operational data to its table, marking which settings must be present and
 * which may be absent, and links each operational record to many motor combinations through
 * OperationalId. No key is configured here, so EF's key conventions decide the primary key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

internal class StdMotorOperationalDbConfiguration : IEntityTypeConfiguration<StdMotorOperationalDb>
{
    public void Configure(EntityTypeBuilder<StdMotorOperationalDb> builder)
    {
        builder.ToTable("Motor.StdMotorOperational");

        // Properties marked not required become nullable columns, while required ones become NOT
        // NULL.
        builder.Property(x => x.InverterMounting).IsRequired(required: false);
        builder.Property(x => x.Frequency).IsRequired(required: true);
        builder.Property(x => x.OptimizedFor).IsRequired(required: false);
        builder.Property(x => x.IsPulseEdgeModulation).IsRequired(required: false);
        builder.Property(x => x.WindingVoltage).IsRequired(required: false);
        builder.Property(x => x.ReferenceVoltage4RatedCurrent).IsRequired(required: false);
        builder.Property(x => x.CatalogPower).IsRequired(required: false);
        // Together with Frequency, these three are the settings marked required in this list.
        builder.Property(x => x.MaxCurveFactorY).IsRequired(required: true);
        builder.Property(x => x.TemperatureClassUtilization).IsRequired(required: true);
        builder.Property(x => x.IsDaisyChain).IsRequired(required: true);
        builder.Property(x => x.SpeedRange).IsRequired(required: false);
        builder.Property(x => x.LineModuleType).IsRequired(required: false);
        builder.Property(x => x.EfficiencyClassEu).IsRequired(required: false);
        builder.Property(x => x.EfficiencyClassUs).IsRequired(required: false);
        builder.Property(x => x.EfficiencyClassChina).IsRequired(required: false);

        // The combination rows hold OperationalId, and no delete behaviour is set, so EF's default
        // for this relationship applies.
        _ = builder
            .HasMany(x => x.MotorCombinations)
            .WithOne(x => x.Operational)
            .HasForeignKey(x => x.OperationalId);
    }
}
