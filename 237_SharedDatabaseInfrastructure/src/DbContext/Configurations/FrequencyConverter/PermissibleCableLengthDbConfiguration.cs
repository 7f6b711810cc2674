/*
 * Maps the PermissibleCableLengthDb entity onto the table
 * FrequencyConverter.PermissibleCableLength with EF Core's fluent API. It sets a key that is
 * generated on add and decides which columns must hold a value; EF Core calls Configure once while
 * it builds the model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Shared.Database.Infrastructure.Entities.FrequencyConverter;

using System;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

public class PermissibleCableLengthDbConfiguration : IEntityTypeConfiguration<PermissibleCableLengthDb>
{
    /// <inheritdoc />
    public void Configure(EntityTypeBuilder<PermissibleCableLengthDb> builder)
    {
        // Checking here gives an ArgumentNullException that names the parameter, instead of a
        // NullReferenceException at the first builder call.
        if (builder is null)
        {
            throw new ArgumentNullException(nameof(builder));
        }

        // Configure the table
        builder.ToTable("FrequencyConverter.PermissibleCableLength");

        // Configure the primary key
        builder.HasKey(x => x.Id);

        // Configure properties
        builder.Property(x => x.Id)
            .ValueGeneratedOnAdd();

        builder.Property(x => x.ArtNum)
            .IsRequired();

        builder.Property(x => x.ArtNumAdd)
            .IsRequired(false);

        // IsRequired(false) makes the column nullable, and EF Core only accepts it for properties
        // whose type can hold null, so the voltage range, filters and output options may all be
        // left empty.
        builder.Property(x => x.LineVoltageMin)
            .IsRequired(false);

        builder.Property(x => x.LineVoltageMax)
            .IsRequired(false);

        builder.Property(x => x.InternalFilter)
            .IsRequired(false);

        builder.Property(x => x.ExternalFilter)
            .IsRequired(false);

        builder.Property(x => x.OutPutOptionsDb)
            .IsRequired(false);

        builder.Property(x => x.ShieldedCable)
            .IsRequired();

        builder.Property(x => x.CableLengthMax)
            .IsRequired();

        builder.Property(x => x.CableLength_1stEnv_C1)
            .IsRequired(false);

        builder.Property(x => x.CableLength_1stEnv_C2)
            .IsRequired(false);

        builder.Property(x => x.CableLength_2ndEnv_C2)
            .IsRequired(false);

        builder.Property(x => x.CableLength_2ndEnv_C3)
            .IsRequired(false);
    }
}
