/*
 * Maps the control unit entity to one table: InternalId is the key, the listed columns are NOT
 * NULL, text columns have length caps, SeriesId is indexed and the link to CPU combinations is
 * declared. CpuCombinationDbConfiguration configures the same link from the other end and supplies
 * the CuId foreign key, and EF Core merges both into one relationship, so both sides must stay
 * consistent.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

internal class ControlUnitDbConfiguration : IEntityTypeConfiguration<ControlUnitDb>
{
    public void Configure(EntityTypeBuilder<ControlUnitDb> builder)
    {
        // The dot is part of the table name, not a schema, because ToTable with one argument
        // leaves the schema at the model default.
        builder.ToTable("FrequencyConverter.ControlUnits");

        builder.HasKey(x => x.InternalId);

        builder.Property(x => x.InternalId).IsRequired();

        builder.Property(x => x.OrderNumber).IsRequired();

        builder.Property(x => x.ShortOptions).HasMaxLength(32).IsRequired(false);

        builder.Property(x => x.SeriesId).IsRequired();

        builder.Property(x => x.SeriesName).HasMaxLength(256).IsRequired();

        // A bare Property call only adds the member to the model, and whether its column allows
        // null follows from its CLR type.
        builder.Property(x => x.Generation);

        builder.Property(x => x.CuType).IsRequired();

        builder.Property(x => x.ElectronicsCurrentConsumption24V);

        builder.Property(x => x.RatedPowerLoss);

        builder.Property(x => x.TemperatureSensorInputs).IsRequired();

        builder.Property(x => x.MotionControlMaxAxes);

        builder.Property(x => x.Width);

        builder.Property(x => x.Height);

        builder.Property(x => x.Depth);

        builder.Property(x => x.DISockets).IsRequired();

        builder.Property(x => x.DOSockets).IsRequired();

        builder.Property(x => x.DIOSockets).IsRequired();

        builder.Property(x => x.AISockets).IsRequired();

        builder.Property(x => x.AOSockets).IsRequired();

        builder.Property(x => x.FDISockets).IsRequired();

        builder.Property(x => x.FDOSockets).IsRequired();

        builder.Property(x => x.Name).HasMaxLength(256).IsRequired();

        builder.Property(x => x.StartUtlization).IsRequired();

        builder.Property(x => x.AdditionalUtlization).IsRequired();

        builder.Property(x => x.UtilizationFactor).IsRequired();

        builder.Property(x => x.Default).IsRequired();

        builder.Property(x => x.HasConfig).IsRequired();

        builder.Property(x => x.MaxAxesWithoutPerformanceExtensionUF);

        builder.Property(x => x.MaxAxesWithoutPerformanceExtensionServo);

        builder.Property(x => x.MaxAxesWithoutPerformanceExtensionVector);

        builder.Property(x => x.MaxTerminalModuleWithCombi).IsRequired();

        builder.Property(x => x.MaxTerminalModuleWithoutCombi).IsRequired();

        builder.Property(x => x.MaxHubModuleWithCombi).IsRequired();

        builder.Property(x => x.MaxHubModuleWithoutCombi).IsRequired();

        builder.Property(x => x.IsOtherDriveObjectWithCombiEnabled).IsRequired();

        // The index is not unique, so many control units can share a series, and queries filtered
        // by SeriesId can use it.
        builder.HasIndex(x => x.SeriesId);

        // The foreign key CuId is declared in CpuCombinationDbConfiguration and points at
        // InternalId, the primary key set above.
        builder.HasMany(x => x.CpuCombinations).WithOne(x => x.Cu);
    }
}
