/*
 * Maps motor encoder rows to one table, capping string column lengths and indexing order number
 * together with short options for lookups. Only the two short-option texts, the port and the
 * connector may be null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

/// <summary>
/// Configuration for <see cref="MotorEncoderDb"/>
/// </summary>
class MotorEncoderDbConfiguration : IEntityTypeConfiguration<MotorEncoderDb>
{
    public void Configure(EntityTypeBuilder<MotorEncoderDb> builder)
    {
        builder.ToTable("Motor.MotorEncoder");

        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        // The lengths size the columns, so an over-long value is rejected by the database on save;
        // EF Core itself does not check lengths by default.
        builder.Property(x => x.OrderNumber).IsRequired().HasMaxLength(16);
        builder.Property(x => x.ShortOptions).IsRequired(false).HasMaxLength(32);
        builder.Property(x => x.ShortOptionsExcl).IsRequired(false).HasMaxLength(32);
        builder.Property(x => x.EncoderType).IsRequired().HasMaxLength(32);

        builder.Property(x => x.Port).IsRequired(false);
        builder.Property(x => x.Connector).IsRequired(false);
        builder.Property(x => x.SafetyIntegratedLevel).IsRequired();
        builder.Property(x => x.SingleEncoderSystem).IsRequired();
        builder.Property(x => x.DoubleEncoderSystem).IsRequired();

        // The composite index is not unique and serves filters on OrderNumber alone or on both
        // columns.
        builder.HasIndex(x => new { x.OrderNumber, x.ShortOptions });
    }
}
