/*
 * Maps FreqConv combinations so that each row points by foreign key to one series, one control
 * unit and one power module; only series list their combinations back.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;

namespace Shared.Database.Infrastructure.DbContext.Configurations.PortfolioSelection;

public class FreqConvCombinationDbConfiguration : IEntityTypeConfiguration<FreqConvCombinationDb>
{
    #region Methods

    public void Configure(EntityTypeBuilder<FreqConvCombinationDb> builder)
    {
        builder.ToTable("PortfolioSelection.FreqConvCombinations");

        builder.HasKey(b => b.Id);

        builder.Property(b => b.Id)
               .ValueGeneratedOnAdd();

        // This end sets the foreign key, and FreqConvSeriesDbConfiguration configures the same
        // navigation pair from the series side; EF merges both ends into one relationship.
        builder.HasOne(b => b.Series)
               .WithMany(c => c.Combinations)
               .HasForeignKey(b => b.SeriesId);

        builder.HasOne(b => b.ControlUnit)
               .WithMany()
               .HasForeignKey(b => b.ControlUnitId);

        builder.HasOne(b => b.PowerModule)
               .WithMany()
               .HasForeignKey(b => b.PowerModuleId);
    }

    #endregion
}
