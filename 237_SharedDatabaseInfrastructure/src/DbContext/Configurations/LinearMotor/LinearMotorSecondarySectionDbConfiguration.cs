/*
 * Maps the secondary section entity to its own table for Entity Framework Core, keyed by order
 * number alone. It declares no relationships, so nothing in this model configuration ties it to
 * the primary section or operational tables. Only column lengths and null rules are fixed here,
 * for its masses, lengths, widths, heights, pressure drops and cooling-profile values.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.LinearMotor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.LinearMotor
{
    internal class LinearMotorSecondarySectionDbConfiguration : IEntityTypeConfiguration<LinearMotorSecondarySectionDb>
    {
        /// <summary>
        /// Configure the entity
        /// </summary>
        /// <param name="builder">The entity type builder</param>
        public void Configure(EntityTypeBuilder<LinearMotorSecondarySectionDb> builder)
        {
            builder.ToTable("LinearMotor.SecondarySection");

            // One row per order number. The key column is capped at 16 characters, like the
            // order-number columns of the other linear motor tables.
            builder.HasKey(x => x.OrderNumber);

            builder.Property(x => x.OrderNumber)
                .HasMaxLength(16);

            builder.Property(x => x.SecondarySectionType)
                .IsRequired();

            // IsRequired makes each of these numeric columns non-null in the table; for a value
            // type that cannot hold null, the call adds nothing.
            builder.Property(x => x.CoolingProfileCount)
                .IsRequired();

            builder.Property(x => x.PolePitch)
                .IsRequired();

            builder.Property(x => x.Mass)
                .IsRequired();

            builder.Property(x => x.MassCoolingProfilesProportional)
                .IsRequired();

            builder.Property(x => x.MassContinuousCoverProportional)
                .IsRequired();

            builder.Property(x => x.MassSegmentedCoverProportional)
                .IsRequired();

            builder.Property(x => x.MassEndpieceContinuousCover)
                .IsRequired();

            builder.Property(x => x.MassEndpieceParallelCooling)
                .IsRequired();

            builder.Property(x => x.MassEndpieceSingleSidedCooling)
                .IsRequired();

            builder.Property(x => x.Length)
                .IsRequired();

            builder.Property(x => x.LengthEndpieceContinuousCover)
                .IsRequired();

            builder.Property(x => x.LengthEndpieceParallelCooling)
                .IsRequired();

            // This is the only column in this table allowed to be null, so a secondary section may
            // lack a single-sided cooling endpiece length while its other endpiece lengths stay
            // required.
            builder.Property(x => x.LengthEndpieceSingleSidedCooling)
                .IsRequired(false);

            builder.Property(x => x.Width)
                .IsRequired();

            builder.Property(x => x.WidthWithCoolingProfiles)
                .IsRequired();

            builder.Property(x => x.Heigth)
                .IsRequired();

            builder.Property(x => x.HeigthWithCoolingProfiles)
                .IsRequired();

            builder.Property(x => x.MaxDissipatedThermalOutputCoolingProfile)
                .IsRequired();

            builder.Property(x => x.PressureDropPerMeterCoolingProfile)
                .IsRequired();

            builder.Property(x => x.PressureDropCouplingPoint)
                .IsRequired();

            builder.Property(x => x.PressureDropCombiDistributer)
                .IsRequired();

            builder.Property(x => x.PressureDropCombiAdapter)
                .IsRequired();

            builder.Property(x => x.PressureDropCombiEndPiece)
                .IsRequired();

            builder.Property(x => x.FlowRateCoolingProfile)
                .IsRequired();
        }
    }
}
