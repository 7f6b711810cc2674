/*
 * Maps a lookup table that returns a power connector order number for other motors. A row is found
 * by four descriptive columns, and OrderNumber is only the stored result.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.CablesNew;

namespace Shared.Database.Infrastructure.DbContext.Configurations.CableNew;

public class PowerConnOrderNumbersOtherMotorsDbConfiguration : IEntityTypeConfiguration<PowerConnOrderNumbersOtherMotorsDb>
{
    public void Configure(EntityTypeBuilder<PowerConnOrderNumbersOtherMotorsDb> builder)
    {
        builder.ToTable("Cable.PowerConnOrderNo4OtherMotors");

        // Together the four columns form the key, so each combination may appear only once. All
        // four are also marked required.
        builder.HasKey(x => new { x.ConnectionVariant, x.ConnectorType, x.CoresDescription, x.MotorType });

        builder.Property(x => x.ConnectionVariant).IsRequired();
        builder.Property(x => x.ConnectorType).IsRequired();
        builder.Property(x => x.CoresDescription).IsRequired();
        builder.Property(x => x.MotorType).IsRequired();
        builder.Property(x => x.OrderNumber).IsRequired();

    }
}
