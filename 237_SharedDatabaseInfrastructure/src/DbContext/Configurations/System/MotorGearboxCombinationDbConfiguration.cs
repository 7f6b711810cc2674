/*
 * Maps allowed motor/gearbox series pairs to the System.MotorGearboxCombinations table, with a key
 * that the caller assigns and a non-unique index over both series ids.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.System;

namespace Shared.Database.Infrastructure.DbContext.Configurations.System;

internal class MotorGearboxCombinationDbConfiguration : IEntityTypeConfiguration<MotorGearboxCombinationDb>
{
    #region IEntityTypeConfiguration<MotorGearboxCombinationDb> Members

    public void Configure(EntityTypeBuilder<MotorGearboxCombinationDb> builder)
    {
        builder.ToTable("System.MotorGearboxCombinations");

        // PrimaryKey
        builder.HasKey(x => x.Id);
        // The caller supplies the Id; the database never generates it.
        builder.Property(x => x.Id)
            .ValueGeneratedNever();

        builder.Property(x => x.MotorSeriesId)
            .IsRequired();
        builder.Property(x => x.GearboxSeriesId)
            .IsRequired();
        // The index is not unique, so duplicate pairs are possible.
        builder.HasIndex(x => new { x.MotorSeriesId, x.GearboxSeriesId });
    }

    #endregion
}
