/*
 * Maps FreqConv series to a table keyed by an Id the application supplies, with length-limited
 * descriptions, optional certificates and the series side of the combination relationship.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;

namespace Shared.Database.Infrastructure.DbContext.Configurations.PortfolioSelection;

public class FreqConvSeriesDbConfiguration : IEntityTypeConfiguration<FreqConvSeriesDb>
{
    #region Methods

    public void Configure(EntityTypeBuilder<FreqConvSeriesDb> builder)
    {
        builder.ToTable("PortfolioSelection.FreqConvSeries");

        builder.HasKey(b => b.Id);

        builder.Property(b => b.Id)
               .ValueGeneratedNever();

        builder.Property(b => b.Description)
               .HasMaxLength(256);

        builder.Property(b => b.DescriptionShort)
               .HasMaxLength(32);

        builder.Property(b => b.Certificates)
               .IsRequired(false);

        // No foreign key is set here; FreqConvCombinationDbConfiguration supplies SeriesId for
        // this same relationship, and EF merges both sides.
        builder.HasMany(s => s.Combinations)
               .WithOne(c => c.Series);
    }

    #endregion
}
