/*
 * Maps a drive-system row holding three order-number and short-option pairs, for the system, the
 * motor and the Fc part. Order numbers are required and capped at 16 characters; short options may
 * be null and are capped at 32.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

internal class DriveSystemComponentsDbConfiguration : IEntityTypeConfiguration<DriveSystemComponentsDb>
{
    public void Configure(EntityTypeBuilder<DriveSystemComponentsDb> builder)
    {
        builder.ToTable("Motor.DriveSystemComponents");

        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        //Drive System General
        builder.Property(x => x.OrderNumberSystem).HasMaxLength(16).IsRequired();
        builder.Property(x => x.ShortOptionsSystem).HasMaxLength(32).IsRequired(false);

        //Motor
        builder.Property(x => x.OrderNumberMotor).HasMaxLength(16).IsRequired();
        builder.Property(x => x.ShortOptionsMotor).HasMaxLength(32).IsRequired(false);

        //FC
        builder.Property(x => x.OrderNumberFc).HasMaxLength(16).IsRequired();
        builder.Property(x => x.ShortOptionsFc).HasMaxLength(32).IsRequired(false);

        // The anonymous member name ShortOptionsDriveSystem is ignored; EF Core indexes the
        // ShortOptionsSystem property after OrderNumberSystem, and the index is not unique.
        builder.HasIndex(x => new { x.OrderNumberSystem, ShortOptionsDriveSystem = x.ShortOptionsSystem });
    }
}
