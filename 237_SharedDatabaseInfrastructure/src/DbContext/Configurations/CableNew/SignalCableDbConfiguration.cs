/*
 * Maps signal cables, keyed on OrderNumber. The shared CableGeneral data is folded into the same
 * row through ConfigureCableGeneral, Type is required, and each cable has an optional link to a
 * cabinet bushing mounting flange.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.CablesNew;

namespace Shared.Database.Infrastructure.DbContext.Configurations.CableNew;

public class SignalCableDbConfiguration : IEntityTypeConfiguration<SignalCableDb>
{
    public void Configure(EntityTypeBuilder<SignalCableDb> builder)
    {
        builder.ToTable("Cable.SignalCable");

        builder.HasKey(x => x.OrderNumber);

        #region Properties
        builder.Property(x => x.OrderNumber)
            .ValueGeneratedOnAdd();
        #endregion

        // ConfigureCableGeneral here sets the same required and optional rules as the power cable
        // extension mapping, so both tables get matching CableGeneral columns. Changing one
        // without the other makes them differ.
        builder.OwnsOne(x => x.CableGeneral, ConfigureCableGeneral);
        builder.Property(x => x.Type).IsRequired();

        #region AddArticles
        builder.Property(x => x.CabinetBushingMountingFlangeId).IsRequired(false);
        // The flange side lists its signal cables in CabinetBushingMountingFlangeForSignalCables.
        // Because the key is optional, a cable may have no flange, and by EF Core's default,
        // deleting a flange sets the key of tracked cables to null.
        builder.HasOne(x => x.CabinetBushingMountingFlange).WithMany(x => x.CabinetBushingMountingFlangeForSignalCables)
            .HasForeignKey(x => x.CabinetBushingMountingFlangeId).IsRequired(false);
        #endregion
    }

    #region private Methods

    private void ConfigureCableGeneral(OwnedNavigationBuilder<SignalCableDb, CableGeneralDb> builder)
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
