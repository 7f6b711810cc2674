/*
 * Maps the low output frequency derating entity to its table: a key generated on add, three
 * required columns, optional overload-duration bounds and an optional synchronous-motor flag, and
 * five optional derating curves, one per pulse-frequency band, each passed through
 * Curve2DConverter when saved and loaded.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.DbContext.Converters;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter
{
#pragma warning disable CA1812
    internal class LowOutputFrequencyDeratingDbConfiguration : IEntityTypeConfiguration<LowOutputFrequencyDeratingDb>
    {
        #region Implementations of IEntityTypeConfiguration<LowOutputFrequencyDeratingDb>

        /// <inheritdoc/>
        public void Configure(EntityTypeBuilder<LowOutputFrequencyDeratingDb> builder)
        {
            // No schema argument is given, so the whole string, dot included, is used as the table
            // name.
            builder.ToTable("FrequencyConverter.LowOutputFrequencyDerating");

            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).ValueGeneratedOnAdd();

            builder.Property(x => x.IgbtType).IsRequired();
            builder.Property(x => x.OccurrencePercentageGreaterThan).IsRequired();
            builder.Property(x => x.IsOverload).IsRequired();
            // IsRequired(false) is only accepted for nullable property types, so either duration
            // bound may be stored as NULL.
            builder.Property(x => x.OverloadDurationFrom).IsRequired(false);
            builder.Property(x => x.OverloadDurationTo).IsRequired(false);


            // EF Core does not call a value converter for null, so a missing curve is written as
            // NULL and read back as null.
            builder.Property(x => x.DeratingFrequencyFactor_1_25kHz)
                   .HasConversion(new Curve2DConverter())
                   .IsRequired(false);

            builder.Property(x => x.DeratingFrequencyFactor_2_0kHz)
                   .HasConversion(new Curve2DConverter())
                   .IsRequired(false);

            builder.Property(x => x.DeratingFrequencyFactor_2_5kHz)
                   .HasConversion(new Curve2DConverter())
                   .IsRequired(false);

            builder.Property(x => x.IsSynchronousMotor).IsRequired(false);

            builder.Property(x => x.DeratingFrequencyFactor_4_0kHz)
                   .HasConversion(new Curve2DConverter())
                   .IsRequired(false);

            builder.Property(x => x.DeratingFrequencyFactor_4_0_plus_kHz)
                   .HasConversion(new Curve2DConverter())
                   .IsRequired(false);
        }

        #endregion Implementations of IEntityTypeConfiguration<LowOutputFrequencyDeratingDb>
    }
}
