/*
 * Pairs a HiddenReadOnlyType with a DependencyValue in an immutable object that supports cloning
 * and value equality.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Shared.Common.DomainModel;

// ReSharper disable once CheckNamespace
namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
public class ReadOnlyValue : ICloneable<ReadOnlyValue>, IEquatable<ReadOnlyValue>
{
	#region Properties
	public HiddenReadOnlyType Type { get; }
	public DependencyValue Dependency { get; }
	#endregion

	#region Constructor
	public ReadOnlyValue(HiddenReadOnlyType type, DependencyValue dependency)
	{
		Type = type;
        // A null dependency is replaced by a new DependencyValue, so Dependency is never null, and
        // Clone can call Dependency.Clone() without a check.
        Dependency = dependency ?? new DependencyValue();
    }
	#endregion

	#region Methods
	public ReadOnlyValue Clone()
	{
		return new ReadOnlyValue(Type, Dependency.Clone());
	}

	public bool Equals(ReadOnlyValue other)
	{
		// The Dependency comparison goes to object.Equals, which defers to DependencyValue's own
		// Equals.
		return other != null && Type == other.Type && Equals(Dependency, other.Dependency);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as ReadOnlyValue);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine((int)Type, Dependency);
    }
    #endregion
}
