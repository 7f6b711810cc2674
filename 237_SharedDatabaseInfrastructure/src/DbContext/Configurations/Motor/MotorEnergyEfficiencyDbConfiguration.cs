/*
 * Maps motor energy efficiency rows, each pairing a series id with an available value and a
 * default value, and indexes series id with available value for lookups.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

/// <summary>
/// Configuration for <see cref="MotorEnergyEfficiencyDb"/>
/// </summary>
public class MotorEnergyEfficiencyDbConfiguration : IEntityTypeConfiguration<MotorEnergyEfficiencyDb>
{
    public void Configure(EntityTypeBuilder<MotorEnergyEfficiencyDb> builder)
    {
        ArgumentNullException.ThrowIfNull(builder);
        builder.ToTable("Motor.MotorEnergyEfficiency");

        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        builder.Property(x => x.SeriesId).IsRequired();
        builder.Property(x => x.AvailableValue).IsRequired();
        builder.Property(x => x.DefaultValue).IsRequired();
        // The index is not unique, so the same series and available value pair may appear in more
        // than one row.
        builder.HasIndex(x => new { x.SeriesId, x.AvailableValue });
    }
}
