/*
 * Maps an association row between a CuCpuDependantData record and a terminal module. The row
 * carries the MaxAmountWithCombi and MaxAmountWithoutCombi limits for that pair.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

internal class ControlUnitCombinationDbConfiguration : IEntityTypeConfiguration<ControlUnitCombinationDb>
{
    public void Configure(EntityTypeBuilder<ControlUnitCombinationDb> builder)
    {
        builder.ToTable("FrequencyConverter.ControlUnitCombinations");

        // Each key part is also a foreign key, so at most one row exists per data record and
        // terminal module pair. Both principals reach these rows through their CuCombinations
        // collections.
        builder.HasKey(cu => new { cu.CcddId, cu.TerminalModuleName });
        builder.Property(x => x.CcddId).IsRequired();
        builder.Property(x => x.TerminalModuleName).IsRequired();
        builder.Property(x => x.MaxAmountWithCombi).IsRequired();
        builder.Property(x => x.MaxAmountWithoutCombi).IsRequired();

        builder.HasOne(cu => cu.CuCpuDependantData).WithMany(y => y.CuCombinations).HasForeignKey(x => x.CcddId);
        builder.HasOne(cu => cu.TerminalModule).WithMany(x => x.CuCombinations).HasForeignKey(x => x.TerminalModuleName);
    }
}
