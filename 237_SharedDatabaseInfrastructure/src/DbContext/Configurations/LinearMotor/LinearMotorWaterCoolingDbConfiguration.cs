/*
 * Maps water-cooling data for linear motors, one row per order number, which is itself the primary
 * key rather than a generated Id. Power cooler values are required on every row. The precision
 * cooler's mass, dimensions and thermal values are optional, alongside a required availability
 * flag.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.LinearMotor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.LinearMotor;

public class LinearMotorWaterCoolingDbConfiguration : IEntityTypeConfiguration<LinearMotorWaterCoolingDb>
{
    public void Configure(EntityTypeBuilder<LinearMotorWaterCoolingDb> builder)
    {
        builder.ToTable("LinearMotor.WaterCooling");

        // The key is natural and not generated, so each insert must carry its order number, and a
        // second row with the same number is refused as a duplicate key.
        builder.HasKey(x => x.OrderNumber);

        builder.Property(x => x.OrderNumber).HasMaxLength(16);
        builder.Property(x => x.PrecisionCoolerAvailable).IsRequired();

        // Dimensions
        builder.Property(x => x.MassPrecisionCooler).IsRequired(false);
        builder.Property(x => x.WidthWithPrecisionCooler).IsRequired(false);
        builder.Property(x => x.HeightWithPrecisionCooler).IsRequired(false);

        // Power Cooler properties
        builder.Property(x => x.CoolantTempRated).IsRequired();
        builder.Property(x => x.MaxDissipatedThermalOutputPowerCooler).IsRequired();
        builder.Property(x => x.PressureDropPowerCooler).IsRequired();
        builder.Property(x => x.FlowRatePowerCooler).IsRequired();

        // Precision Cooler properties
        builder.Property(x => x.MaxDissipatedThermalOutputPrecisionCooler).IsRequired(false);
        builder.Property(x => x.PressureDropPrecisionCooler).IsRequired(false);
        builder.Property(x => x.FlowRatePrecisionCooler).IsRequired(false);
    }
}
