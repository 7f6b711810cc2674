/*
 * Maps the distinct gearbox series entity to its table with a generated key, a required series id
 * and a required name of at most 256 characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

public class DistinctGearSeriesInfoDbConfiguration : IEntityTypeConfiguration<DistinctGearboxSeriesInfoDb>
{
    public void Configure(EntityTypeBuilder<DistinctGearboxSeriesInfoDb> builder)
    {
        builder.ToTable("Motor.DistinctGearboxSeriesInfo");

        builder.HasKey(x => x.Id);
        // The database fills Id on insert.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        builder.Property(x => x.SeriesId).IsRequired();
        builder.Property(x => x.SeriesName).HasMaxLength(256).IsRequired();
    }
}
