using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Plugin.SizerCore.Navigation;

internal abstract class NavigationDataProviderBase
{
	/// <summary>
	/// Gets a value indicating whether the given module is possible by this provider.
	/// </summary>
	/// <param name="module">The module to ask for.</param>
	/// <returns>Information whether the module is possible with this provider or not.</returns>
	public abstract bool IsNavigatable(SizerModule module);

	/// <summary>
	/// Gets the next <see cref="SizerModule"/> in a given jumptable.
	/// </summary>
	/// <param name="jumptable">The jumptable to search in.</param>
	/// <param name="current">The current (to find) module in the jumptable.</param>
	/// <returns>The next module in the jumptable or null, if it is the last one.</returns>
	protected static SizerModule? GetNextInTable(List<SizerModule> jumptable, SizerModule current)
	{
		// A module that is not in the table gives an index of -1, so the first entry is returned.
		// This is why single-load axis pages are handled before the lookup.
		var currentIndex = jumptable.IndexOf(current);
		if (currentIndex + 1 < jumptable.Count)
		{
			return jumptable[currentIndex + 1];
		}

		// Null is returned only after the last entry, or when the table is empty.
		return null;
	}
}
