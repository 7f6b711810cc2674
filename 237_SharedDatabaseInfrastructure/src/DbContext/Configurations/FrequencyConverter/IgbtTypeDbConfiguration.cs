/*
 * Maps the IgbtDeratingCurvesDb entity to its table for EF Core. Configure runs while the model is
 * built. It names the table, makes IgbtType the key and stores each of the five load cycle
 * duration factor curves as a text column through a Curve2DConverter.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.DbContext.Converters;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

internal class IgbtTypeDbConfiguration : IEntityTypeConfiguration<IgbtDeratingCurvesDb>
{
    public void Configure(EntityTypeBuilder<IgbtDeratingCurvesDb> builder)
    {
        // The whole string, dot included, is the table name; no schema argument is passed, so the
        // default schema applies.
        builder.ToTable("FrequencyConverter.IgbtDeratingCurves");
        builder.HasKey(x => x.IgbtType);

        builder.Property(x => x.IgbtType)
            .IsRequired();

        // Each factor curve is optional. A null curve is written as NULL without reaching the
        // converter, while a present one is turned into a string.
        builder.Property(x => x.LoadCycleDurationFactor_1_5)
            .HasConversion<string>(new Curve2DConverter())
            .IsRequired(false);

        builder.Property(x => x.LoadCycleDurationFactor_2_0)
            .HasConversion<string>(new Curve2DConverter())
            .IsRequired(false);

        builder.Property(x => x.LoadCycleDurationFactor_3_0)
            .HasConversion<string>(new Curve2DConverter())
            .IsRequired(false);

        builder.Property(x => x.LoadCycleDurationFactor_4_5)
            .HasConversion<string>(new Curve2DConverter())
            .IsRequired(false);

        builder.Property(x => x.LoadCycleDurationFactor_6_0)
            .HasConversion<string>(new Curve2DConverter())
            .IsRequired(false);
    }
}
