/*
 * Maps LineModuleDb to its table for EF Core. Configure names the table, gives it a
 * database-generated Id key and sets which columns may hold NULL and how long the text columns may
 * be. It stores the power factor and ambient condition curves as strings through the curve
 * converters and indexes SeriesId. These rules are applied once, when the model is built; they
 * shape the schema, and the database enforces them when rows are saved.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.DbContext.Converters;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

internal class LineModuleDbConfiguration : IEntityTypeConfiguration<LineModuleDb>
{
    public void Configure(EntityTypeBuilder<LineModuleDb> builder)
    {
        builder.ToTable("FrequencyConverter.LineModules");
        builder.HasKey(x => x.Id);

        // The database assigns Id when a row is inserted, so callers add new entities without
        // setting it.
        builder.Property(x => x.Id)
            .ValueGeneratedOnAdd();

        builder.Property(x => x.OrderNumber)
            .IsRequired();

        // ShortOptions may be NULL and holds at most 32 characters. The text limits here and below
        // set the column width, so a longer value cannot be stored.
        builder.Property(x => x.ShortOptions)
            .HasMaxLength(32)
            .IsRequired(false);

        builder.Property(x => x.SeriesId)
            .IsRequired();

        builder.Property(x => x.SeriesName)
            .HasMaxLength(256)
            .IsRequired();

        builder.Property(x => x.SeriesNameShort)
            .HasMaxLength(256)
            .IsRequired();

        builder.Property(x => x.ProductId)
            .IsRequired();

        builder.Property(x => x.ProductDescription)
            .HasMaxLength(256)
            .IsRequired();

        builder.Property(x => x.TypeOfConstruction)
            .HasMaxLength(20)
            .IsRequired();

        builder.Property(x => x.FrameSize)
            .HasMaxLength(3)
            .IsRequired();

        builder.Property(x => x.CoolingMethod)
            .IsRequired();

        // Width, Height and Depth are optional, so their properties must be nullable types; EF
        // Core refuses to build a model that marks a non-nullable value type as optional.
        builder.Property(x => x.Width)
            .IsRequired(false);

        builder.Property(x => x.Height)
            .IsRequired(false);

        builder.Property(x => x.Depth)
            .IsRequired(false);

        builder.Property(x => x.MinSupplyVoltage)
            .IsRequired();

        builder.Property(x => x.MaxSupplyVoltage)
            .IsRequired();

        builder.Property(x => x.MinSupplyFrequency)
            .IsRequired();

        builder.Property(x => x.MaxSupplyFrequency)
            .IsRequired();

        builder.Property(x => x.RatedPower)
            .IsRequired();

        builder.Property(x => x.MaxPower)
            .IsRequired();

        builder.Property(x => x.PowerLoss)
            .IsRequired();

        builder.Property(x => x.Efficiency)
            .IsRequired();

        builder.Property(x => x.LoadType)
            .HasMaxLength(10)
            .IsRequired();

        builder.Property(x => x.PowerLoss)
            .IsRequired();

        builder.Property(x => x.DcLinkCapacity)
            .IsRequired();

        builder.Property(x => x.DcLinkCapacity400V50Hz)
            .IsRequired(false);

        builder.Property(x => x.DcLinkCapacity480V60Hz)
            .IsRequired(false);

        builder.Property(x => x.MaxCableLengthShielded)
            .IsRequired();

        builder.Property(x => x.MaxAltitude)
            .IsRequired();

        builder.Property(x => x.MaxAmbientTemperature)
            .IsRequired();

        builder.Property(x => x.MaxDcLinkVoltage)
            .IsRequired(false);

        // The curve is converted to a string column. Because this one is required, an entity whose
        // curve is null fails on insert instead of being stored as NULL.
        builder.Property(x => x.RatedPowerFactorVoltage)
            .HasConversion<string>(new Curve2DConverter())
            .IsRequired();

        builder.Property(x => x.MaxPowerFactorVoltage)
            .HasConversion<string>(new Curve2DConverter())
            .IsRequired();

        // Unlike the two voltage curves, this value goes through Curve3DConverter, so its column
        // holds whatever string that converter produces rather than the Curve2DConverter form.
        builder.Property(x => x.AmbientConditionFactorCurrent)
            .HasConversion<string>(new Curve3DConverter())
            .IsRequired();

        builder.Property(x => x.CurrentCarryingCapacity24V)
            .IsRequired(false);

        builder.Property(x => x.ElectronicsCurrentConsumption24V)
            .IsRequired();

        builder.Property(x => x.DriveCliqCompatible)
            .IsRequired();

        builder.Property(x => x.IsMoveable)
            .IsRequired();

        builder.Property(x => x.ConnectableSides)
            .IsRequired();

        builder.Property(x => x.DcLinkCapacity400V500V1Res8Percent)
            .IsRequired(false);

        builder.Property(x => x.DcLinkCapacity480V690V1Res4Percent)
            .IsRequired(false);

        builder.Property(x => x.DcLinkCapacity400V500V2Res8Percent)
            .IsRequired(false);

        builder.Property(x => x.DcLinkCapacity480V690V2Res4Percent)
            .IsRequired(false);

        builder.Property(x => x.DcLinkCapacity400V500V3Res8Percent)
            .IsRequired(false);

        builder.Property(x => x.DcLinkCapacity400V690V3Res4Percent)
            .IsRequired(false);

        builder.Property(x => x.DcLinkCurrentCarryingCapacity)
            .IsRequired(false);

        builder.Property(x => x.MaxParallel)
            .IsRequired();

        // The parallel power factor curve is the only optional curve here; a null value is written
        // as NULL without calling the converter.
        builder.Property(x => x.PowerFactorPallelLineModule)
            .HasConversion<string>(new Curve2DConverter())
            .IsRequired(false);

        builder.Property(x => x.TransformerWindings)
            .IsRequired();

        // The index is non-unique, so many line modules may share one SeriesId while lookups by
        // series avoid a full table scan.
        builder.HasIndex(x => x.SeriesId);
    }
}
