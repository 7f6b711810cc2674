/*
 * Reports topology availability from a fixed list of error messages supplied at construction. The
 * provider counts as available exactly when that list is empty, and cloning, equality and hash
 * codes are all based on the message sequence.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.CE.DomainServices;

public sealed class TopologyAvailabilityProviderForDQ : ITopologyAvailabilityProviderForDQ, ICloneable<ITopologyAvailabilityProviderForDQ>, IEquatable<TopologyAvailabilityProviderForDQ>
{
	private readonly string[] _errorMessages;

	public TopologyAvailabilityProviderForDQ(string[] errorMessages)
	{
		_errorMessages = errorMessages;
	}

	public ITopologyAvailabilityProviderForDQ Clone()
	{
		// ToArray gives the clone its own array, so replacing an element in one instance's array
		// does not affect the other; the strings themselves are shared.
		return new TopologyAvailabilityProviderForDQ(_errorMessages.CloneEnumerable((string x) => x).ToArray());
	}

	public DqTopologyAvailabilityData ProvideAvailability()
	{
		return new DqTopologyAvailabilityData
		{
			IsAvailable = (_errorMessages.Length == 0),
			ErrorMessages = _errorMessages
		};
	}

	public override bool Equals(object? obj)
	{
		return Equals(obj as TopologyAvailabilityProviderForDQ);
	}

	public bool Equals(TopologyAvailabilityProviderForDQ? other)
	{
		if ((object)this == other)
		{
			return true;
		}
		if (other != null)
		{
			return _errorMessages.SequenceEqualSafe(other._errorMessages);
		}
		return false;
	}

	public override int GetHashCode()
	{
		return HashCode.Combine(_errorMessages.GetEnumerableHashCode());
	}
}
