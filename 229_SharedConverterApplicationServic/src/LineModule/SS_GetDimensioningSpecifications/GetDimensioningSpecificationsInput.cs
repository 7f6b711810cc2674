/*
 * Carries the request for dimensioning specifications: the number of parallel line modules, the
 * line module type and an optional list of motor module constructions. Clone builds a new input
 * that copies the construction list through CloneList, and Equals and GetHashCode use the same
 * three values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using LineModuleType = Shared.Common.DomainModel.Commons.Enums.LineModule;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetDimensioningSpecifications;

public sealed class GetDimensioningSpecificationsInput : ICloneable<GetDimensioningSpecificationsInput>
{
	public required int NumberOfParallelLineModules { get; init; }

	public required LineModuleType Type { get; init; }

	/// <summary>
	/// The property is required but may be set to null; Clone keeps null as null through the ?.
	/// operator.
	/// </summary>
	public required IReadOnlyList<TypeOfConstruction>? MotorModuleConstructions { get; init; }

	public GetDimensioningSpecificationsInput Clone()
	{
		return new GetDimensioningSpecificationsInput()
		{
			NumberOfParallelLineModules = NumberOfParallelLineModules,
			Type = Type,
			MotorModuleConstructions = this.MotorModuleConstructions?.CloneList(),
		};
	}

	public override bool Equals(object? obj) => Equals(obj as GetDimensioningSpecificationsInput);

	public bool Equals(GetDimensioningSpecificationsInput? other)
	{
		if (other is null)
		{
			return false;
		}

		if (NumberOfParallelLineModules != other.NumberOfParallelLineModules)
		{
			return false;
		}

		if (Type != other.Type)
		{
			return false;
		}

		if (!MotorModuleConstructions.SequenceEqualSafe(other.MotorModuleConstructions))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// This hash uses the three values that Equals compares, so equal inputs give equal hash codes.
	/// A new property must be added to both methods.
	/// </summary>
	public override int GetHashCode()
	{
		return HashCode.Combine(NumberOfParallelLineModules, Type, MotorModuleConstructions.GetEnumerableHashCode());
	}
}
