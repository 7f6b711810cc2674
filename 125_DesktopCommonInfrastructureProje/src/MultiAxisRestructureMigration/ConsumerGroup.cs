/*
 * Models a named group that holds an identity, an additional consumption value and its unit,
 * starting at zero watts. Clones keep the same Id, and equality compares Id, name, consumption and
 * unit.
 */
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using System;

namespace Desktop.Common.Infrastructure.ProjectMigration.MultiAxisRestructureMigration;

public class ConsumerGroup : IEquatable<ConsumerGroup>, ICloneable<ConsumerGroup>
{
    public Guid Id { get; set; }
    public string Name { get; set; }

    public double AdditionalConsumption { get; set; }
    public UnitId Unit { get; set; }

    public ConsumerGroup(string name)
    {
        // Every constructed group gets a fresh Guid, so two groups built with the same name are
        // not equal.
        Id = Guid.NewGuid();
        Name = name;
        AdditionalConsumption = 0;
        Unit = UnitId.Watt;
    }

    public ConsumerGroup Clone()
    {
        // The copy takes over the original's Id, so a clone equals its source.
        return new ConsumerGroup(Name)
        {
            Id = Id,
            AdditionalConsumption = AdditionalConsumption,
            Unit = Unit,
        };
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as ConsumerGroup);
    }

    public bool Equals(ConsumerGroup other)
    {
        // Consumption is compared with Compare.Double.IsEqual rather than with ==.
        return (other is not null) && Id == other.Id && Name == other.Name && Siemens.Sizer.Significance.Compare.Double.IsEqual(AdditionalConsumption, other.AdditionalConsumption) && Unit.Equals(other.Unit);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Id, Name, AdditionalConsumption, Unit);
    }
}
