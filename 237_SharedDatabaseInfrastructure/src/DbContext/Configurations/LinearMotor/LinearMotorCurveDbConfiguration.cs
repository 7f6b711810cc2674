/*
 * Maps linear motor curves with a generated key, required scalar fields, and two curve values
 * stored through Curve2DConverter, and links each curve to its combination rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.DbContext.Converters;
using Shared.Database.Infrastructure.Entities.LinearMotor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.LinearMotor;

internal class LinearMotorCurveDbConfiguration : IEntityTypeConfiguration<LinearMotorCurveDb>
{
    public void Configure(EntityTypeBuilder<LinearMotorCurveDb> builder)
    {
        builder.ToTable("LinearMotor.Curves");

        builder.HasKey(x => x.Id);

        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        builder.Property(x => x.CharacteristicId).IsRequired(required: true);
        builder.Property(x => x.ReferenceVoltage).IsRequired(required: true);
        builder.Property(x => x.MaxCurveShiftFactor).IsRequired(required: true);

        // The converter turns the curve object into a storable column value on save and back on
        // read, and both curves use the same conversion.
        builder.Property(x => x.ContinuousMotorCurve)
            .HasConversion(new Curve2DConverter())
            .IsRequired(required: true);

        builder.Property(x => x.MaxMotorCurve)
            .HasConversion(new Curve2DConverter())
            .IsRequired(required: true);

        // The combination configuration declares this same relationship from its side, so both
        // must keep CurveId as the foreign key.
        builder.HasMany(x => x.Operational)
            .WithOne(x => x.Curve)
            .HasForeignKey(x => x.CurveId);
    }
}
