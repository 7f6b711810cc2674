/*
 * Holds three string identifiers for a braking module check and gives them value semantics: two
 * instances are equal, and hash alike, when all three strings match ordinally. The same three
 * names are used as keys by GetObjectData and by the serialization constructor, so the two must
 * stay in step for a round trip to work. ModuleContainerId can only be set through a constructor,
 * while ModuleId and ResistorId stay writable afterwards.
 */
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;

namespace Shared.DCLink.DomainModel.BrakingResistor;

[Serializable]
public sealed class BrakingModuleValidationData : IEquatable<BrakingModuleValidationData>,
                                                  ICloneable<BrakingModuleValidationData>,
                                                  ISerializable
{
    /// <summary>
    /// Starts every identifier as an empty string, so the equality and hash members never meet null
    /// on this path.
    /// </summary>
    public BrakingModuleValidationData()
    {
        ModuleContainerId = string.Empty;
        ModuleId = string.Empty;
        ResistorId = string.Empty;
    }

    public BrakingModuleValidationData(string moduleContainerId, string moduleId, string resistorId)
    {
        ModuleContainerId = moduleContainerId;
        ModuleId = moduleId;
        ResistorId = resistorId;
    }

    /// <summary>
    /// Restores the three values under the keys written by GetObjectData; a stored null becomes an
    /// empty string.
    /// </summary>
    public BrakingModuleValidationData(SerializationInfo info, StreamingContext context)
    {
        ModuleContainerId = (string?)info.GetValue(nameof(ModuleContainerId), typeof(string)) ?? string.Empty;
        ModuleId = (string?)info.GetValue(nameof(ModuleId), typeof(string)) ?? string.Empty;
        ResistorId = (string?)info.GetValue(nameof(ResistorId), typeof(string)) ?? string.Empty;
    }

    public bool Equals(BrakingModuleValidationData? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return ModuleContainerId == other.ModuleContainerId &&
               ModuleId == other.ModuleId &&
               ResistorId == other.ResistorId;
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((BrakingModuleValidationData)obj);
    }

    /// <summary>
    /// Built from the same three strings that Equals compares, so equal instances hash alike;
    /// setting ModuleId or ResistorId on an instance already held in a hash-based collection
    /// changes its hash.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(ModuleContainerId, ModuleId, ResistorId);
    }

    public BrakingModuleValidationData Clone()
    {
        return new BrakingModuleValidationData(ModuleContainerId, ModuleId, ResistorId);
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info is null)
        {
            throw new ArgumentNullException(nameof(info));
        }

        info.AddValue(nameof(ModuleContainerId), ModuleContainerId, typeof(string));
        info.AddValue(nameof(ModuleId), ModuleId, typeof(string));
        info.AddValue(nameof(ResistorId), ResistorId, typeof(string));
    }

    public string ModuleContainerId { get; }

    public string ModuleId { get; set; }

    public string ResistorId { get; set; }
}
