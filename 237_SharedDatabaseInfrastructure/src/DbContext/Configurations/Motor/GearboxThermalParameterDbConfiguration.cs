/*
 * Maps the gearbox thermal parameter entity to the table "Motor.GearboxThermalParameter", keyed by
 * a database-generated Id and indexed on GearboxId. Each aggregate, loss coefficient, conductance
 * and surface column is marked either required or optional. IsRequired() makes a column NOT NULL,
 * while IsRequired(false) lets it hold null. Besides the EF Core configuration interface, the
 * class also implements IEncryptedConfiguration.
 */
namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

public class GearboxThermalParameterDbConfiguration
    : IEntityTypeConfiguration<GearboxThermalParameterDb>, IEncryptedConfiguration
{
    public void Configure(EntityTypeBuilder<GearboxThermalParameterDb> builder)
    {
        _ = builder.ToTable("Motor.GearboxThermalParameter");

        // Primary key
        _ = builder.HasKey(x => x.Id);
        _ = builder.Property(x => x.Id).ValueGeneratedOnAdd();

        // Properties
        _ = builder.Property(x => x.GearboxId).IsRequired();

        // Thermal-Level Aggregates
        _ = builder.Property(x => x.MaxGearTemperature).IsRequired();
        // IsRequired(false) only works on a nullable CLR property, because EF Core rejects
        // optional configuration of a non-nullable value type.
        _ = builder.Property(x => x.MaxSealSpeed).IsRequired(false);

        // Loss Model Coefficients (A-D required; F-G optional)
        _ = builder.Property(x => x.LossCoefficientA).IsRequired();
        _ = builder.Property(x => x.LossCoefficientB).IsRequired();
        _ = builder.Property(x => x.LossCoefficientC).IsRequired();
        _ = builder.Property(x => x.LossCoefficientD).IsRequired();
        // F and G may be null even though A to D are always stored, so code reading a row must
        // handle F and G being absent.
        _ = builder.Property(x => x.LossCoefficientF).IsRequired(false);
        _ = builder.Property(x => x.LossCoefficientG).IsRequired(false);

        // Thermal Mass + Conductance
        _ = builder.Property(x => x.HeatCapacity).IsRequired();
        _ = builder.Property(x => x.ThermalConductanceToothingOutputFlange).IsRequired();
        _ = builder.Property(x => x.ThermalConductanceToothingInputFlange).IsRequired();
        _ = builder.Property(x => x.ThermalConductanceOutputFlange).IsRequired();

        // Surface & Environment
        _ = builder.Property(x => x.Surface).IsRequired();
        _ = builder.Property(x => x.EmissionCoefficient).IsRequired();
        _ = builder.Property(x => x.MountingPosition).IsRequired(false);
        _ = builder.Property(x => x.LubricantType).IsRequired(false);

        // Index
        _ = builder.HasIndex(x => x.GearboxId);
    }
}
