/*
 * Maps motor curve rows to one table with a database-generated key, a required characteristic id
 * and reference voltage, and three optional curves. The curves are stored through
 * Curve2DConverter. A one-to-many link ties this curve to dependent operational rows, which point
 * back to it through CurveId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.DbContext.Converters;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

/// <summary>
/// Configuration for <see cref="MotorCurveDb"/>
/// </summary>
class MotorCurveDbConfiguration : IEntityTypeConfiguration<MotorCurveDb>
{
    public void Configure(EntityTypeBuilder<MotorCurveDb> builder)
    {
        // The whole string, dot included, is passed as the table name; no separate schema argument
        // is given.
        builder.ToTable("Motor.MotorCurves");
        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        builder.Property(x => x.CharacteristicId).IsRequired();

        builder.Property(x => x.ReferenceVoltage).IsRequired();
        builder.Property(x => x.ReferenceVoltageContinuous).IsRequired(false);
        builder.Property(x => x.MaxCurveShiftFactor).IsRequired();
        // The converter turns each whole curve into a single column value; EF Core does not pass
        // nulls to converters by default, so a missing curve stays NULL.
        builder.Property(x => x.ContinuousMotorCurve)
               .HasConversion(new Curve2DConverter())
               .IsRequired(false);
        builder.Property(x => x.MaxMotorCurve)
               .HasConversion(new Curve2DConverter())
               .IsRequired(false);
        builder.Property(x => x.VoltageLimitCurve)
               .HasConversion(new Curve2DConverter())
               .IsRequired(false);
        // Explicit one-to-many: MotorCurve -> many Combination entities
        builder.HasMany(x => x.Operational)
               .WithOne(x => x.Curve)
                .HasForeignKey(x => x.CurveId);
    }    
}
