/*
 * Mutable request naming a line module, its active interface modules and the number of parallel
 * connections. Clone copies the line module through CloneSafe and the interface modules through
 * CloneEnumerable. Equals and GetHashCode both work from the same three values.
 */
using Shared.Common.DomainModel;
using Shared.Converter.DomainModel.Common;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleConsumers;

public sealed class GetLineModuleConsumersInput : ICloneable<GetLineModuleConsumersInput>
{
	public Converter24VConsumer? LineModule { get; set; }

	/// <summary>
	/// Defaults to an empty collection, so a new input does not start with a null sequence.
	/// </summary>
	public IEnumerable<Converter24VConsumer> ActiveInterfaceModules { get; set; } = [];

	public int NumberOfParallelConnections { get; set; }

	public GetLineModuleConsumersInput Clone()
	{
		return new GetLineModuleConsumersInput()
		{
			LineModule = LineModule.CloneSafe(),
			ActiveInterfaceModules = ActiveInterfaceModules.CloneEnumerable(),
			NumberOfParallelConnections = NumberOfParallelConnections,
		};
	}

	public override bool Equals(object? obj) => Equals(obj as GetLineModuleConsumersInput);

	public bool Equals(GetLineModuleConsumersInput? other)
	{
		if (ReferenceEquals(this, other))
		{
			return true;
		}

		// The default comparer treats two null line modules as equal; otherwise it uses the
		// consumer's own Equals.
		return other != null
			   && EqualityComparer<Converter24VConsumer?>.Default.Equals(LineModule, other.LineModule)
			   && ActiveInterfaceModules.SequenceEqualSafe(other.ActiveInterfaceModules)
			   && NumberOfParallelConnections == other.NumberOfParallelConnections;
	}

	public override int GetHashCode()
	{
		return HashCode.Combine(
			LineModule,
			ActiveInterfaceModules.GetEnumerableHashCode(),
			NumberOfParallelConnections);
	}
}
