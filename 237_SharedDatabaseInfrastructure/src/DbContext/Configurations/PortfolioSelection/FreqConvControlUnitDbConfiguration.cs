/*
 * Maps FreqConv control units to a table keyed by an Id the application supplies; most configured
 * columns are required, and the integrated safety and fieldbus columns stay nullable.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;

namespace Shared.Database.Infrastructure.DbContext.Configurations.PortfolioSelection;

public class FreqConvControlUnitDbConfiguration : IEntityTypeConfiguration<FreqConvControlUnitDb>
{
    public void Configure(EntityTypeBuilder<FreqConvControlUnitDb> builder)
    {
        builder.ToTable("PortfolioSelection.FreqConvControlUnits");

        builder.HasKey(b => b.Id);

        builder.Property(b => b.Id)
               .ValueGeneratedNever();

        builder.Property(b => b.Description)
               .HasMaxLength(256);

        // IsRequired(false) makes the column nullable, and EF rejects this when it builds the
        // model if the property's type cannot hold null.
        builder.Property(b => b.IntegratedSafety)
               .IsRequired(false);

        builder.Property(b => b.ShowAtSafetySelection)
               .IsRequired(true);

        builder.Property(b => b.MaxSILLevel)
               .IsRequired(true);

        builder.Property(b => b.SafetyEncoderless)
               .IsRequired(true);

        builder.Property(b => b.SafetySingleEncoderSystem)
               .IsRequired(true);

        builder.Property(b => b.SafetyDoubleEncoderSystem)
               .IsRequired(true);

        builder.Property(b => b.Fieldbus)
               .IsRequired(false);

        builder.Property(b => b.MaxEncoderCount)
               .IsRequired(true);

        builder.Property(b => b.DQHubAllowed)
               .IsRequired(true);
    }
}
