/*
 * Maps DC link records to their table with a generated Id, an optional order number and short
 * options, and a required SeriesId, while the remaining columns follow EF Core conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

public class DcLinkDbConfiguration : IEntityTypeConfiguration<DcLinkDb>
{
    public void Configure(EntityTypeBuilder<DcLinkDb> builder)
    {
        builder.ToTable("FrequencyConverter.DcLinks");

        builder.HasKey(x => x.Id);

        builder.Property(x => x.Id).ValueGeneratedOnAdd();

        // Unlike the accessory table, this table allows a null OrderNumber.
        builder.Property(x => x.OrderNumber).HasMaxLength(16).IsRequired(false);

        builder.Property(x => x.ShortOptions).HasMaxLength(15).IsRequired(false);

        // Unlike the control unit table, this table has no index on SeriesId.
        builder.Property(x => x.SeriesId).IsRequired();

        builder.Property(x => x.DcLinkSupport);

        builder.Property(x => x.LowVoltageFrameSizeRestriction);

        builder.Property(x => x.CommonAcLinkUsage);

        builder.Property(x => x.NumberOfAssignedFCs);

        builder.Property(x => x.ExternalBrakingResistor);

        builder.Property(x => x.DcLinkLogicalGroup);
    }
}
