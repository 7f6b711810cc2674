/*
 * Maps basic power cables to their table, keyed by order number, with the general cable attributes
 * owned in the same row. Configure sets the scalar columns and stores both derating curves through
 * Curve2DConverter. It also wires the optional mounting flange and the join rows to additional
 * articles. ConfigureCableGeneral is the callback for the owned type.
 */
using Shared.Database.Infrastructure.DbContext.Converters;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.CablesNew;

namespace Shared.Database.Infrastructure.DbContext.Configurations.CableNew
{
    public class PowerCableBasicDbConfiguration : IEntityTypeConfiguration<PowerCableBasicDb>
    {
        public void Configure(EntityTypeBuilder<PowerCableBasicDb> builder)
        {
            builder.ToTable("Cable.PowerCableBasic");
            builder.HasKey(x => x.OrderNumber);
            builder.Property(x => x.OrderNumber).ValueGeneratedOnAdd();
            // The owned type is configured per owner, so this callback repeats the list in
            // AdapterCableDbConfiguration. Make any change in both places.
            builder.OwnsOne(x => x.CableGeneral, ConfigureCableGeneral);
            builder.Property(x => x.ConnectorMotorSideStarDelta).IsRequired(false);
            builder.Property(x => x.ExtensionCable).IsRequired(false);
            builder.Property(x => x.AddArticlePerExtension).IsRequired(false);
            // This is the nullable foreign key for the flange relationship declared below, and
            // null means the cable has no flange.
            builder.Property(x => x.CabinetBushingMountingFlangeId).IsRequired(false);
            builder.Property(x => x.IsShielded).IsRequired();
            builder.Property(x => x.MaxContinuousCurrent).IsRequired();
            builder.Property(x => x.ResistancePerMeter).IsRequired();
            // Curve2DConverter turns each curve into a single column value on save and back into a
            // curve on load. The column therefore holds the converter's output, not the curve's
            // fields.
            builder.Property(x => x.DeratingCurveTemperature).HasConversion(new Curve2DConverter()).IsRequired();
            builder.Property(x => x.DeratingCurveParallel).HasConversion(new Curve2DConverter()).IsRequired();

            // AddArticleDbConfiguration declares this link from the article side. Both
            // declarations use the same navigations and key and must stay consistent.
            builder.HasOne(x => x.CabinetBushingMountingFlange).WithMany(x => x.CabinetBushingMountingFlangeForBasicCables).HasForeignKey(x => x.CabinetBushingMountingFlangeId).IsRequired(false);
            // AddArticleDbConfiguration and PowerCableBasicAddArticleDbConfiguration also declare
            // this required link to the join rows.
            builder.HasMany(x => x.AddArticlesCombination).WithOne(x => x.PowerCableBasic).HasForeignKey(x => x.PowerCableBasicOrderNumber).IsRequired();
        }

        private void ConfigureCableGeneral(OwnedNavigationBuilder<PowerCableBasicDb, CableGeneralDb> builder)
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
    }
}
