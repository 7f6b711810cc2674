/*
 * Maps TerminalModuleDb onto the table FrequencyConverter.TerminalModules, keyed by its Name. It
 * makes the socket counts required and sets up a one-to-many link to CuCombinations. The class is
 * internal, so it can only be referenced from within its own assembly.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

internal class TerminalModuleDbConfiguration : IEntityTypeConfiguration<TerminalModuleDb>
{
    public void Configure(EntityTypeBuilder<TerminalModuleDb> builder)
    {
        builder.ToTable("FrequencyConverter.TerminalModules");

        // Name is a natural key and is not generated, so the caller must set a distinct Name
        // before insert, and a duplicate fails on save. The 256-character cap also bounds the key
        // column.
        builder.HasKey(x => x.Name);

        builder.Property(x => x.Name)
            .HasMaxLength(256)
            .IsRequired();

        builder.Property(x => x.OrderNumber)
            .IsRequired();

        builder.Property(x => x.ShortOptions)
            .HasMaxLength(32)
            .IsRequired(false);

        builder.Property(x => x.ProductDescription)
            .HasMaxLength(256)
            .IsRequired();

        builder.Property(x => x.SeriesName)
            .HasMaxLength(256)
            .IsRequired();

        builder.Property(x => x.Type)
            .HasMaxLength(256)
            .IsRequired();

        builder.Property(x => x.Width)
            .IsRequired(false);

        builder.Property(x => x.Height)
            .IsRequired(false);

        builder.Property(x => x.Depth)
            .IsRequired(false);

        builder.Property(x => x.TemperatureSensorInputs)
            .IsRequired();

        builder.Property(x => x.ElectronicsCurrentConsumption24V)
            .IsRequired(false);

        builder.Property(x => x.PowerLoss)
            .IsRequired(false);

        builder.Property(x => x.DISockets)
            .IsRequired();

        builder.Property(x => x.DOSockets)
            .IsRequired();

        builder.Property(x => x.DIOSockets)
            .IsRequired();

        builder.Property(x => x.AISockets)
            .IsRequired();

        builder.Property(x => x.AOSockets)
            .IsRequired();

        builder.Property(x => x.FDISockets)
            .IsRequired();

        builder.Property(x => x.FDOSockets)
            .IsRequired();

        // Configures the relationship from the principal side: each CuCombinations entry points
        // back through TerminalModule, so its foreign key refers to the Name key.
        builder.HasMany(x => x.CuCombinations)
            .WithOne(x => x.TerminalModule);
    }
}
