/*
 * Maps the distinct motor series entity to its table the same way as the gearbox series mapping:
 * generated key, required series id and a required name up to 256 characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

public class DistinctMotorSeriesInfoDbConfiguration : IEntityTypeConfiguration<DistinctMotorSeriesInfoDb>
{
    public void Configure(EntityTypeBuilder<DistinctMotorSeriesInfoDb> builder)
    {
        builder.ToTable("Motor.DistinctMotorSeriesInfo");

        builder.HasKey(x => x.Id);
        // Id is supplied by the store on insert.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        builder.Property(x => x.SeriesId).IsRequired();
        builder.Property(x => x.SeriesName).HasMaxLength(256).IsRequired();
    }
}
