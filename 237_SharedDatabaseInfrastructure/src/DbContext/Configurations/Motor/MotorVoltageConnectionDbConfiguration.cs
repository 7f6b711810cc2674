/*
 * Maps MotorVoltagesConnectionsDb to its table, making each voltage/frequency column, the two DC
 * columns and MotorFrequency required. The column list matches the poles-speed mapping except for
 * the added MotorFrequency. Properties not listed here follow EF Core conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

public class MotorVoltageConnectionDbConfiguration : IEntityTypeConfiguration<MotorVoltagesConnectionsDb>
{
    public void Configure(EntityTypeBuilder<MotorVoltagesConnectionsDb> builder)
    {
        // The single-argument ToTable uses the whole string, dot included, as the table name and
        // sets no schema.
        builder.ToTable("Motor.MotorVoltageConnection");

        builder.HasKey(x => x.Id);
        // The store assigns Id on insert.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        // Each IsRequired makes its column NOT NULL, so a null value is rejected when saving.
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
        // MotorFrequency is the extra column that the poles-speed mapping does not have.
        builder.Property(x => x.MotorFrequency).IsRequired();

        builder.Property(x => x.AvailableValue).IsRequired();
        builder.Property(x => x.DefaultValue).IsRequired();

        // A non-unique index led by SeriesId, so it serves lookups by series alone as well as by
        // series and available value.
        builder.HasIndex(x => new { x.SeriesId, x.AvailableValue });
    }
}
