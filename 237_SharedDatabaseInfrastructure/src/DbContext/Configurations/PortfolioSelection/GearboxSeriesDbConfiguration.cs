/*
 * Maps gearbox series to a table keyed by an Id the application supplies, with length-limited text
 * columns, nullable manufacturer and planetary columns, and required explosion-protection columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;

namespace Shared.Database.Infrastructure.DbContext.Configurations.PortfolioSelection;

internal class GearboxSeriesDbConfiguration : IEntityTypeConfiguration<GearboxSeriesDb>
{
    public void Configure(EntityTypeBuilder<GearboxSeriesDb> builder)
    {
        builder.ToTable("PortfolioSelection.GearboxSeries");

        builder.HasKey(c => c.Id);

        // Nothing is generated for the key, so each insert must carry its own Id or the default
        // value is written as the key.
        builder.Property(c => c.Id)
               .ValueGeneratedNever();

        builder.Property(c => c.Description)
               .HasMaxLength(256);

        builder.Property(c => c.Image)
               .HasMaxLength(256);

        builder.Property(c => c.IsSiemens)
               .IsRequired(true);

        // At this point the column is only marked nullable; the second call further down adds its
        // length limit.
        builder.Property(c => c.ManufacturerName)
               .IsRequired(false);

        builder.Property(c => c.PlanetaryCategory)
               .IsRequired(false);

        builder.Property(c => c.PlanetaryInstallation)
               .IsRequired(false);

        // Each planetary rating column may hold null, so a row can leave any of them unset.
        builder.Property(c => c.PlanetaryRatingOutputTorque)
               .IsRequired(false);

        builder.Property(c => c.PlanetaryRatingBacklash)
               .IsRequired(false);

        builder.Property(c => c.PlanetaryRatingBearingLoad)
               .IsRequired(false);

        builder.Property(c => c.PlanetaryRatingTorsionalStiffness)
               .IsRequired(false);

        builder.Property(c => c.PlanetaryRatingPrice)
               .IsRequired(false);

        builder.Property(c => c.PlanetaryProductOrder)
               .IsRequired(false);

        builder.Property(c => c.ExplosionProtectionGas)
               .IsRequired(true);

        builder.Property(c => c.ExplosionProtectionDust)
               .IsRequired(true);

        // This call reopens the manufacturer property, and EF adds the 256 limit to the earlier
        // setting; the repeated required flag below changes nothing.
        builder.Property(c => c.ManufacturerName)
               .HasMaxLength(256)
               .IsRequired(false);

        builder.Property(gb => gb.IsSiemens)
               .IsRequired(true);
    }
}
