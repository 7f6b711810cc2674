/*
 * Maps the curve combination entity only to the table "Motor.McMotorCurveCombinations", leaving
 * its key, columns and relationships to EF Core conventions.
 */
namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

using Entities.Motor;
using Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

internal class McMotorCurveCombinationDbConfiguration : IEntityTypeConfiguration<McMotorCurveCombinationDb>
{
    public void Configure(EntityTypeBuilder<McMotorCurveCombinationDb> builder)
    {
        _ = builder.ToTable("Motor.McMotorCurveCombinations");
    }
}
