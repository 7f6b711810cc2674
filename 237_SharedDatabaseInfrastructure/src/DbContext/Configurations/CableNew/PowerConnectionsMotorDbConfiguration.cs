/*
 * Maps power connections between a motor and a basic cable. It uses the same three-part key as the
 * frequency converter mapping and adds optional cable tail, adapter and excluded-option columns
 * plus two required flags.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.CablesNew;

namespace Shared.Database.Infrastructure.DbContext.Configurations.CableNew;

public class PowerConnectionsMotorDbConfiguration : IEntityTypeConfiguration<PowerConnectionsMotorDb>
{
    public void Configure(EntityTypeBuilder<PowerConnectionsMotorDb> builder)
    {
        builder.ToTable("Cable.PowerConnectionsMotor");

        builder.HasKey(x => new { x.OrderNumber, x.ShortOptions, x.BasicCableOrderNumber });

        #region Properties
        // As in the frequency converter mapping, EF Core supplies a key value at insert only when
        // the caller left the property at its default.
        builder.Property(x => x.OrderNumber).ValueGeneratedOnAdd();
        builder.Property(x => x.ShortOptions).ValueGeneratedOnAdd();
        builder.Property(x => x.BasicCableOrderNumber).ValueGeneratedOnAdd();
        builder.Property(x => x.ShortOptionsExcluded).IsRequired(false);
        builder.Property(x => x.CableTailLength).IsRequired(false);
        builder.Property(x => x.BasicCableAddArticles).IsRequired(false);
        builder.Property(x => x.AdapterCableOrderNumber).IsRequired(false);
        // ExtensionAllowed and CableTailOnly are required, so their columns reject nulls while the
        // other non-key columns accept them.
        builder.Property(x => x.ExtensionAllowed).IsRequired();
        builder.Property(x => x.BasicCableHintMessage).IsRequired(false);
        builder.Property(x => x.CableTailOnly).IsRequired();
        #endregion
    }
}
