/*
 * Configures the shared base of motor operational entities: key, identifying references,
 * electrical and mechanical ratings, interpolation settings and the link to curves. With
 * table-per-concrete-type mapping, these column rules are repeated in the table of each concrete
 * derived type instead of being stored in a base table. The relationship to curves is declared
 * once here, so every derived type inherits it, with OperationalId as the foreign key on the curve
 * side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

/// <summary>
/// Configuration for <see cref="MotorOperationalDbBase"/>
/// </summary>
public class MotorOperationalDbBaseConfiguration : IEntityTypeConfiguration<MotorOperationalDbBase>
{
    public void Configure(EntityTypeBuilder<MotorOperationalDbBase> builder)
    {
        // No table is named in this class. Under TPC, key values must stay unique across all
        // concrete tables, because queries on the base type combine their rows.
        builder.UseTpcMappingStrategy();

        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        builder.Property(x => x.OrderNumberRef).IsRequired();
        builder.Property(x => x.ShortOptionsRef).IsRequired(false);
        builder.Property(x => x.FreqConvSeriesId).IsRequired(false);
        builder.Property(x => x.Connection).IsRequired();
        builder.Property(x => x.PulseFrequency).IsRequired(false);
        builder.Property(x => x.ReferenceVoltage).IsRequired();
        builder.Property(x => x.OperationalOrderNumber).IsRequired(false);
        builder.Property(x => x.OperationalShortOptions).IsRequired(false);
        builder.Property(x => x.OperationalExtensionTexts).IsRequired(false);

        // Ident is the only length-capped column in this mapping, limited to 100 characters at the
        // database.
        builder.Property(x => x.Ident).IsRequired().HasMaxLength(100);
        builder.Property(x => x.MinVoltage).IsRequired();
        builder.Property(x => x.MaxVoltage).IsRequired();
        builder.Property(x => x.MaxDcLinkVoltage).IsRequired();
        builder.Property(x => x.RatedPower).IsRequired();
        builder.Property(x => x.RatedTorque).IsRequired();
        builder.Property(x => x.MaxTorque).IsRequired(false);
        builder.Property(x => x.RatedSpeed).IsRequired();
        builder.Property(x => x.MaxSpeed).IsRequired();
        builder.Property(x => x.RatedCurrent).IsRequired();
        builder.Property(x => x.MaxCurrent).IsRequired();
        builder.Property(x => x.MagnetizingCurrent).IsRequired(false);
        builder.Property(x => x.RatedFrequency).IsRequired(false);
        builder.Property(x => x.Efficiency).IsRequired();

        // The interpolation settings and product certificates below are nullable, so code that
        // reads them must handle missing values.
        builder.Property(x => x.InterpolationContinuousAllowed).IsRequired(false);
        builder.Property(x => x.InterpolationTypeContinuous).IsRequired(false);
        builder.Property(x => x.InterpolationTypeMax).IsRequired(false);
        builder.Property(x => x.ProductCertificates).IsRequired(false);

        // Explicit one-to-many: MotorOperational -> many Combination entities
        builder.HasMany(x => x.Curves)
               .WithOne(x => x.Operational)
               .HasForeignKey(x => x.OperationalId);
    }
}
