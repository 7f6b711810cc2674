/*
 * Immutable clearance with id, name, width and type. Clone builds a new instance with the same
 * values, and instances are compared by value rather than by reference.
 */
using Shared.Common.DomainModel;
using SiCompare = Siemens.Sizer.Significance.Compare;

namespace Shared.DCLink.DomainModel.Arrangement;

public class Clearance : IEquatable<Clearance>, ICloneable<Clearance>
{
    public Guid Id { get; }

    public string Name { get; }

    public double Width { get; }

    public Enums.ClearanceType Type { get; }

    public Clearance(Guid id, string name, double width, Enums.ClearanceType type)
    {
        Id = id;
        Name = name;
        Width = width;
        Type = type;
    }

    public Clearance Clone()
    {
        return new Clearance(Id, Name, Width, Type);
    }

    /// <summary>
    /// Null gives false; width goes through the significance-aware double comparison, while every
    /// other member is compared exactly.
    /// </summary>
    public bool Equals(Clearance? other) => other != null && Id == other.Id && Name == other.Name && SiCompare.Double.IsEqual(Width, other.Width) && Type == other.Type;

    public override bool Equals(object? obj) => Equals(obj as Clearance);

    public override int GetHashCode() => HashCode.Combine(Id, Name, Width, Type);
}
