/*
 * Maps sensor modules to their own table, keyed on OrderNumber. Name is required, while the 24 V
 * adapter flag, the current consumption values and the Width, Height and Depth dimensions may all
 * be null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.CablesNew;

namespace Shared.Database.Infrastructure.DbContext.Configurations.CableNew;

public class SensorModuleDbConfiguration : IEntityTypeConfiguration<SensorModuleDb>
{
    public void Configure(EntityTypeBuilder<SensorModuleDb> builder)
    {
        builder.ToTable("Cable.SensorModule");
        builder.HasKey(x => x.OrderNumber);

        #region Properties
        builder.Property(x => x.OrderNumber).ValueGeneratedOnAdd();
        builder.Property(x => x.Name).IsRequired();
        // IsRequired(false) makes these columns nullable, so a module row can be stored without
        // electrical or size data.
        builder.Property(x => x.Has24VAdapter).IsRequired(false);
        builder.Property(x => x.ElectronicsCurrentConsumption24V).IsRequired(false);
        builder.Property(x => x.CurrentConsumptionWithEncoder).IsRequired(false);
        builder.Property(x => x.Width).IsRequired(false);
        builder.Property(x => x.Height).IsRequired(false);
        builder.Property(x => x.Depth).IsRequired(false);
        #endregion
    }
}
