/*
 * Domain-side significance settings: seven byte weights, each defaulting to 3, with value equality
 * and a copying Clone. Equals compares all seven fields and GetHashCode combines the same seven,
 * so equal instances hash alike. A new field must be added to Clone, Equals and GetHashCode
 * together, or copies and comparisons will silently ignore it.
 */
using Shared.Common.DomainModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects;

[Serializable]
public class Significances : ICloneable<Significances>, IEquatable<Significances>
{
    [XmlAttribute("DurationSignificance")]
    public byte DurationSignificance { get; set; } = 3;
    [XmlAttribute("EndSpeedSignificance")]
    public byte EndSpeedSignificance { get; set; } = 3;
    [XmlAttribute("StartTorqueSignificance")]
    public byte StartTorqueSignificance { get; set; } = 3;
    [XmlAttribute("EndTorqueSignificance")]
    public byte EndTorqueSignificance { get; set; } = 3;
    [XmlAttribute("StartAccelerationSignificance")]
    public byte StartAccelerationSignificance { get; set; } = 3;
    [XmlAttribute("EndAccelerationSignificance")]
    public byte EndAccelerationSignificance { get; set; } = 3;
    [XmlAttribute("MassInertiaSignificance")]
    public byte MassInertiaSignificance { get; set; } = 3;

    /// <summary>
    /// All fields are bytes, so this field-by-field copy shares no state with the original.
    /// </summary>
    public Significances Clone()
    {
        return new Significances
        {
            DurationSignificance = DurationSignificance,
            EndSpeedSignificance = EndSpeedSignificance,
            StartTorqueSignificance = StartTorqueSignificance,
            EndTorqueSignificance = EndTorqueSignificance,
            StartAccelerationSignificance = StartAccelerationSignificance,
            EndAccelerationSignificance = EndAccelerationSignificance,
            MassInertiaSignificance = MassInertiaSignificance
        };
    }
    #region IEquatable<Significances> Implementations
    /// <summary>
    /// Null and objects of other types become null through the as cast and compare unequal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return Equals(obj as Significances);
    }

    /// <summary>
    /// The exact type is not compared, so a subclass instance with the same seven values counts as
    /// equal.
    /// </summary>
    public bool Equals(Significances? other)
    {
        return other != null &&
               DurationSignificance == other.DurationSignificance &&
               EndSpeedSignificance == other.EndSpeedSignificance &&
               StartTorqueSignificance == other.StartTorqueSignificance &&
               EndTorqueSignificance == other.EndTorqueSignificance &&
               StartAccelerationSignificance == other.StartAccelerationSignificance &&
               EndAccelerationSignificance == other.EndAccelerationSignificance &&
               MassInertiaSignificance == other.MassInertiaSignificance;
    }

    /// <summary>
    /// Example: two default instances both hold seven 3s, so Equals returns true and their hashes
    /// match.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(DurationSignificance, EndSpeedSignificance, StartTorqueSignificance, EndTorqueSignificance, StartAccelerationSignificance, EndAccelerationSignificance, MassInertiaSignificance);
    }
    #endregion
}
