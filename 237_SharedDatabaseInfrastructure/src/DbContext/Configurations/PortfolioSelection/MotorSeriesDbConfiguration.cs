/*
 * Maps motor series to a table keyed by an Id the application supplies. Flags, current handling,
 * explosion-protection maxima and SIL level are required, while the power range, supply systems
 * and parallel-motor limits stay nullable. Type gets an index for lookups.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;

namespace Shared.Database.Infrastructure.DbContext.Configurations.PortfolioSelection;

#nullable disable

internal class MotorSeriesDbConfiguration: IEntityTypeConfiguration<MotorSeriesDb>
{
    public void Configure(
        EntityTypeBuilder<MotorSeriesDb> builder)
    {
        builder.ToTable("PortfolioSelection.MotorSeries");

        builder.HasKey(x => x.Id);

        builder.Property(x => x.Id)
               .ValueGeneratedNever();

        builder.Property(x => x.Description)
               .HasMaxLength(256);

        // IsRequired() with no argument means required, the same as the IsRequired(true) used
        // elsewhere.
        builder.Property(x => x.IsSiemens)
               .IsRequired();

        builder.Property(x => x.ManufacturerName)
               .HasMaxLength(256)
               .IsRequired(false);

        builder.Property(x => x.CurrentCalculationHandling)
               .IsRequired();

        builder.Property(x => x.GearboxCoupling)
               .IsRequired(false);

        builder.Property(x => x.MaxExplosionProtectionGas)
               .IsRequired();

        builder.Property(x => x.MaxExplosionProtectionDust)
               .IsRequired();

        builder.Property(x => x.Certificates)
               .IsRequired(false);

        // Both ends of the rated power range may be null independently, so a row can hold only a
        // minimum, only a maximum or neither.
        builder.Property(x => x.RatedPowerMin)
               .IsRequired(false);

        builder.Property(x => x.RatedPowerMax)
               .IsRequired(false);

        builder.Property(x => x.DimApproach)
               .IsRequired(false);

        builder.Property(x => x.SupplySystems)
               .IsRequired(false);

        builder.Property(x => x.MaxNumberParallelMotorsVf)
               .IsRequired(false);

        builder.Property(x => x.MaxNumberParallelMotorsVector)
               .IsRequired(false);

        builder.Property(x => x.MaxNumberParallelMotorsServo)
               .IsRequired(false);

        builder.Property(x => x.MaxNumberParallelMotorsIsWarning)
               .IsRequired(false);

        builder.Property(x => x.IsPartOfIntegrated)
               .IsRequired();

        builder.Property(x => x.MaxSILLevel)
               .IsRequired();

        // This is a plain non-unique index, so many series may share one Type value.
        builder.HasIndex(f => f.Type);
    }
}
