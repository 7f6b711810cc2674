/*
 * Configures the base type of motor curve combinations, rows linking an operational record to a
 * curve. Table-per-concrete-type mapping gives each derived type its own table holding the
 * inherited columns.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

internal class MotorCurveCombinationDbBaseConfiguration : IEntityTypeConfiguration<MotorCurveCombinationDbBase>
{
    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<MotorCurveCombinationDbBase> builder)
    {
        builder.UseTpcMappingStrategy();

        // The two foreign keys together form the key; the anonymous-type member names do not
        // change the column names.
        builder.HasKey(x => new {OperationalDataId = x.OperationalId, CurveId = x.CurveId});

        builder.HasOne<MotorOperationalDbBase>(x => x.Operational)
            .WithMany(x => x.Curves)
            .HasForeignKey(x => x.OperationalId);

        builder.HasOne<MotorCurveDb>(x => x.Curve)
            .WithMany(x => x.Operational)
            .HasForeignKey(x => x.CurveId);
    }
}
