/*
 * Maps MechanicalBrakeDb to its table for EF Core. It sets a generated Id key, the catalogue and
 * timing properties with their required flags and lengths, and a string-converted speed derating
 * curve. It also configures the brake's side of its one-to-many link to MotorBrakeCombinationDb.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.DbContext.Converters;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

internal class MechanicalBrakeDbConfiguration : IEntityTypeConfiguration<MechanicalBrakeDb>
{
    public void Configure(EntityTypeBuilder<MechanicalBrakeDb> builder)
    {
        builder.ToTable("Motor.MechanicalBrakes");

        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
           
        builder.Property(x => x.BrakeId).HasMaxLength(32).IsRequired();
        // OrderNumber is optional and, unlike ShortOptions, has no length limit set here.
        builder.Property(x => x.OrderNumber).IsRequired(false);  
        builder.Property(x => x.ShortOptions).HasMaxLength(32).IsRequired(false);
        builder.Property(x => x.MergeOrderNumber).IsRequired();  
        builder.Property(x => x.BrakeType).IsRequired();  
        builder.Property(x => x.Name).HasMaxLength(32).IsRequired();  
        builder.Property(x => x.FrictionLiningWearResistant).IsRequired();

        builder.Property(x => x.SupplyVoltageSetup).IsRequired();  
        builder.Property(x => x.HoldingTorque).IsRequired(false);  
        builder.Property(x => x.BrakingTorque).IsRequired();  
        builder.Property(x => x.BrakingTorqueMax).IsRequired(false);  
        builder.Property(x => x.Inertia).IsRequired();  
        builder.Property(x => x.BrakeApplicationTime1).IsRequired();  
        builder.Property(x => x.BrakeApplicationTime2).IsRequired();  
        builder.Property(x => x.BrakeReleaseTime).IsRequired();  
        builder.Property(x => x.MaxSpeed).IsRequired(false);  
        builder.Property(x => x.WorkingCapacityTillAirGapReadjustment).IsRequired(false);  
        builder.Property(x => x.WorkingCapacityTillReplacement).IsRequired();  
        builder.Property(x => x.WorkingCapacityPerBrakingOperation).IsRequired();  
        // Curve2DConverter stores the two-dimensional curve as one string column, and null is
        // allowed.
        builder.Property(x => x.DeratingCurveForSpeed).HasConversion<string>(new Curve2DConverter()).IsRequired(false);
        
        // The same relationship is also configured from the combination side, with the same
        // foreign key and required flag. EF Core merges both into one relationship, so a change on
        // one side must be matched on the other.
        builder.HasMany(b => b.MotorBrakeCombinations)
            .WithOne(mr => mr.Brake)
            .HasForeignKey(mr => mr.BrakeFKey)
            .IsRequired();
        
        // The index is not unique, so several rows may share a BrakeId.
        builder.HasIndex(x => x.BrakeId);
    }
}
