/*
 * Maps the motor reactor entity to its table: a generated key, a required order number, series
 * name and rated current, and optional short options, width, height and depth.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter
{
    /// <summary>
    /// <see cref="IEntityTypeConfiguration{TEntity}"/> configuration for MotorReactorDb.
    /// </summary>
#pragma warning disable CA1812
    public class MotorReactorDbConfiguration : IEntityTypeConfiguration<MotorReactorDb>
    {
        #region Implementations of IEntityTypeConfiguration<MotorReactorDb>

        /// <inheritdoc/>
        public void Configure(EntityTypeBuilder<MotorReactorDb> builder)
        {
            // Without a schema argument, the dotted string is taken whole as the table name.
            builder.ToTable("FrequencyConverter.MotorReactors");

            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).ValueGeneratedOnAdd();

            builder.Property(x => x.OrderNumber).IsRequired();
            builder.Property(x => x.ShortOptions).HasMaxLength(32).IsRequired(false);
            // SeriesName is required and limited to 256 characters, the same limit the motor
            // module mapping uses.
            builder.Property(x => x.SeriesName).HasMaxLength(256).IsRequired();

            builder.Property(x => x.RatedCurrent).IsRequired();

            // The dimensions are nullable, so a reactor can be stored without its size.
            builder.Property(x => x.Width).IsRequired(false);
            builder.Property(x => x.Height).IsRequired(false);
            builder.Property(x => x.Depth).IsRequired(false);
        }

        #endregion Implementations of IEntityTypeConfiguration<MotorReactorDb>
    }
}
