/*
 * Maps the cooling methods offered per motor series. Each row pairs a SeriesId with one available
 * value and a default value, under a database-generated Id.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

public class MotorCoolingMethodsDbConfiguration: IEntityTypeConfiguration<MotorCoolingMethodsDb>
{
    public void Configure(EntityTypeBuilder<MotorCoolingMethodsDb> builder)
    {
        builder.ToTable("Motor.MotorCoolingMethods");

        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();           
        builder.Property(x => x.SeriesId).IsRequired();
        builder.Property(x => x.AvailableValue).IsRequired();
        builder.Property(x => x.DefaultValue).IsRequired();
        
        // The index is not unique, so the same series and value may appear more than once.
        builder.HasIndex(x => new{x.SeriesId,x.AvailableValue});
    }
}
