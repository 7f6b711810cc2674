/*
 * Holds an axis's control-unit settings: an AxisPropertyContainer, safety functions, and for
 * control mode, pulse frequency, performance and axis type a set of available options, the chosen
 * value and a supported flag. Equals and GetHashCode use the same members, so instances can act as
 * values in comparisons and hash-based collections. Clone builds a new instance with new sequences
 * and a cloned AxisPropertyContainer.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.CE.DomainModel;

public sealed class ControlUnitAxisProperties :
    IEquatable<ControlUnitAxisProperties>,
    ICloneable<ControlUnitAxisProperties>
{
    public AxisPropertyContainer AxisProperties { get; set; } = new();

    public IEnumerable<ControlMode> AvailableControlModes { get; set; } = Enumerable.Empty<ControlMode>();

    public ControlMode SelectedControlMode { get; set; }

    public bool IsControlModeSupported { get; set; }
    
    public IEnumerable<int?> AvailablePulseFrequencies { get; set; } = Enumerable.Empty<int?>();
    
    public int? SelectedPulseFrequency { get; set; }
    
    public bool IsPulseFrequencySupported { get; set; }
    
    public SafetyFunctions SafetyFunctions { get; set; }
    
    public string? SelectedPerformance { get; set; }
    
    public string[] AvailablePerformances { get; set; } = [];
    
    public bool IsPerformanceSupported { get; set; }
    
    public AxisTypeModel? SelectedAxisType { get; set; }
    
    public AxisTypeModel[] AvailableAxisTypes { get; set; } = [];
    
    public bool IsAxisTypeSupported { get; set; }

	#region IEqualtable implementation
    /// <summary>
    /// AvailablePerformances goes through SequenceEqualsSafeOrderNoMatters, while the other
    /// sequences use SequenceEqualSafe. IsPulseFrequencySupported is not compared, so two instances
    /// that differ only in that flag are equal.
    /// </summary>
    public bool Equals(ControlUnitAxisProperties? other)
        => other is not null
           && AxisProperties.ObjectsEqual(other.AxisProperties)
           && AvailableControlModes.SequenceEqualSafe(other.AvailableControlModes)
           && SelectedControlMode.Equals(other.SelectedControlMode)
           && IsControlModeSupported == other.IsControlModeSupported
           && AvailablePulseFrequencies.SequenceEqualSafe(other.AvailablePulseFrequencies)
           && SelectedPulseFrequency == other.SelectedPulseFrequency
           && SelectedPerformance == other.SelectedPerformance
           && SafetyFunctions == other.SafetyFunctions
           && AvailablePerformances.SequenceEqualsSafeOrderNoMatters(other.AvailablePerformances)
           && IsPerformanceSupported == other.IsPerformanceSupported
           && SelectedAxisType.ObjectsEqual(other.SelectedAxisType)
           && AvailableAxisTypes.SequenceEqualSafe(other.AvailableAxisTypes)
           && IsAxisTypeSupported == other.IsAxisTypeSupported;

    /// <summary>
    /// A reference match returns early; any object that is not a ControlUnitAxisProperties becomes
    /// null through the as-cast and so compares unequal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return Equals(obj as ControlUnitAxisProperties);
    }

    /// <summary>
    /// Every property has a public setter, so the hash changes when a member is reassigned; an
    /// instance should not be modified while it is a key in a hash-based collection.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(AxisProperties);
        hash.AddEnumerable(AvailableControlModes);
        hash.Add(SelectedControlMode);
        hash.Add(IsControlModeSupported);
        hash.AddEnumerable(AvailablePulseFrequencies);
        hash.Add(SelectedPulseFrequency);
        hash.Add(SelectedPerformance);
        hash.Add(SafetyFunctions);
        hash.AddEnumerable(AvailablePerformances);
        hash.Add(IsPerformanceSupported);
        hash.Add(SelectedAxisType);
        hash.AddEnumerable(AvailableAxisTypes);
        hash.Add(IsAxisTypeSupported);
        return hash.ToHashCode();
    }
    #endregion
    /// <summary>
    /// CloneEnumerable(x =&gt; x) uses an identity selector, so only the containing collections are
    /// new and their elements, like SelectedAxisType, are shared with the source. The ?. on
    /// AvailablePulseFrequencies lets a null there carry over as null, while the other sequences
    /// are accessed directly. Value-type and string members are copied as they are.
    /// </summary>
    public ControlUnitAxisProperties Clone()
        => new()
        {
            AxisProperties = AxisProperties.Clone(),
            AvailableControlModes = AvailableControlModes.CloneEnumerable(x => x),
            SelectedControlMode = SelectedControlMode,
            AvailablePulseFrequencies = AvailablePulseFrequencies?.CloneEnumerable(x => x),
            SelectedPulseFrequency = SelectedPulseFrequency,
            SelectedPerformance = SelectedPerformance,
            AvailableAxisTypes = AvailableAxisTypes.CloneEnumerable(x => x).ToArray(),
            SelectedAxisType = SelectedAxisType,
            AvailablePerformances = AvailablePerformances.CloneEnumerable(x => x).ToArray(),
            SafetyFunctions = SafetyFunctions,
            IsControlModeSupported = IsControlModeSupported,
            IsPerformanceSupported = IsPerformanceSupported,
            IsPulseFrequencySupported = IsPulseFrequencySupported,
            IsAxisTypeSupported = IsAxisTypeSupported
        };
}
