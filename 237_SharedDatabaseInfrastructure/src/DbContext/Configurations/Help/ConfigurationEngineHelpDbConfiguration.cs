/*
 * Maps help entries for configuration options. Each row belongs to a required option, can be
 * narrowed to one option value, and carries optional help page, image, text and tooltip content. A
 * non-unique composite index on OptionId, then OptionValueId, serves lookups by option with or
 * without a value.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Help;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Help;

public class ConfigurationEngineHelpDbConfiguration : IEntityTypeConfiguration<ConfigurationEngineHelpDb>
{
    public void Configure(EntityTypeBuilder<ConfigurationEngineHelpDb> builder)
    {
        builder.ToTable("Help.ConfigurationEngineHelp");

        builder.HasKey(configurableLink => configurableLink.Id);

        builder.Property(configurableLink => configurableLink.Id)
            .ValueGeneratedOnAdd();

        builder.Property(configurableLink => configurableLink.OptionId)
            .IsRequired();

        // A null OptionValueId still places the row in the composite index under its OptionId, the
        // leading column, while a filter on OptionValueId alone cannot use that index prefix.
        builder.Property(configurableLink => configurableLink.OptionValueId)
            .IsRequired(false);

        builder.Property(configurableLink => configurableLink.HelpPageUri)
            .IsRequired(false);

        builder.Property(configurableLink => configurableLink.ImageHelpUri)
            .IsRequired(false);

        builder.Property(configurableLink => configurableLink.TextHelpUri)
            .IsRequired(false);

        builder.Property(configurableLink => configurableLink.TooltipHelpText)
            .IsRequired(false);

        // Composite index for efficient queries on OptionId and OptionValueId combinations
        // This is the primary query pattern - finding help links for specific option/value combinations
        builder.HasIndex(configurableLink => new { configurableLink.OptionId, configurableLink.OptionValueId });
    }
}
