/*
 * Carries the dimensioning answer: an array of ParallelLineModuleInfo entries and a flag saying
 * whether the requested number of parallel line modules is supported. Clone copies the entries
 * into a new array through CloneEnumerable. Equals compares the entries as a sequence with
 * SequenceEqualSafe, so two results with separate but matching arrays can be equal, and
 * GetHashCode hashes the array through GetEnumerableHashCode.
 */
using Shared.Common.DomainModel;
using Shared.Converter.DomainModel.LineModule;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetDimensioningSpecifications;

public sealed class GetDimensioningSpecificationsResult : ICloneable<GetDimensioningSpecificationsResult>
{
	public required ParallelLineModuleInfo[] ParallelLineModuleInfo { get; init; }

	public required bool IsNumberOfParallelLineModulesSupported { get; init; }

	public GetDimensioningSpecificationsResult Clone()
	{
		return new GetDimensioningSpecificationsResult()
		{
			ParallelLineModuleInfo = ParallelLineModuleInfo.CloneEnumerable()?.ToArray(),
			IsNumberOfParallelLineModulesSupported = IsNumberOfParallelLineModulesSupported,
		};
	}

	public override bool Equals(object? obj) => Equals(obj as GetDimensioningSpecificationsResult);

	public bool Equals(GetDimensioningSpecificationsResult? other)
	{
		if (other is null)
		{
			return false;
		}

		if (!ParallelLineModuleInfo.SequenceEqualSafe(other.ParallelLineModuleInfo))
		{
			return false;
		}

		if (IsNumberOfParallelLineModulesSupported != other.IsNumberOfParallelLineModulesSupported)
		{
			return false;
		}

		return true;
	}

	public override int GetHashCode()
	{
		return HashCode.Combine(ParallelLineModuleInfo.GetEnumerableHashCode(), IsNumberOfParallelLineModulesSupported);
	}
}
