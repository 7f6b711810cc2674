/*
 * Maps rules that tie a motor order number, with optional short options, to a required And1 order
 * number and optional And2/And3 order numbers. Each rule carries a required severity and message
 * text. The composite index spans every matching column, so lookups can filter on all of them
 * together.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.System;

namespace Shared.Database.Infrastructure.DbContext.Configurations.System;

public class MotorFreqConvConfCombinationDbConfiguration : IEntityTypeConfiguration<MotorFreqConvConfCombinationDb>
{
    public void Configure(EntityTypeBuilder<MotorFreqConvConfCombinationDb> builder)
    {
        builder.ToTable("System.MotorFreqConvConfCombi");

        // PrimaryKey
        builder.HasKey(x => x.Id);
        // The caller assigns the Id; the database never generates it.
        builder.Property(x => x.Id)
            .ValueGeneratedNever();

        builder.Property(x => x.MotorOderNumber)
            .IsRequired();
        builder.Property(x => x.MotorShortOptions)
            .IsRequired(false);
        builder.Property(x => x.And1OrderNumber)
            .IsRequired();
        builder.Property(x => x.And1ShortOptions)
            .IsRequired(false);
        builder.Property(x => x.And1NotShortOptions)
            .IsRequired(false);
        builder.Property(x => x.And2OrderNumber)
            .IsRequired(false);
        builder.Property(x => x.And3OrderNumber)
            .IsRequired(false);

        // Values longer than 7 characters do not fit this column, so severity strings must stay
        // within that length.
        builder.Property(x => x.MessageSeverity)
            .HasMaxLength(7)
            .IsRequired();

        builder.Property(x => x.MessageText)
            .HasMaxLength(256)
            .IsRequired();
        // The index is not unique and includes nullable columns, so rows that differ only in null
        // options are indexed separately.
        builder.HasIndex(x => new
        {
            x.MotorOderNumber,
            x.MotorShortOptions,
            x.And1OrderNumber,
            x.And1ShortOptions,
            x.And1NotShortOptions,
            x.And2OrderNumber,
            x.And3OrderNumber,
        });
    }
}
