/*
 * Maps PowerSupply24VDb onto the table FrequencyConverter.PowerSupply24V with an Id generated on
 * add and length caps on the text columns. It also applies a value converter to the ambient
 * condition curve. Unlike some of its neighbours, it does not check builder for null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Shared.Database.Infrastructure.DbContext.Converters;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

public class PowerSupply24VDbFactoryConfiguration : IEntityTypeConfiguration<PowerSupply24VDb>
{
    public void Configure(EntityTypeBuilder<PowerSupply24VDb> builder)
    {
        builder.ToTable("FrequencyConverter.PowerSupply24V");

        builder.HasKey(x => x.Id);

        builder.Property(x => x.Id)
            .ValueGeneratedOnAdd();

        builder.Property(x => x.OrderNumber)
            .IsRequired();

        builder.Property(x => x.ShortOptions)
            .HasMaxLength(32)
            .IsRequired(false);

        builder.Property(x => x.SeriesId)
            .IsRequired();

        builder.Property(x => x.SeriesName)
            .HasMaxLength(256)
            .IsRequired();

        builder.Property(x => x.ProductDescription)
            .HasMaxLength(256)
            .IsRequired();

        builder.Property(x => x.PowerLoss)
            .IsRequired();

        builder.Property(x => x.FromDcLink)
            .IsRequired();

        // With no IsRequired call, the column's nullability comes from EF Core's conventions: it
        // is nullable if the property's type allows null and required otherwise.
        builder.Property(x => x.DcLinkCurrentCarryingCapacity);

        builder.Property(x => x.RatedOutputCurrent)
            .IsRequired();

        builder.Property(x => x.Width)
            .IsRequired(false);

        builder.Property(x => x.Height)
            .IsRequired(false);

        builder.Property(x => x.Depth)
            .IsRequired(false);

        builder.Property(x => x.CurrentCarryingCapacity24V)
            .IsRequired();

        // Curve2DConverter turns the curve into a value the column can store, and turns it back on
        // every read. EF Core by default does not pass nulls to value converters, so a missing
        // curve on this optional property is stored as a plain null.
        builder.Property(x => x.AmbientConditionFactorCurrent)
            .HasConversion(new Curve2DConverter())
            .IsRequired(false);
    }
}
