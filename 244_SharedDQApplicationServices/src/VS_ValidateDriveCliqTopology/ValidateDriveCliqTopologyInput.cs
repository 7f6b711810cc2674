/*
 * Wraps the topology provider passed to topology validation. Cloning copies that provider, and
 * equality and hashing depend on it alone.
 */
using Shared.Common.DomainModel;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.ApplicationServices.VS_ValidateDriveCliqTopology;

public sealed class ValidateDriveCliqTopologyInput : ICloneable<ValidateDriveCliqTopologyInput>, IEquatable<ValidateDriveCliqTopologyInput>
{
	/// <summary>
	/// There is no constructor, so this stays null unless an object initializer sets it.
	/// </summary>
	public ITopologyProvider TopologyProvider { get; init; }

	public ValidateDriveCliqTopologyInput Clone()
	{
		return new()
		{
			TopologyProvider = TopologyProvider.CloneSafe()
		};
	}

	public override bool Equals(object? obj)
	{
		return Equals(obj as ValidateDriveCliqTopologyInput);
	}

	public bool Equals(ValidateDriveCliqTopologyInput? other)
	{
		if (ReferenceEquals(this, other)) return true;
		if (other is null) return false;

		// Defers to the provider's own Equals, so two inputs match only when their providers
		// compare equal.
		return EqualityComparer<ITopologyProvider>.Default.Equals(TopologyProvider, other.TopologyProvider);
	}

	public override int GetHashCode()
	{
		return HashCode.Combine(TopologyProvider);
	}
}
