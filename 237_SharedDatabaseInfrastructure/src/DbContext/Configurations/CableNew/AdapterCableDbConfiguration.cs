/*
 * Maps the adapter cable entity to its own table, keyed by order number, and stores the general
 * cable attributes in the same row as an owned type. Configure sets the table, the key and the
 * ownership. It passes ConfigureCableGeneral as the callback that decides which owned columns may
 * hold null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.CablesNew;

namespace Shared.Database.Infrastructure.DbContext.Configurations.CableNew
{
    public class AdapterCableDbConfiguration : IEntityTypeConfiguration<AdapterCableDb>
    {
        public void Configure(EntityTypeBuilder<AdapterCableDb> builder)
        {
            // The dotted name is passed as one table-name string, with no separate schema
            // argument.
            builder.ToTable("Cable.AdapterCable");
            builder.HasKey(x => x.OrderNumber);

            // The key is marked as generated on insert, so a new entity does not need its order
            // number set before saving.
            builder.Property(x => x.OrderNumber).ValueGeneratedOnAdd();
            // Owned properties become columns of this table and are named with a CableGeneral_
            // prefix by default.
            builder.OwnsOne(x => x.CableGeneral, ConfigureCableGeneral);
        }

        /// <summary>
        /// Owned types are configured per owner, so this list repeats the one in
        /// PowerCableBasicDbConfiguration. Edit both to keep them alike.
        /// </summary>
        private void ConfigureCableGeneral(OwnedNavigationBuilder<AdapterCableDb, CableGeneralDb> builder)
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
