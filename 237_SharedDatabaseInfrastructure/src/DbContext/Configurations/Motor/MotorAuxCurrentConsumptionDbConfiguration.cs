/*
 * Maps motor auxiliary current consumption rows: it names the table, lets the generic base
 * configuration apply the shared columns, then adds the motor-only ShortOptionsExcl column.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Database.Infrastructure.DbContext.Configurations.Common;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

public class MotorAuxCurrentConsumptionDbConfiguration: AuxCurrentConsumptionDbConfiguration<MotorAuxCurrentConsumptionDb>
{
    public override void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<MotorAuxCurrentConsumptionDb> builder)
    {
        builder.ToTable("Motor.AuxCurrentConsumptions");
        base.Configure(builder);
        // Optional, at most 15 characters, the same limit as ShortOptions on McProducts.
        builder.Property(x => x.ShortOptionsExcl).HasMaxLength(15).IsRequired(false);
    }
}
