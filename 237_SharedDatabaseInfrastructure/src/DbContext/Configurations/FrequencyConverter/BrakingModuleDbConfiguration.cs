/*
 * Maps the braking module catalogue entity, whose primary key is a string Id that the caller
 * supplies rather than a generated number. The name, series id and series name, integrated
 * resistor flag and construction type are required. The order number, short options and every
 * electrical, dimensional, mass and line-voltage value are optional columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.DbContext.Configurations.FrequencyConverter;

public class BrakingModuleDbConfiguration : IEntityTypeConfiguration<BrakingModuleDb>
{
    public void Configure(EntityTypeBuilder<BrakingModuleDb> builder)
    {
        builder.ToTable("FrequencyConverter.BrakingModules");
        
        // No value generation is configured for this key, so each module's Id must be set before
        // insert, and BrakingModuleCombinationDb stores it in a foreign key column with the same
        // 50-character limit.
        builder.Property(x => x.Id)
            .HasMaxLength(50)
            .IsRequired();

        builder.HasKey(module => module.Id);

        // The 16 and 15 character limits here match DeviceOrderNumber and DeviceShortOptions in
        // the combination table, so values copied between them fit both columns.
        builder.Property(module => module.OrderNumber)
            .HasMaxLength(16)
            .IsRequired(false);

        builder.Property(module => module.ShortOptions)
            .HasMaxLength(15)
            .IsRequired(false);

        builder.Property(module => module.Name)
            .HasMaxLength(256)
            .IsRequired();

        builder.Property(module => module.SeriesId)
            .IsRequired();

        builder.Property(module => module.IntegratedBrakingResistor)
            .IsRequired();

        builder.Property(module => module.SeriesName)
            .HasMaxLength(256)
            .IsRequired();

        builder.Property(module => module.TypeOfConstruction)
            .HasMaxLength(20)
            .IsRequired();

        // From here on every technical value is optional, so code reading these columns must
        // handle null for modules that lack that data.
        builder.Property(module => module.ElectronicsCurrentConsumption24V).IsRequired(false);
        
        builder.Property(module => module.PowerLoss).IsRequired(false);
        
        builder.Property(module => module.Capacitance).IsRequired(false);

        builder.Property(module => module.DcLinkCurrentCarryingCapacity).IsRequired(false);

        builder.Property(module => module.ActivationThreshold).IsRequired(false);

        builder.Property(module => module.ContinuousPower).IsRequired(false);

        builder.Property(module => module.PeakPower).IsRequired(false);

        builder.Property(module => module.MinimumRequiredResistance).IsRequired(false);

        builder.Property(module => module.MaxCableLength).IsRequired(false);

        builder.Property(module => module.ThermostaticSwitchInput).IsRequired(false);
        
        // Dimensions & mass
        builder.Property(module => module.Width).IsRequired(false);
        builder.Property(module => module.Height).IsRequired(false);
        builder.Property(module => module.Depth).IsRequired(false);
        builder.Property(x => x.Mass).IsRequired(false);
        
        //Additional characteristics
        builder.Property(x => x.CurrentCarryingCapacity24V).IsRequired(false);
        
        builder.Property(x => x.MinLineVoltage).IsRequired(false);
        
        builder.Property(x => x.MaxLineVoltage).IsRequired(false);
        
        builder.Property(x => x.RequiredCapacitance).IsRequired(false);
    }
}
