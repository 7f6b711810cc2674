/*
 * Maps the operational data of a linear motor primary section onto a table for Entity Framework
 * Core. Configure runs while the context builds its model. It sets the table name, a three-part
 * key, string lengths, which columns reject null, how the force derating curve is stored, and how
 * curve rows point back to their operational row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.DbContext.Converters;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.LinearMotor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.LinearMotor
{
    internal class LinearMotorPrimaryOperationalDbConfiguration : IEntityTypeConfiguration<LinearMotorPrimaryOperationalDb>
    {
        /// <summary>
        /// Configure the entity
        /// </summary>
        /// <param name="builder">The entity type builder</param>
        public void Configure(EntityTypeBuilder<LinearMotorPrimaryOperationalDb> builder)
        {
            // The whole string, dot included, is passed as the table name; no separate schema
            // argument is given.
            builder.ToTable("LinearMotor.PrimaryOperational");

            // One row per order number, cooling method and reference voltage. For example, one
            // order number with two cooling methods at a single voltage yields two rows.
            builder.HasKey(x => new { x.OrderNumber, x.CoolingMethod, x.RefVoltage });

            // The 16-character cap on this key part matches the section table's OrderNumber, which
            // this column refers to.
            builder.Property(x => x.OrderNumber)
                .HasMaxLength(16);

            builder.Property(x => x.Ident)
                .HasMaxLength(100);

            builder.Property(x => x.VoltageMin)
                .IsRequired();

            builder.Property(x => x.VoltageMax)
                .IsRequired();

            builder.Property(x => x.MaxDcLinkVoltage)
                .IsRequired();

            builder.Property(x => x.P_Rated)
                .IsRequired();

            builder.Property(x => x.F_Attr)
                .IsRequired();

            builder.Property(x => x.F_Rated)
                .IsRequired();

            builder.Property(x => x.F_Max)
                .IsRequired();

            builder.Property(x => x.F_0)
                .IsRequired();

            builder.Property(x => x.F_0_Thermal)
                .IsRequired();

            builder.Property(x => x.V_0_Thermal)
                .IsRequired();

            builder.Property(x => x.V_at_FRated)
                .IsRequired();

            builder.Property(x => x.V_at_FMax)
                .IsRequired();

            builder.Property(x => x.V_Max)
                .IsRequired();

            builder.Property(x => x.I_Rated)
                .IsRequired();

            builder.Property(x => x.I_Max)
                .IsRequired();

            builder.Property(x => x.I_0)
                .IsRequired();

            builder.Property(x => x.I_ShortCircuit)
                .IsRequired();

            builder.Property(x => x.Efficiency)
                .IsRequired();

            builder.Property(x => x.ThermalTimeConstant)
                .IsRequired();

            // This is the only column in this table allowed to be null. EF Core rejects
            // IsRequired(false) on a type that cannot hold null, so this property's type must
            // admit null.
            builder.Property(x => x.ThermalTimeConstantFactor)
                .IsRequired(false);

            builder.Property(x => x.CurrentInterpolForce1)
                .IsRequired();

            builder.Property(x => x.CurrentInterpolForce2)
                .IsRequired();

            builder.Property(x => x.CurrentInterpolCurrent1)
                .IsRequired();

            builder.Property(x => x.CurrentInterpolCurrent2)
                .IsRequired();

            builder.Property(x => x.CurrentInterpolType)
                .IsRequired();

            // The converter turns the curve object into a value the column can hold and back
            // again. IsRequired then keeps that stored value non-null.
            builder.Property(x => x.DeratingCurveForce)
                .HasConversion(new Curve3DConverter())
                .IsRequired();

            // The foreign key repeats the three key members in the key's order, so each curve row
            // belongs to exactly one operational row whose full key it carries.
            builder
                .HasMany(x => x.Curves)
                .WithOne(x => x.Operational)
                .HasForeignKey(x => new
                {
                    x.OrderNumber,
                    x.CoolingMethod,
                    x.RefVoltage
                });
        }
    }
}
