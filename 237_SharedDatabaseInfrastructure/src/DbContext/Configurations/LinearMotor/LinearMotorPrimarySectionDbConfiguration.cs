/*
 * Maps the primary section entity onto its table for Entity Framework Core, with one row per order
 * number. Besides lengths and null rules for dimensions, electrical values and two air-gap
 * derating curves, it sets two relationships keyed on the order number. One is one-to-many to the
 * operational rows and the other is optional one-to-one to a water-cooling row. An operational
 * row's order number, the first part of its key, must name an existing section.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.DbContext.Converters;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.LinearMotor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.LinearMotor
{
    internal class LinearMotorPrimarySectionDbConfiguration : IEntityTypeConfiguration<LinearMotorPrimarySectionDb>
    {
        /// <summary>
        /// Configure the entity
        /// </summary>
        /// <param name="builder">The entity type builder</param>
        public void Configure(EntityTypeBuilder<LinearMotorPrimarySectionDb> builder)
        {
            builder.ToTable("LinearMotor.PrimarySection");

            // This is a single-column key, unlike the operational table's three-part key.
            builder.HasKey(x => x.OrderNumber);

            builder.Property(x => x.OrderNumber)
                .HasMaxLength(16);

            builder.Property(x => x.SeriesId)
                .IsRequired();

            builder.Property(x => x.SeriesName)
                .HasMaxLength(256)
                .IsRequired();

            // This column is required and capped at 16 characters, the same cap as the
            // order-number columns. SecondarySectionExt has the same cap but may be null.
            builder.Property(x => x.SecondarySection)
                .HasMaxLength(16)
                .IsRequired();

            builder.Property(x => x.SecondarySectionExt)
                .HasMaxLength(16)
                .IsRequired(false);

            builder.Property(x => x.Mass)
                .IsRequired();

            builder.Property(x => x.LengthActive)
                .IsRequired();

            builder.Property(x => x.Length)
                .IsRequired();

            builder.Property(x => x.Width)
                .IsRequired();

            builder.Property(x => x.Height)
                .IsRequired();

            builder.Property(x => x.MinimalDistanceForJanus)
                .IsRequired();

            builder.Property(x => x.AirGap)
                .IsRequired();

            builder.Property(x => x.AirGapOffsetCover)
                .IsRequired(false);

            builder.Property(x => x.VoltageConstant)
                .IsRequired();

            builder.Property(x => x.StrandResistanceCold)
                .IsRequired();

            builder.Property(x => x.RotatingFieldInductanceTransverse)
                .IsRequired();

            builder.Property(x => x.RotatingFieldInductanceLongitudinal)
                .IsRequired();

            builder.Property(x => x.InductanceOfSeriesReactor)
                .IsRequired();

            builder.Property(x => x.PowerLossIron)
                .IsRequired();

            builder.Property(x => x.AltitudeMax)
                .IsRequired();

            builder.Property(x => x.TemperatureMax)
                .IsRequired();

            // Each air-gap derating curve passes through Curve2DConverter into one non-null
            // column, whereas the operational force curve uses the 3D converter.
            builder.Property(x => x.DeratingAirGapAttractionForce)
                .HasConversion(new Curve2DConverter())
                .IsRequired();

            builder.Property(x => x.DeratingAirGapMotorForce)
                .HasConversion(new Curve2DConverter())
                .IsRequired();

            builder.Property(x => x.Version)
                .HasMaxLength(256);

            builder.Property(x => x.Certificates)
                .IsRequired(false);

            // WithOne() is given no navigation, so an operational row has no property leading back
            // to its section; the link exists only through OrderNumber.
            builder.HasMany(x => x.Operational)
                .WithOne()
                .HasForeignKey(op => op.OrderNumber);

            // The foreign key sits on the water-cooling entity, so that row carries the section's
            // order number. The relationship is marked not required, and a section may exist with
            // no water-cooling row.
            builder.HasOne(x => x.WaterCooling)
                .WithOne(w => w.PrimaryBasic)
                .HasForeignKey<LinearMotorWaterCoolingDb>(w => w.OrderNumber)
                .IsRequired(false);
        }
    }
}
