using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.CE.DomainModel;

public class AxisPropertyContainer
    : PropertyContainer, IEquatable<AxisPropertyContainer>, ICloneable<AxisPropertyContainer>
{
    /// <summary>
    /// The new property hides the base Performance, so code that reads the container through
    /// PropertyContainer sees the base value, not this one.
    /// </summary>
    public new Performance Performance { get; set; } = new Performance();

    /// <summary>
    /// Null means no function modules are configured; Clone and Equals both treat null as a valid
    /// state.
    /// </summary>
    public FunctionModuleContainer? FunctionModules { get; set; }

    /// <summary>
    /// Only Performance and FunctionModules are copied deeply; every other base member keeps its
    /// default in the copy.
    /// </summary>
    public AxisPropertyContainer Clone()
        => new()
        {
            // Under the assumption that when cloning a container,
            // most of other containers have been defined by the user,
            // so the ItemInContainer value can be regenerated as that
            // it is basically the same as copying the ID.
            ItemId = (string)ItemId.Clone(),
            // We need to perform a deep copy only for certain classes.
            Performance = Performance.CloneSafe(),
            // We need to perform a deep copy only for certain classes.
            FunctionModules = FunctionModules?.Clone(),
        };

    #region ImplementationOfIEquatable

    /// <summary>
    /// Virtual, so a derived container can widen the comparison; a null FunctionModules equals only
    /// another null.
    /// </summary>
    public virtual bool Equals(AxisPropertyContainer? other)
        => (other is not null)
        && base.Equals(other)
        && EqualityComparer<Performance>.Default.Equals(Performance, other.Performance)
        && EqualityComparer<FunctionModuleContainer?>.Default.Equals(FunctionModules, other.FunctionModules);

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return Equals(obj as AxisPropertyContainer);
    }

    /// <summary>
    /// Mixes in the same members Equals compares, so equal containers hash alike.
    /// </summary>
    public override int GetHashCode() 
        => HashCode.Combine(base.GetHashCode(), Performance, FunctionModules);

    #endregion ImplementationOfIEquatable
}
