/*
 * Maps the frequency converter product entity onto one relational table for EF Core. Configure
 * sets the key, the indexed DataId column and each of the five nested sections. Each section is
 * passed to a private helper as an owned type, and EF Core stores owned types by default as extra
 * columns in the owner's table. The helpers say which columns are NOT NULL, set string lengths and
 * add indexes. In the derating section, curve-valued properties pass through converter classes so
 * that each curve fits in a single column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.DbContext.Converters;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

/// <summary>
/// EF Core configuration for Frequency Converter products.
/// Configures the database schema and mappings.
/// </summary>
public class FreqConvProductDbConfiguration : IEntityTypeConfiguration<FreqConvProductDb>
{
    /// <summary>
    /// EF Core calls this once while it builds the model, not on each query, so changes here only
    /// take effect through a new migration.
    /// </summary>
    public void Configure(EntityTypeBuilder<FreqConvProductDb> builder)
    {
        // With a single argument, ToTable sets only the table name. The dot is therefore part of
        // the name, not a schema separator, and the table lands in the database's default schema.
        builder.ToTable("FrequencyConverter.Products");

        // Primary key
        builder.HasKey(x => x.Id);

        // Auto-increment
        builder.Property(x => x.Id)
            .ValueGeneratedOnAdd();

        // Required DataId with max length
        builder.Property(x => x.DataId)
            .HasMaxLength(44)
            .IsRequired();

        // Configure owned types
        builder.OwnsOne(x => x.General, ConfigureGeneralData);
        // Each OwnsOne pairs a navigation with the helper that configures it. Because the helpers
        // only add settings for their own owned type, the order of these calls does not matter.
        builder.OwnsOne(x => x.EnvConstraint, ConfigureEnvironmentalConstraints);
        builder.OwnsOne(x => x.Electrical, ConfigureElectricalData);
        builder.OwnsOne(x => x.DeratingCurve, ConfigureDeratingCurveData);
        builder.OwnsOne(x => x.Portfolio, ConfigurePortfolioData);

        // Indexes
        builder.HasIndex(x => x.DataId);
    }

    /// <summary>
    /// Configures FreqConvDeratingCurveDb owned type.
    /// CurveDataDb&lt;CurvePoint3DDb&gt; and CurveDataDb&lt;CurvePoint2DDb&gt; types are stored
    /// as strings using Curve3DConverter and Curve2DConverter.
    /// </summary>
    /// <param name="builder">Owned navigation builder for FreqConvDeratingCurveDb</param>
    private void ConfigureDeratingCurveData(OwnedNavigationBuilder<FreqConvProductDb, FreqConvDeratingCurveDb> builder)
    {
        // This is the only curve marked required, so its column is NOT NULL and every saved
        // product must carry an ambient condition curve.
        builder.Property(x => x.AmbientConditionFactorCurrent)
            .HasConversion(new Curve3DConverter())
            .IsRequired();

        // These optional curves map to nullable columns. EF Core does not pass null to a value
        // converter by default, so a missing curve stays a database null instead of being turned
        // into a string.
        builder.Property(x => x.LineVoltageFactorCurrent)
            .HasConversion(new Curve2DConverter())
            .IsRequired(false);

        builder.Property(x => x.PulseFrequencyFactorContinuousCurrent)
            .HasConversion(new Curve2DConverter())
            .IsRequired(false);

        builder.Property(x => x.PulseFrequencyFactorMaxCurrent)
            .HasConversion(new Curve2DConverter())
            .IsRequired(false);

        builder.Property(x => x.RotationalSpeedFactorCurrent)
            .HasConversion(new Curve2DConverter())
            .IsRequired(false);

        builder.Property(x => x.WaterCoolingFactorCurrent)
            .HasConversion(new Curve2DConverter())
            .IsRequired(false);

        builder.Property(x => x.OutputFrequencyFactorCurrent)
            .HasConversion(new Curve2DConverter())
            .IsRequired(false);

        // BrakingChopper has no "Factor" in its name, but it is stored exactly like the other
        // two-dimensional curves.
        builder.Property(x => x.BrakingChopper)
            .HasConversion(new Curve2DConverter())
            .IsRequired(false);

        // These two variants hold the same three-dimensional point type as the base ambient curve,
        // so they reuse Curve3DConverter. The converter chosen for each property must match the
        // curve's point type.
        builder.Property(x => x.AmbientConditionFactorCurrentForHighOverload)
            .HasConversion(new Curve3DConverter())
            .IsRequired(false);

        builder.Property(x => x.AmbientConditionFactorCurrentForReluctance)
            .HasConversion(new Curve3DConverter())
            .IsRequired(false);
    }

    /// <summary>
    /// Configures FreqConvGeneralDb owned type.
    /// General data section contains primitive properties and enums, mapped directly to database columns.
    /// </summary>
    /// <param name="builder">Owned navigation builder for FreqConvGeneralDb</param>
    private void ConfigureGeneralData(OwnedNavigationBuilder<FreqConvProductDb, FreqConvGeneralDb> builder)
    {
        // HasMaxLength sets the column length in the schema. EF Core does not check the length
        // before saving, so an order number longer than 16 characters only fails when the database
        // rejects it.
        builder.Property(x => x.OrderNumber)
            .HasMaxLength(16)
            .IsRequired();

        builder.Property(x => x.ShortOptions)
            .HasMaxLength(15)
            .IsRequired(false);

        builder.Property(x => x.Series)
            .HasMaxLength(256)
            .IsRequired();

        builder.Property(x => x.SeriesDescription)
            .HasMaxLength(256)
            .IsRequired();

        // For non-nullable value-type properties, IsRequired only restates the default. For
        // nullable or reference types, it is what makes the column NOT NULL.
        builder.Property(x => x.SeriesId)
            .IsRequired();

        builder.Property(x => x.TypeOfConstruction)
            .IsRequired();

        builder.Property(x => x.FrameSize)
            .HasMaxLength(50)
            .IsRequired(false);

        builder.Property(x => x.CoolingMethod)
            .IsRequired();

        builder.Property(x => x.Configuration)
            .IsRequired();

        builder.Property(x => x.CompactDeviceWithConverter)
            .IsRequired();

        builder.Property(x => x.PulseFrequencyFactorySetting)
            .IsRequired();

        // Marking a property optional needs a CLR type that can hold null. EF Core rejects
        // IsRequired(false) on a non-nullable value type when it validates the model.
        builder.Property(x => x.PowerDeratingFactor)
            .IsRequired(false);

        builder.Property(x => x.NumberOfAxes)
            .IsRequired();

        builder.Property(x => x.IpProtection)
            .IsRequired();

        builder.Property(x => x.IgbtType)
            .IsRequired();

        builder.Property(x => x.NumberInParallel)
            .IsRequired();

        builder.Property(x => x.Width)
            .IsRequired(false);

        builder.Property(x => x.Height)
            .IsRequired(false);

        builder.Property(x => x.Depth)
            .IsRequired(false);

        // Indexes on commonly queried fields
        builder.HasIndex(x => x.OrderNumber);
        // Indexes declared on an owned type become indexes on the owner's table, because these
        // columns live there. Together with OrderNumber, this gives three separate single-column
        // indexes, not one composite index.
        builder.HasIndex(x => x.SeriesId);
        builder.HasIndex(x => x.Series);
    }

    /// <summary>
    /// Configures environmental constraints owned type.
    /// </summary>
    /// <param name="builder">Owned navigation builder for EnvConstraint</param>
    private void ConfigureEnvironmentalConstraints(OwnedNavigationBuilder<FreqConvProductDb, FreqConvEnvironmentalConstraintsDb> builder)
    {
        // The mix of required and optional columns defines which environmental limits must be
        // known for a product. The coolant temperatures are optional, so they can be null for
        // units that have no coolant circuit.
        builder.Property(x => x.MaxAltitude)
            .IsRequired();

        builder.Property(x => x.MaxAmbientTemperature)
            .IsRequired();

        builder.Property(x => x.MinCoolantTemperature)
            .IsRequired(false);

        builder.Property(x => x.MaxCoolantTemperature)
            .IsRequired(false);

        builder.Property(x => x.MinLineVoltage)
            .IsRequired();

        builder.Property(x => x.MaxLineVoltage)
            .IsRequired();

        builder.Property(x => x.MainsPhases)
            .IsRequired();

        builder.Property(x => x.ThermalTimeConstant)
            .IsRequired();
    }

    /// <summary>
    /// Configures electrical data owned type.
    /// </summary>
    /// <param name="builder">Owned navigation builder for Electrical data</param>
    private void ConfigureElectricalData(OwnedNavigationBuilder<FreqConvProductDb, FreqConvElectricalDb> builder)
    {
        // The split here mirrors the data model. Base ratings such as rated current, power,
        // voltages, efficiency and losses are NOT NULL. Overload, reluctance, braking and mains
        // frequency values may be absent.
        builder.Property(x => x.RatedCurrent)
            .IsRequired();

        builder.Property(x => x.RatedCurrent4ReluctanceSystem)
            .IsRequired(false);

        builder.Property(x => x.LowOverloadCurrent)
            .IsRequired(false);

        builder.Property(x => x.HighOverloadCurrent)
            .IsRequired(false);

        builder.Property(x => x.RatedPower)
            .IsRequired();

        builder.Property(x => x.MaxCurrent)
            .IsRequired();

        builder.Property(x => x.RatedCurrentWoOverload)
            .IsRequired(false);

        builder.Property(x => x.ReferenceVoltage)
            .IsRequired();

        builder.Property(x => x.OutputVoltageWithoutPulseEdgeModulation)
            .IsRequired();

        builder.Property(x => x.OutputVoltageWithPulseEdgeModulation)
            .IsRequired(false);

        builder.Property(x => x.DcLinkVoltage)
            .IsRequired();

        builder.Property(x => x.MaxDcLinkVoltage)
            .IsRequired();

        builder.Property(x => x.DcLinkControlled)
            .IsRequired(false);

        builder.Property(x => x.Efficiency)
            .IsRequired();

        builder.Property(x => x.PowerLoss)
            .IsRequired();

        builder.Property(x => x.DcLinkCapacity)
            .IsRequired();

        builder.Property(x => x.MainsFrequency)
            .IsRequired(false);

        builder.Property(x => x.BrakingPowerMax)
            .IsRequired(false);

        builder.Property(x => x.BrakingPowerRated)
            .IsRequired(false);

        builder.Property(x => x.BrakingChopperCycleTime)
            .IsRequired(false);
    }

    /// <summary>
    /// Configures portfolio data owned type.
    /// </summary>
    /// <param name="builder">Owned navigation builder for PortfolioData</param>
    private void ConfigurePortfolioData(OwnedNavigationBuilder<FreqConvProductDb, FreqConvPortfolioDb> builder)
    {
        // In the portfolio section, only MachineEncoder, MotionControl, ControlMethod and
        // Installation must be present. All the other feature columns accept null.
        builder.Property(x => x.RegenerativeBrake)
            .IsRequired(false);

        builder.Property(x => x.MachineEncoder)
            .IsRequired();

        builder.Property(x => x.Fieldbus)
            .IsRequired(false);

        builder.Property(x => x.MotionControl)
            .IsRequired();

        builder.Property(x => x.SafetyFunctions)
            .IsRequired(false);

        builder.Property(x => x.ControlMethod)
            .IsRequired();

        builder.Property(x => x.Installation)
            .IsRequired();

        builder.Property(x => x.ReluctanceSystem)
            .IsRequired(false);

        builder.Property(x => x.Certificates)
            .IsRequired(false);

        // Failsafe is the last optional portfolio column. Any new section property also needs its
        // requiredness set here, or EF Core infers it from the property's type.
        builder.Property(x => x.Failsafe)
            .IsRequired(false);
    }
}
