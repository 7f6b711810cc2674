/*
 * Maps the MotorPolesSpeedsDb entity to its table with the EF Core fluent API, marking every
 * listed column as non-nullable. The voltage and frequency columns plus the DC columns are
 * configured one by one, so a property added to the entity falls back to EF Core conventions
 * unless it is listed here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

public class MotorPolesSpeedDbConfiguration : IEntityTypeConfiguration<MotorPolesSpeedsDb>
{
    public void Configure(EntityTypeBuilder<MotorPolesSpeedsDb> builder)
    {
        // The single-argument ToTable takes the whole string, dot included, as the table name and
        // sets no schema.
        builder.ToTable("Motor.MotorPolesSpeed");

        builder.HasKey(x => x.Id);
        // The store generates Id when a row is inserted, so new entities can leave it unset.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        // IsRequired makes each column NOT NULL, so saving a null value fails in the database.
        builder.Property(x => x.SeriesId).IsRequired();
        builder.Property(x => x.At1Ac230V50Hz).IsRequired();
        builder.Property(x => x.At3Ac230V50Hz).IsRequired();
        builder.Property(x => x.At3Ac380V50Hz).IsRequired();
        builder.Property(x => x.At3Ac400V50Hz).IsRequired();
        builder.Property(x => x.At3Ac415V50Hz).IsRequired();
        builder.Property(x => x.At3Ac480V50Hz).IsRequired();
        builder.Property(x => x.At3Ac500V50Hz).IsRequired();
        builder.Property(x => x.At3Ac690V50Hz).IsRequired();
        builder.Property(x => x.At1Ac240V60Hz).IsRequired();
        builder.Property(x => x.At3Ac240V60Hz).IsRequired();
        builder.Property(x => x.At3Ac380V60Hz).IsRequired();
        builder.Property(x => x.At3Ac400V60Hz).IsRequired();
        builder.Property(x => x.At3Ac440V60Hz).IsRequired();
        builder.Property(x => x.At3Ac460V60Hz).IsRequired();
        builder.Property(x => x.At3Ac480V60Hz).IsRequired();
        builder.Property(x => x.At3Ac600V60Hz).IsRequired();
        builder.Property(x => x.At3Ac690V60Hz).IsRequired();
        builder.Property(x => x.At24V_DC).IsRequired();
        builder.Property(x => x.At48V_DC).IsRequired();

        builder.Property(x => x.AvailableValue).IsRequired();
        builder.Property(x => x.DefaultValue).IsRequired();

        // A non-unique composite index with SeriesId first, so it also serves queries that filter
        // on SeriesId alone.
        builder.HasIndex(x => new { x.SeriesId, x.AvailableValue });
    }
}
