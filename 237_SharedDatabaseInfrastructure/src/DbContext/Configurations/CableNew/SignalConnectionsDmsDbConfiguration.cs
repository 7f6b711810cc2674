/*
 * Maps the DMS signal-connection entity to its table with Entity Framework Core. A five-part key
 * identifies a row by encoder, frequency converter order number and short options, connection type
 * and basic cable. The hint, added-article and extension columns may be null, while the maximum
 * length and the two-encoder flag are required.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.CablesNew;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.DbContext.Configurations.CableNew;

public class SignalConnectionsDmsDbConfiguration : IEntityTypeConfiguration<SignalConnectionsDmsDb>
{
    public void Configure(EntityTypeBuilder<SignalConnectionsDmsDb> builder)
    {
        // A null builder makes Configure do nothing, instead of failing on the first call.
        if (builder is null)
        {
            return;
        }

        builder.ToTable("Cable.SignalConnectionsDMS");

        // Short options are part of the key, so the same converter order number can have separate
        // rows for different option strings.
        builder.HasKey(x => new { x.EncoderType, x.FreqConvOrderNumber, x.FreqConvShortOptions, x.ConnectionType, x.BasicCable });

        // Marking the key parts as generated on add tells EF Core that the database may supply
        // their values on insert.
        builder.Property(x => x.EncoderType).ValueGeneratedOnAdd();
        builder.Property(x => x.FreqConvOrderNumber).ValueGeneratedOnAdd();
        builder.Property(x => x.FreqConvShortOptions).ValueGeneratedOnAdd();
        builder.Property(x => x.ConnectionType).ValueGeneratedOnAdd();
        builder.Property(x => x.BasicCable).ValueGeneratedOnAdd();
        builder.Property(x => x.BasicCableHintMessage).IsRequired(false);
        builder.Property(x => x.BasicCableAddArticles).IsRequired(false);
        builder.Property(x => x.AddArticlePerExtension).IsRequired(false);
        builder.Property(x => x.ExtensionCable).IsRequired(false);
        builder.Property(x => x.MaxLength).IsRequired(true);
        builder.Property(x => x.HandleAs2Encoders).IsRequired(true);
    }
}
