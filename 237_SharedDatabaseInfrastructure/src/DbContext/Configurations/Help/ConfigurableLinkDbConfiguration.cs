/*
 * Maps configurable help links, each tied to a required series and optionally to one product, with
 * optional help page text and URI.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Help;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Help;

public class ConfigurableLinkDbConfiguration : IEntityTypeConfiguration<ConfigurableLinkDb>
{
    public void Configure(EntityTypeBuilder<ConfigurableLinkDb> builder)
    {
        builder.ToTable("Help.ConfigurableLink");

        builder.HasKey(configurableLink => configurableLink.Id);

        // The database generates the Id on insert, so callers leave it unset.
        builder.Property(configurableLink => configurableLink.Id)
            .ValueGeneratedOnAdd();

        // SeriesId is required and gets a non-unique index below, so several links can share one
        // series, while queries on ProductId alone have no index.
        builder.Property(configurableLink => configurableLink.SeriesId)
            .IsRequired();

        builder.Property(configurableLink => configurableLink.ProductId)
            .IsRequired(false);

        builder.Property(configurableLink => configurableLink.HelpPageText)
            .IsRequired(false);

        builder.Property(configurableLink => configurableLink.HelpPageUri)
            .IsRequired(false);

        // Index for efficient queries on SeriesId
        builder.HasIndex(configurableLink => new { configurableLink.SeriesId });
    }
}
