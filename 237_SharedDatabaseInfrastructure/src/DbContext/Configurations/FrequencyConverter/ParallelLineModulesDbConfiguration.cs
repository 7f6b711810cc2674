/*
 * Maps the parallel line modules entity to its table with a generated key and seven more columns.
 * All seven are required and none has a length limit or conversion, so every row must supply the
 * product and series ids, transformer windings, MaxParallel and the CU and sync settings.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter
{
#pragma warning disable CA1812
    internal class ParallelLineModulesDbConfiguration : IEntityTypeConfiguration<ParallelLineModulesDb>
    {
        #region Implementations of IEntityTypeConfiguration<ParallelLineModulesDb>

        /// <inheritdoc/>
        public void Configure(EntityTypeBuilder<ParallelLineModulesDb> builder)
        {
            builder.ToTable("FrequencyConverter.ParallelLineModules");

            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).ValueGeneratedOnAdd();

            // ProductId and SeriesId are plain required columns; no foreign key or index is
            // configured for them here.
            builder.Property(x => x.ProductId).IsRequired();
            builder.Property(x => x.SeriesId).IsRequired();
            builder.Property(x => x.TransformerWindings).IsRequired();
            builder.Property(x => x.MaxParallel).IsRequired();
            builder.Property(x => x.CuSeparation).IsRequired();
            builder.Property(x => x.CuSupportsSinumerik).IsRequired();
            builder.Property(x => x.SyncNecessary).IsRequired();
        }

        #endregion Implementations of IEntityTypeConfiguration<ParallelLineModulesDb>
    }
}
