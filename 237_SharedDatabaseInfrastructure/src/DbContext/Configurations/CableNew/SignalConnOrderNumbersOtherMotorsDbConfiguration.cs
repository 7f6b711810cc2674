/*
 * Maps the signal-connector order-number entity for other motors to its table with Entity
 * Framework Core. The key is built from encoder, connector and motor type, so each combination
 * holds one order number. All four mapped properties are required columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.CablesNew;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.DbContext.Configurations.CableNew;

public class SignalConnOrderNumbersOtherMotorsDbConfiguration : IEntityTypeConfiguration<SignalConnOrderNumbersOtherMotorsDb>
{
    public void Configure(EntityTypeBuilder<SignalConnOrderNumbersOtherMotorsDb> builder)
    {
        builder.ToTable("Cable.SignalConnOrderNo4OtherMotors");

        // Each part of this composite key must be set before insert, because EF Core uses the
        // whole tuple as the row's identity.
        builder.HasKey(x => new { x.EncoderType, x.ConnectorType, x.MotorType });

        builder.Property(x => x.EncoderType).IsRequired(true);
        builder.Property(x => x.ConnectorType).IsRequired(true);
        builder.Property(x => x.MotorType).IsRequired(true);
        builder.Property(x => x.OrderNumber).IsRequired(true);
    }
}
