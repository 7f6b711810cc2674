/*
 * Maps country preselections to one table with a database-generated key, a 50-character country
 * name and optional certificates.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;

namespace Shared.Database.Infrastructure.DbContext.Configurations.PortfolioSelection;

public class CountryPreselectionDbConfiguration : IEntityTypeConfiguration<CountryPreselectionDb>
{
    #region Methods

    public void Configure(EntityTypeBuilder<CountryPreselectionDb> builder)
    {
        builder.ToTable("PortfolioSelection.CountryPreselections");

        builder.HasKey(b => b.Id);

        builder.Property(b => b.Id)
               .ValueGeneratedOnAdd();

        builder.Property(b => b.CountryName)
               .HasMaxLength(50);

        builder.Property(b => b.Certificates)
               .IsRequired(false);

        // The supply system is an owned type: its values are stored in this row and have no table
        // or key of their own.
        builder.OwnsOne(b => b.StandardSupplySystem);
    }

    #endregion
}
