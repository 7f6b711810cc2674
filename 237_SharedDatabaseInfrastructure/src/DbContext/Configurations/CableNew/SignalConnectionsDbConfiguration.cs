/*
 * Maps the signal connection table, which ties a motor and its short options to a frequency
 * converter and its short options for a given connection type and basic cable. Those six columns
 * form the key, while the adapter, extension, length and hint data stay optional and three flags
 * are required.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.CablesNew;

namespace Shared.Database.Infrastructure.DbContext.Configurations.CableNew;

public class SignalConnectionsDbConfiguration : IEntityTypeConfiguration<SignalConnectionsDb>
{
    public void Configure(EntityTypeBuilder<SignalConnectionsDb> builder)
    {
        // A null builder makes Configure return without configuring anything instead of throwing.
        if (builder is null)
        {
            return;
        }

        builder.ToTable("Cable.SignalConnections");


        // The key spans all six columns in this order, so each combination of motor, converter,
        // connection type and basic cable may be stored only once.
        builder.HasKey(x => new { x.MotorOrderNumber, x.MotorShortOptions, x.FreqConvOrderNumber, x.FreqConvShortOptions, x.ConnectionType, x.BasicCable });


        #region Properties
        builder.Property(x => x.MotorOrderNumber).ValueGeneratedOnAdd();
        builder.Property(x => x.MotorShortOptions).ValueGeneratedOnAdd();
        builder.Property(x => x.FreqConvOrderNumber).ValueGeneratedOnAdd();
        builder.Property(x => x.FreqConvShortOptions).ValueGeneratedOnAdd();
        builder.Property(x => x.ConnectionType).ValueGeneratedOnAdd();
        builder.Property(x => x.BasicCable).ValueGeneratedOnAdd();
        builder.Property(x => x.MotorShortOptionsExcluded).IsRequired(false);
        builder.Property(x => x.BasicCableHintMessage).IsRequired(false);
        builder.Property(x => x.BasicCableAddArticles).IsRequired(false);
        builder.Property(x => x.AddArticlePerExtension).IsRequired(false);
        builder.Property(x => x.AdapterCable).IsRequired(false);
        builder.Property(x => x.AdapterCableOnly).IsRequired(false);
        builder.Property(x => x.ExtensionCable).IsRequired(false);
        builder.Property(x => x.MaxLength).IsRequired(false);
        // HandleAs2Encoders, ShowCustomCableDisclaimer and CableTailOnly are the only required
        // non-key columns in this mapping.
        builder.Property(x => x.HandleAs2Encoders).IsRequired();
        builder.Property(x => x.ShowCustomCableDisclaimer).IsRequired();
        builder.Property(x => x.MotorCableTailLength).IsRequired(false);
        builder.Property(x => x.CableTailOnly).IsRequired();
        #endregion
    }
}
