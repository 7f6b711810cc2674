/*
 * Maps PowerStackDataDb onto the table FrequencyConverter.PowerStackData. The rating, overload,
 * limit and most derating values are required, while the descriptive fields and the
 * output-frequency derating are optional. Unlike the neighbouring configurations, Id is only
 * marked required and not set to be generated on add, so whether the database creates the key
 * follows EF Core's conventions for the key's type. The class also implements
 * IEncryptedConfiguration, but it declares no members beyond Configure.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Shared.Database.Infrastructure.Entities.FrequencyConverter;

using System;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

/// <summary>
/// Provides Entity Framework Core configuration for the <see cref="PowerStackDataDb"/> entity type.
/// </summary>
/// <remarks>This configuration maps the <see cref="PowerStackDataDb"/> entity to the database schema and defines
/// the key and property constraints required for correct persistence. It should be registered
/// with the EF Core model to ensure that database context operations for <see cref="PowerStackDataDb"/> use the
/// specified mapping and constraints.</remarks>
public class PowerStackDataDbConfiguration : IEntityTypeConfiguration<PowerStackDataDb>, IEncryptedConfiguration
{
    /// <inheritdoc />
    public void Configure(EntityTypeBuilder<PowerStackDataDb> builder)
    {
        // Throws ArgumentNullException before any mapping is applied if no builder is passed.
        ArgumentNullException.ThrowIfNull(builder);

        // Configure the table
        builder.ToTable("FrequencyConverter.PowerStackData");

        // Configure the primary key
        builder.HasKey(x => x.Id);

        // Configure properties
        builder.Property(x => x.Id)
            .IsRequired();

        builder.Property(x => x.OrderNumber)
            .IsRequired();

        builder.Property(x => x.ShortOptions)
            .IsRequired(false);

        builder.Property(x => x.ReferenceCurrent)
            .IsRequired();

        // Caps the Mode column at 4 characters; EF Core does not check the length before saving,
        // so what happens to a longer value depends on the database.
        builder.Property(x => x.Mode)
            .HasMaxLength(4)
            .IsRequired(false);

        builder.Property(x => x.SeriesId)
            .HasMaxLength(4)
            .IsRequired(false);

        builder.Property(x => x.MotorTechnology)
            .IsRequired(false);

        builder.Property(x => x.SupplyVoltageMin)
            .IsRequired(false);

        builder.Property(x => x.SupplyVoltageMax)
            .IsRequired(false);

        builder.Property(x => x.TimeConstant)
            .IsRequired();

        builder.Property(x => x.ReserveFactor)
            .IsRequired();

        builder.Property(x => x.OverloadFactor)
            .IsRequired();

        builder.Property(x => x.WarningLimit)
             .IsRequired();

        builder.Property(x => x.ErrorLimit)
             .IsRequired();

        // Both derating groups, for the DC link and for ambient temperature, must be present on
        // every row, while the output-frequency group below may be null.
        builder.Property(x => x.DeratingFactorVDCLink)
             .IsRequired();

        builder.Property(x => x.MaxVDCLinkWithoutDerating)
             .IsRequired();

        builder.Property(x => x.MaxVDCLinkWithDerating)
             .IsRequired();

        builder.Property(x => x.DeratingFactorAmbientTemp)
             .IsRequired();

        builder.Property(x => x.MaxAmbientTempWithoutDerating)
             .IsRequired();

        builder.Property(x => x.MaxAmbientTempWithDerating)
             .IsRequired();

        builder.Property(x => x.DeratingFactorOutputFrequency)
             .IsRequired(false);

        builder.Property(x => x.MaxOutputFreqWithDerating)
             .IsRequired(false);

        builder.Property(x => x.NominalPulseFrequency)
             .IsRequired();

        // Each of the three pulse-frequency points F1 to F3 pairs a relative frequency with a
        // derating factor, and all six values are required, so no point can be left half filled.
        builder.Property(x => x.RelativeNominalPulseFreqForFactorF1)
             .IsRequired();

        builder.Property(x => x.PulseFreqDeratingFactorF1)
             .IsRequired();

        builder.Property(x => x.RelativeNominalPulseFreqForFactorF2)
             .IsRequired();

        builder.Property(x => x.PulseFreqDeratingFactorF2)
             .IsRequired();

        builder.Property(x => x.RelativeNominalPulseFreqForFactorF3)
             .IsRequired();

        builder.Property(x => x.PulseFreqDeratingFactorF3)
             .IsRequired();

        builder.Property(x => x.PowerAvg)
            .IsRequired(false);

        builder.Property(x => x.TimeConstantPower)
            .IsRequired(false);
    }
}
