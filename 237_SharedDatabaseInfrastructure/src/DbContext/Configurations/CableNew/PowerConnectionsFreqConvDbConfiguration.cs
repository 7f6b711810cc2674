/*
 * Maps power connections between a frequency converter and a basic cable, keyed on three columns.
 * The basic cable's extra articles, hint message and compensation value are left optional.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.CablesNew;

namespace Shared.Database.Infrastructure.DbContext.Configurations.CableNew;

public class PowerConnectionsFreqConvDbConfiguration : IEntityTypeConfiguration<PowerConnectionsFreqConvDb>
{
    public void Configure(EntityTypeBuilder<PowerConnectionsFreqConvDb> builder)
    {
        builder.ToTable("Cable.PowerConnectionsFreqConv");

        builder.HasKey(x => new { x.OrderNumber, x.ShortOptions, x.BasicCableOrderNumber });

        #region Properties
        // Each key part is flagged as generated on add. EF Core writes a value the caller has set
        // as given, and only treats the property as generated when it still holds its type's
        // default at insert.
        builder.Property(x => x.OrderNumber).ValueGeneratedOnAdd();
        builder.Property(x => x.ShortOptions).ValueGeneratedOnAdd();
        builder.Property(x => x.BasicCableOrderNumber).ValueGeneratedOnAdd();
        builder.Property(x => x.BasicCableAddArticles).IsRequired(false);
        builder.Property(x => x.BasicCableHintMessage).IsRequired(false);
        builder.Property(x => x.ConnectionPointCompensation).IsRequired(false);
        #endregion
    }
}
