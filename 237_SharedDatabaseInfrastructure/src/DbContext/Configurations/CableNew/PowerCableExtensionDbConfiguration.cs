/*
 * Maps the power cable extension entity for Entity Framework Core. Configure names its table, keys
 * it on OrderNumber and folds the CableGeneral object into the same row through the private
 * ConfigureCableGeneral callback. EF Core calls Configure while it builds the model, so these
 * rules shape the schema and the queries rather than running once per row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.CablesNew;

namespace Shared.Database.Infrastructure.DbContext.Configurations.CableNew;

public class PowerCableExtensionDbConfiguration : IEntityTypeConfiguration<PowerCableExtensionDb>
{
    public void Configure(EntityTypeBuilder<PowerCableExtensionDb> builder)
    {
        builder.ToTable("Cable.PowerCableExtension");

        builder.HasKey(x => x.OrderNumber);

        #region Properties
        builder.Property(x => x.OrderNumber)
               .ValueGeneratedOnAdd();
        #endregion

        // CableGeneral becomes an owned type with no key of its own. Its columns are stored in
        // this table and, by EF Core convention, get a CableGeneral_ prefix.
        builder.OwnsOne(x => x.CableGeneral, ConfigureCableGeneral);

    }

    #region private Methods

    private void ConfigureCableGeneral(OwnedNavigationBuilder<PowerCableExtensionDb, CableGeneralDb> builder)
    {
        builder.Property(x => x.IsSiemens).IsRequired();
        builder.Property(x => x.Manufacturer).IsRequired(false);
        builder.Property(x => x.IsTrailable).IsRequired();
        builder.Property(x => x.CoresDescription).IsRequired();
        builder.Property(x => x.FixLength).IsRequired(false);
        builder.Property(x => x.VarLengthMin).IsRequired(false);
        builder.Property(x => x.VarLengthMax).IsRequired(false);
        builder.Property(x => x.VarLengthStepWidth).IsRequired(false);
        builder.Property(x => x.IsCableDrum).IsRequired(false);
        builder.Property(x => x.IsSpeedConnect).IsRequired();
        builder.Property(x => x.PreAssemblingType).IsRequired();
        builder.Property(x => x.ConnectorInverterSide).IsRequired();
        builder.Property(x => x.ConnectorMotorSide).IsRequired();
    }

    #endregion
}
