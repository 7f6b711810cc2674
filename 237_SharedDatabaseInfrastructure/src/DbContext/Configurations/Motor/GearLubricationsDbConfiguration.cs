/*
 * Maps the gear lubrication entity to the table "Motor.GearLubrications", with a
 * database-generated Id, three required columns and a composite index on series and available
 * value.
 */
namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

public class GearLubricationsDbConfiguration : IEntityTypeConfiguration<GearLubricationsDb>
{
    public void Configure(EntityTypeBuilder<GearLubricationsDb> builder)
    {
        _ = builder.ToTable("Motor.GearLubrications");

        _ = builder.HasKey(x => x.Id);
        _ = builder.Property(x => x.Id).ValueGeneratedOnAdd();

        // Properties
        _ = builder.Property(x => x.SeriesId).IsRequired();
        _ = builder.Property(x => x.AvailableValue).IsRequired();
        _ = builder.Property(x => x.DefaultValue).IsRequired();
        // The index leads with SeriesId, so queries filtering on SeriesId alone can use it as well
        // as those filtering on both columns.
        _ = builder.HasIndex(x => new { x.SeriesId, x.AvailableValue });
    }
}
