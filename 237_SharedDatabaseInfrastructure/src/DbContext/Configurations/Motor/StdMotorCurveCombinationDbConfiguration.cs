using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Motor;

/// <summary>
/// Sets only the table name; the key, columns and relations come from EF Core conventions.
/// </summary>
internal class StdMotorCurveCombinationDbConfiguration : IEntityTypeConfiguration<StdMotorCurveCombinationDb>
{
    public void Configure(EntityTypeBuilder<StdMotorCurveCombinationDb> builder)
    {
        // The whole string, dot included, is the table name.
        builder.ToTable("Motor.StdMotorCurveCombinations");
    }
}
