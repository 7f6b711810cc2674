/*
 * Maps the rows that assign mechanical brakes to motors by order number. Each row holds the
 * brake's BrakeId, a required BrakeFKey pointing to the brake's key, and whether it is the default
 * brake.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

public class MotorBrakeCombinationDbConfiguration: IEntityTypeConfiguration<MotorBrakeCombinationDb>
{
    public void Configure(EntityTypeBuilder<MotorBrakeCombinationDb> builder)
    {
        builder.ToTable("Motor.MotorBrakeCombinations");

        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
           
        builder.Property(x => x.OrderNumber).IsRequired();
        builder.Property(x => x.ShortOptions).IsRequired(false);   
        builder.Property(x => x.BrakeId).IsRequired();         
        builder.Property(x => x.BrakeFKey).IsRequired();         
        builder.Property(x => x.IsDefaultBrake).IsRequired();         

        // Separate non-unique indexes support lookups from the motor side by OrderNumber and from
        // the brake side by BrakeId.
        builder.HasIndex(x => x.OrderNumber);
        builder.HasIndex(x => x.BrakeId);
                
        builder.HasOne<MechanicalBrakeDb>(x => x.Brake)
            .WithMany(x => x.MotorBrakeCombinations)
            .HasForeignKey(x => x.BrakeFKey)
            .IsRequired();
    }
}
