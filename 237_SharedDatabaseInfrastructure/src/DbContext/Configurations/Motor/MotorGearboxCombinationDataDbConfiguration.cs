/*
 * Maps rated data for one motor and gearbox combination, keyed by a generated id and indexed by
 * order number. Apart from short options, frequency converter series id and lubricant type, every
 * column is NOT NULL.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

/// <summary>
/// Configuration for <see cref="MotorGearboxCombinationDataDb"/>
/// </summary>
public class MotorGearboxCombinationDataDbConfiguration : IEntityTypeConfiguration<MotorGearboxCombinationDataDb>
{
    public void Configure(EntityTypeBuilder<MotorGearboxCombinationDataDb> builder)
    {
        builder.ToTable("Motor.MotorGearboxCombinationData");

        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        builder.Property(x => x.OrderNumber).IsRequired();
        builder.Property(x => x.ShortOptions).IsRequired(false);
        // GearboxId is kept as a plain required column; this class sets up no navigation for it.
        builder.Property(x => x.GearboxId).IsRequired();

        builder.Property(x => x.FreqConvSeriesId).IsRequired(false);
        builder.Property(x => x.ReferenceVoltage).IsRequired();
        builder.Property(x => x.LubricantType).IsRequired(false);
        builder.Property(x => x.RatedPower).IsRequired();
        builder.Property(x => x.RatedTorqueM2).IsRequired();
        builder.Property(x => x.RatedSpeedN2).IsRequired();
        builder.Property(x => x.RatedCurrent).IsRequired();
        builder.Property(x => x.TorqueAtSpeed0).IsRequired();
        builder.Property(x => x.StallCurrent).IsRequired();

        // The index is not unique, so one order number can match several rows.
        builder.HasIndex(x => x.OrderNumber);
    }
}
