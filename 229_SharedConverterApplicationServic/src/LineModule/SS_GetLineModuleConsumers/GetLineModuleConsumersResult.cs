/*
 * Result holding two lists of Converter24VConsumer, one for line module consumers and one for AIM
 * consumers, plus the line module type. Clone copies both lists through CloneList, and Equals and
 * GetHashCode combine both lists with the type.
 */
using Shared.Common.DomainModel;
using Shared.Converter.DomainModel.Common;
using LineModuleType = Shared.Common.DomainModel.Commons.Enums.LineModule;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleConsumers;

public sealed class GetLineModuleConsumersResult : ICloneable<GetLineModuleConsumersResult>
{
	/// <summary>
	/// The property is init-only, so the list reference is fixed after construction, but entries
	/// can still be added. Both lists start empty rather than null.
	/// </summary>
	public IList<Converter24VConsumer> LineModuleConsumers { get; init; } = new List<Converter24VConsumer>();

	public IList<Converter24VConsumer> AimConsumers { get; init; } = new List<Converter24VConsumer>();

	public LineModuleType LineModuleType { get; set; }

	public GetLineModuleConsumersResult Clone()
	{
		return new GetLineModuleConsumersResult()
		{
			LineModuleConsumers = LineModuleConsumers.CloneList(),
			AimConsumers = AimConsumers.CloneList(),
			LineModuleType = LineModuleType,
		};
	}

	public override bool Equals(object? obj) => Equals(obj as GetLineModuleConsumersResult);

	public bool Equals(GetLineModuleConsumersResult? other)
	{
		// The same instance counts as equal at once, before any list comparison.
		if (ReferenceEquals(this, other))
		{
			return true;
		}

		return other != null
			   && LineModuleConsumers.SequenceEqualSafe(other.LineModuleConsumers)
			   && AimConsumers.SequenceEqualSafe(other.AimConsumers)
			   && LineModuleType == other.LineModuleType;
	}

	public override int GetHashCode()
	{
		return HashCode.Combine(
			LineModuleConsumers.GetEnumerableHashCode(),
			AimConsumers.GetEnumerableHashCode(),
			LineModuleType);
	}
}
