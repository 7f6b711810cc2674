/*
 * Maps the characteristic-map current entity onto its table for the EF Core model, setting string
 * lengths, which columns may be null and one lookup index. With no schema argument, ToTable takes
 * the dotted string whole as the table name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

internal class CharacteristicMapCurrentDbConfiguration : IEntityTypeConfiguration<CharacteristicMapCurrentDb>
{
    public void Configure(EntityTypeBuilder<CharacteristicMapCurrentDb> builder)
    {
        builder.ToTable("Motor.CharacteristicMapCurrents");

        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        // General
        builder.Property(x => x.OrderNumber).HasMaxLength(16).IsRequired();
        builder.Property(x => x.ShortOptions).HasMaxLength(32).IsRequired(false);

        // Operating Point
        builder.Property(x => x.Frequency).IsRequired();
        builder.Property(x => x.Connection).IsRequired();
        builder.Property(x => x.Voltage).IsRequired();

        // Result Data
        builder.Property(x => x.Speed).IsRequired();
        builder.Property(x => x.Torque).IsRequired();
        builder.Property(x => x.FreqConvSeriesId).IsRequired(false);

        // Root Fields
        builder.Property(x => x.Current).IsRequired();

        // Non-unique, so several rows may share order number, frequency and connection; column
        // order puts OrderNumber first for lookups.
        builder.HasIndex(x => new { x.OrderNumber, x.Frequency, x.Connection });
    }
}
