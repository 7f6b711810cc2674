/*
 * Maps additional articles to their table and declares three one-to-many links. An article can be
 * the mounting flange for basic power cables, the mounting flange for signal cables, or the
 * article side of power-cable combination rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.CablesNew;

namespace Shared.Database.Infrastructure.DbContext.Configurations.CableNew
{
    public class AddArticleDbConfiguration : IEntityTypeConfiguration<AddArticleDb>
    {
        public void Configure(EntityTypeBuilder<AddArticleDb> builder)
        {
            builder.ToTable("Cable.AdditionalArticle");
            builder.HasKey(x => x.OrderNumber);
            builder.Property(x => x.OrderNumber).ValueGeneratedOnAdd();
            builder.Property(x => x.Type).IsRequired();
            builder.Property(x => x.IsSiemens).IsRequired();
            builder.Property(x => x.Manufacturer).IsRequired(false);
            builder.Property(x => x.ArticleText).IsRequired();

            // Both flange links are optional, so a cable row may hold a null flange id.
            // PowerCableBasicDbConfiguration declares the basic-cable link from the other side,
            // and the two declarations must agree.
            builder.HasMany(x => x.CabinetBushingMountingFlangeForBasicCables).WithOne(x => x.CabinetBushingMountingFlange).HasForeignKey(x => x.CabinetBushingMountingFlangeId).IsRequired(false);
            builder.HasMany(x => x.CabinetBushingMountingFlangeForSignalCables).WithOne(x => x.CabinetBushingMountingFlange).HasForeignKey(x => x.CabinetBushingMountingFlangeId).IsRequired(false);
            builder.HasMany(x => x.PowerCablesBasicCombination).WithOne(x => x.AddArticle).HasForeignKey(x => x.AddArticleOrderNumber).IsRequired();
        }
    }
}
