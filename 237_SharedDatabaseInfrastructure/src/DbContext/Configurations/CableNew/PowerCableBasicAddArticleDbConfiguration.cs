/*
 * Maps the join rows that pair a basic power cable with an additional article, and links each row
 * to both parents through required foreign keys.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.CablesNew;

namespace Shared.Database.Infrastructure.DbContext.Configurations.CableNew
{
    public class PowerCableBasicAddArticleDbConfiguration : IEntityTypeConfiguration<PowerCableBasicAddArticlesDb>
    {
        public void Configure(EntityTypeBuilder<PowerCableBasicAddArticlesDb> builder)
        {
            builder.ToTable("Cable.PowerCableBasicAddArticles");
            // With the composite key, each cable-article pair can appear only once, so inserting
            // the same pair twice violates the key.
            builder.HasKey(x => new { x.PowerCableBasicOrderNumber, x.AddArticleOrderNumber });

            builder.Property(x => x.PowerCableBasicOrderNumber).ValueGeneratedOnAdd();
            builder.Property(x => x.AddArticleOrderNumber).ValueGeneratedOnAdd();
            builder.HasOne(x => x.PowerCableBasic).WithMany(x => x.AddArticlesCombination).HasForeignKey(x => x.PowerCableBasicOrderNumber).IsRequired();
            // Both relationships are required, so a join row cannot exist without its cable and
            // its article.
            builder.HasOne(x => x.AddArticle).WithMany(x => x.PowerCablesBasicCombination).HasForeignKey(x => x.AddArticleOrderNumber).IsRequired();
        }
    }
}
