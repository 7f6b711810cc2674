/*
 * Maps the motor module limitation entity to its table: a key generated on add, a required order
 * number, optional short options of up to 32 characters, and two optional columns for a
 * non-supported function module and a non-supported terminal module.
 */
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter
{
#pragma warning disable CA1812
    internal class MotorModuleLimitationDbConfiguration : IEntityTypeConfiguration<MotorModuleLimitationDb>
    {
        #region Implementations of IEntityTypeConfiguration<MotorModuleLimitationDb>

        /// <inheritdoc/>
        public void Configure(EntityTypeBuilder<MotorModuleLimitationDb> builder)
        {
            builder.ToTable("FrequencyConverter.MotorModuleLimitations");

            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).ValueGeneratedOnAdd();

            builder.Property(x => x.OrderNumber).IsRequired();
            builder.Property(x => x.ShortOptions).HasMaxLength(32).IsRequired(false);

            // Both columns are nullable, so a row may set either limitation, both or neither.
            builder.Property(x => x.NonSupportedFunctionModule).IsRequired(false);
            builder.Property(x => x.NonSupportedTerminalModule).IsRequired(false);
        }

        #endregion Implementations of IEntityTypeConfiguration<MotorModuleLimitationDb>
    }
}
