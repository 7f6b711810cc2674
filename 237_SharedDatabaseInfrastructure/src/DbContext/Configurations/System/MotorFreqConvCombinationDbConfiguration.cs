/*
 * Maps motor/frequency-converter combinations to the System.MotorFreqConvCombinations table. Only
 * the two series ids are required; rated powers, shaft height and frame size are optional
 * refinements of a combination.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.System;

namespace Shared.Database.Infrastructure.DbContext.Configurations.System;

internal class MotorFreqConvCombinationDbConfiguration : IEntityTypeConfiguration<MotorFreqConvCombinationDb>
{
    #region IEntityTypeConfiguration<MotorFreqConvCombinationDb> Members

    public void Configure(EntityTypeBuilder<MotorFreqConvCombinationDb> builder)
    {
        builder.ToTable("System.MotorFreqConvCombinations");

        // PrimaryKey
        builder.HasKey(x => x.Id);
        // The caller assigns the Id; the database never generates it.
        builder.Property(x => x.Id)
            .ValueGeneratedNever();

        builder.Property(x => x.MotorSeriesId)
            .IsRequired();
        // A null value leaves the combination unrestricted on that attribute.
        builder.Property(x => x.MotorRatedPower)
            .IsRequired(false);
        builder.Property(x => x.MotorShaftHeight)
            .IsRequired(false);

        builder.Property(x => x.FreqConvSeriesId)
            .IsRequired();
        builder.Property(x => x.FreqConvRatedPower)
            .IsRequired(false);
        // FreqConvFrameSize is the only length-limited column here, at 50 characters.
        builder.Property(x => x.FreqConvFrameSize)
            .HasMaxLength(50)
            .IsRequired(false);

        // The index is not unique and covers only the two series ids, not the optional attributes.
        builder.HasIndex(x => new { x.MotorSeriesId, x.FreqConvSeriesId });
    }

    #endregion
}
