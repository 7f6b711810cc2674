/*
 * Maps the motor module entity to its table, setting for each property whether its column may be
 * NULL and, for strings, its maximum length. Scalar ratings map directly. The three 2D factor
 * curves go through Curve2DConverter and the ambient-condition factor goes through
 * Curve3DConverter. A non-unique index on SeriesId speeds lookups of the modules in one series.
 */
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.DbContext.Converters;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter
{
#pragma warning disable CA1812
    internal class MotorModuleDbConfiguration : IEntityTypeConfiguration<MotorModuleDb>
    {
        #region Implementations of IEntityTypeConfiguration<MotorModuleDb>

        /// <inheritdoc/>
        public void Configure(EntityTypeBuilder<MotorModuleDb> builder)
        {
            builder.ToTable("FrequencyConverter.MotorModules");

            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).ValueGeneratedOnAdd();

            builder.Property(x => x.OrderNumber).IsRequired();
            // The 32-character limit sizes the column, and NULL is allowed, so a module may have
            // no short options.
            builder.Property(x => x.ShortOptions).HasMaxLength(32).IsRequired(false);

            builder.Property(x => x.SeriesId).IsRequired();
            // SeriesName and SeriesNameShort share the 256-character limit, while SeriesType is
            // bounded to 10 characters by its column size.
            builder.Property(x => x.SeriesName).HasMaxLength(256).IsRequired();
            builder.Property(x => x.SeriesNameShort).HasMaxLength(256).IsRequired();
            builder.Property(x => x.SeriesType).HasMaxLength(10).IsRequired();

            builder.Property(x => x.Mode).HasMaxLength(4).IsRequired(false);

            builder.Property(x => x.ProductDescription).HasMaxLength(256).IsRequired();

            builder.Property(x => x.TypeOfConstruction).HasMaxLength(20).IsRequired();
            builder.Property(x => x.LoadType).HasMaxLength(10).IsRequired();
            // FrameSize holds at most one character, so a value such as "A" fits but "AB" exceeds
            // the column.
            builder.Property(x => x.FrameSize).HasMaxLength(1).IsRequired();
            builder.Property(x => x.CoolingMethod).IsRequired();

            // All three dimensions are optional, which needs nullable property types, so unknown
            // measurements are stored as NULL.
            builder.Property(x => x.Width).IsRequired(false);
            builder.Property(x => x.Height).IsRequired(false);
            builder.Property(x => x.Depth).IsRequired(false);

            builder.Property(x => x.RatedCurrent).IsRequired();
            // Only the rated and maximum currents are mandatory; the current without overload and
            // the low and high overload currents may be NULL.
            builder.Property(x => x.RatedCurrentWoOverload).IsRequired(false);
            builder.Property(x => x.MaxCurrent).IsRequired();
            builder.Property(x => x.LowOverloadCurrent).IsRequired(false);
            builder.Property(x => x.HighOverloadCurrent).IsRequired(false);

            builder.Property(x => x.MaxPulseFrequency).IsRequired();
            builder.Property(x => x.MaxPulseFrequencyServo).IsRequired();
            builder.Property(x => x.Efficiency).IsRequired();
            builder.Property(x => x.PowerLoss).IsRequired();
            builder.Property(x => x.RatedPower).IsRequired();

            builder.Property(x => x.DcLinkCapacity).IsRequired();
            builder.Property(x => x.MaxAltitude).IsRequired();

            builder.Property(x => x.MaxAmbientTemperature).IsRequired();

            builder.Property(x => x.MaxDcLinkVoltage).IsRequired(false);

            // This is the only required curve and the only one using the 3D converter, so every
            // module row must carry it.
            builder.Property(x => x.AmbientConditionFactorCurrent)
                   .HasConversion(new Curve3DConverter())
                   .IsRequired();

            // These 2D curves are optional; a null curve is stored as NULL without reaching the
            // converter.
            builder.Property(x => x.PulseFrequencyFactorContinuousCurrent)
                   .HasConversion(new Curve2DConverter())
                   .IsRequired(false);

            builder.Property(x => x.OutputFrequencyFactorCurrent)
                   .HasConversion(new Curve2DConverter())
                   .IsRequired(false);

            builder.Property(x => x.DcLinkCurrent).IsRequired(false);
            builder.Property(x => x.DcLinkCurrentCarryingCapacity).IsRequired(false);
            builder.Property(x => x.CurrentCarryingCapacity24V).IsRequired(false);
            builder.Property(x => x.ElectronicsCurrentConsumption24V).IsRequired();

            // The 2.5 kHz output-frequency curve has its own column and is converted like the
            // other 2D curves.
            builder.Property(x => x.OutputFrequencyFactorCurrent_2_5kHz)
                   .HasConversion(new Curve2DConverter())
                   .IsRequired(false);

            builder.Property(x => x.SupportsVPM).IsRequired(false);

            builder.Property(x => x.IgbtType).IsRequired();
            builder.Property(x => x.ThermalTimeConstant).IsRequired(false);

            // The index is not unique, so many modules can share one SeriesId.
            builder.HasIndex(x => x.SeriesId);
        }

        #endregion Implementations of IEntityTypeConfiguration<MotorModuleDb>
    }
}
