/*
 * Maps MotorThermalParameterDb to its table and sets which columns are nullable. Most properties
 * are plain required numeric columns. The one structured value, MaxWindingTemperatureCurve, is
 * saved as a string through Curve2DConverter and turned back into a curve when read. The class
 * also implements IEncryptedConfiguration, which adds no members here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.DbContext.Converters;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

public class MotorThermalParameterDbConfiguration : IEntityTypeConfiguration<MotorThermalParameterDb>,
    IEncryptedConfiguration
{
    public void Configure(EntityTypeBuilder<MotorThermalParameterDb> builder)
    {
        // The whole string, dot included, is the table name; no schema is set.
        builder.ToTable("Motor.ThermalParameter");

        builder.HasKey(x => x.Id);
        // Id is generated by the store on insert.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        builder.Property(x => x.OrderNumber).IsRequired();
        // ShortOptions is the only column in this mapping that accepts NULL; every other listed
        // column is NOT NULL.
        builder.Property(x => x.ShortOptions).IsRequired(false);
        // The converter turns the curve into a string when writing and back when reading, so the
        // column holds text and queries cannot filter on the individual curve points.
        builder.Property(x => x.MaxWindingTemperatureCurve)
            .HasConversion<string>(new Curve2DConverter())
            .IsRequired();
        // The inductance, power-loss, heat-capacity and conductance columns below must all hold a
        // value when a row is saved.
        builder.Property(x => x.InductanceAtIMax).IsRequired();
        builder.Property(x => x.Inductance).IsRequired();
        builder.Property(x => x.InductanceAtIk).IsRequired();
        builder.Property(x => x.PowerLossOffsetConstant).IsRequired();
        builder.Property(x => x.PowerLossCoefficientSpeedLinear).IsRequired();
        builder.Property(x => x.PowerLossCoefficientSpeedQuadratic).IsRequired();
        builder.Property(x => x.PowerLossCoefficientLoadLinear).IsRequired();
        builder.Property(x => x.PowerLossCoefficientLoadQuadratic).IsRequired();
        builder.Property(x => x.HeatCapacityStator).IsRequired();
        builder.Property(x => x.HeatCapacityCopper).IsRequired();
        builder.Property(x => x.HeatCapacityRotor).IsRequired();
        builder.Property(x => x.ThermalConductanceFe0).IsRequired();
        builder.Property(x => x.ThermalConductanceCuFe).IsRequired();
        builder.Property(x => x.ThermalConductanceRFe).IsRequired();
        builder.Property(x => x.ThermalConductanceCoefficientSpeedLinear).IsRequired();
        builder.Property(x => x.ThermalConductanceCoefficientSpeedQuadratic).IsRequired();
        builder.Property(x => x.ThermalConductanceHousingFlange).IsRequired();
        builder.Property(x => x.ThermalConductanceFlangeGegeAngle).IsRequired();
        builder.Property(x => x.Surface).IsRequired();
        builder.Property(x => x.EmissionCoefficient).IsRequired();
        builder.Property(x => x.RotorTemperatureColdWarm).IsRequired();
        builder.Property(x => x.WindingTemperatureColdWarm).IsRequired();
        builder.Property(x => x.CorrectionAlphaK).IsRequired();

        // A non-unique index, so several rows may share one OrderNumber; it speeds up lookups by
        // order number.
        builder.HasIndex(x => x.OrderNumber);
    }
}
