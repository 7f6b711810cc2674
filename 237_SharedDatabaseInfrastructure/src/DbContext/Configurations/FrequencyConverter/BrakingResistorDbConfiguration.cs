/*
 * Maps the braking resistor entity to its own table, with a 50-character Id as the key and no
 * relationships. The ratings are mandatory columns, while weight, switch, voltage limits, design
 * version and capacitance may be null. Text columns get fixed maximum lengths, so stored values
 * must fit them.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

public class BrakingResistorDbConfiguration : IEntityTypeConfiguration<BrakingResistorDb>
{
    public void Configure(EntityTypeBuilder<BrakingResistorDb> builder)
    {
        // The dot is part of the table name itself. This overload sets no schema, so the table
        // lands in the provider's default schema.
        builder.ToTable("FrequencyConverter.BrakingResistors");

        builder.Property(x => x.Id).HasMaxLength(50).IsRequired();
        builder.HasKey(x => x.Id);
        // Order number and short options use the same 16 and 15 character widths as the capacitor
        // module tables, but here both may be null.
        builder.Property(x => x.OrderNumber).HasMaxLength(16).IsRequired(false);
        builder.Property(x => x.ShortOptions).HasMaxLength(15).IsRequired(false);
        builder.Property(x => x.ContinuousPower).IsRequired();
        builder.Property(x => x.PeakPower).IsRequired();
        builder.Property(x => x.StrainPeriod).IsRequired();
        builder.Property(x => x.CycleTime).IsRequired();
        builder.Property(x => x.ManufacturerName).HasMaxLength(32).IsRequired();
        builder.Property(x => x.Resistance).IsRequired();
        builder.Property(x => x.Weight).IsRequired(false);
        builder.Property(x => x.ThermostaticSwitch).IsRequired(false);
        builder.Property(x => x.MinVoltageLimit).IsRequired(false);
        builder.Property(x => x.MaxVoltageLimit).IsRequired(false);
        builder.Property(x => x.DesignVersion).HasMaxLength(32).IsRequired(false);
        builder.Property(x => x.RequiredCapacitance).IsRequired(false);
    }
}
