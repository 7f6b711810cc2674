using Shared.Axis.ApplicationServices.SS_GetPossibleProductSeriesAndCombinations;
using Shared.Common.DomainModel.Commons.Axis;

namespace Desktop.Plugin.SizerCore.PortfolioSelection;

/// <summary>
/// Merges and provides possible options of motors, gear boxes and converters by the combination of
/// the expert system and graph algorithm.
/// </summary>
internal sealed class PortfolioMerger
{
	private readonly GetPossibleProductSeriesAndCombinationsResult _serviceResult;

	/// <summary>
	/// Creates an instance of the <see cref="PortfolioMerger"/> class.
	/// </summary>
	/// <param name="serviceResult">Defines the result of the expert system.</param>
	public PortfolioMerger(GetPossibleProductSeriesAndCombinationsResult serviceResult)
	{
		_serviceResult = serviceResult;
	}

	/// <summary>
	/// Merges the options of the expert system and the graph and returns motor option.
	/// </summary>
	/// <param name="motorOptionsFromGraph">Possible options calculated by the graph.</param>
	/// <returns>The merged options.</returns>
	public IReadOnlyList<PossibleOptionBase> MergeMotorOptions(
		IReadOnlyList<PossibleOptionBase> motorOptionsFromGraph)
		=> Merge(_serviceResult.MotorOptions, motorOptionsFromGraph);

	/// <summary>
	/// Merges the options of the expert system and the graph and returns gear box options.
	/// </summary>
	/// <param name="gearboxOptionsFromGraph">Possible options calculated by the graph.</param>
	/// <returns>The merged options.</returns>
	public IReadOnlyList<PossibleOptionBase> MergeGearboxOptions(IReadOnlyList<PossibleOptionBase> gearboxOptionsFromGraph)
		=> Merge(_serviceResult.GearboxOptions, gearboxOptionsFromGraph);

	/// <summary>
	/// Merges the options of the expert system and the graph and returns converter options.
	/// </summary>
	/// <param name="converterOptionsFromGraph">Possible options calculated by the graph.</param>
	/// <returns>The merged options.</returns>
	public IReadOnlyList<PossibleOptionBase> MergeConverterOptions(IReadOnlyList<PossibleOptionBase> converterOptionsFromGraph)
		=> Merge(_serviceResult.FreqConvOptions, converterOptionsFromGraph);

	private static IReadOnlyList<PossibleOptionBase> Merge(
		IReadOnlyList<Shared.Axis.DomainModel.PossibleOption> serviceResults,
		IReadOnlyList<PossibleOptionBase> graphResults)
	{
		// Creating a hashset to get the possible product series to the options and start with the merge.
		// This swapping is necessary to get the result as a PossibleOptionBase because the GetPossibleProductSeriesAndCombinationsResult
		// just returns PossibleOption.
		var mergedOptions = new Dictionary<string, HashSet<int>>();
		// Options from both sources are unioned per name, so a name known to only one source still
		// appears, and series ids found in both sources are kept once.
		AddOptionsTo(mergedOptions, serviceResults);
		AddOptionsTo(mergedOptions, graphResults);

		// Merging the selection from the graph result and expert system result. Graph has priority.
		var notCheckable = new Dictionary<string, bool>();
		// Service results are added first, so a name is checked if either source checks it: a
		// later true overwrites a stored false, but a later false never overwrites a true.
		MergeCheck(notCheckable, serviceResults);
		MergeCheck(notCheckable, graphResults);

		// Output order follows the dictionary's enumeration order, which is not guaranteed to
		// match the input order of either list.
		var newResult = new List<PossibleOptionBase>(mergedOptions.Count);
		// Every key in mergedOptions also exists in notCheckable, because both dictionaries are
		// filled from the same two lists; the lookup below can therefore not throw.
		foreach (var mergedOption in mergedOptions)
		{
			// Create result with series Ids and the selection.
			newResult.Add(new PossibleOptionBase(mergedOption.Key, mergedOption.Value.ToArray(), notCheckable[mergedOption.Key]));
		}

		return newResult;
	}

	/// <summary>
	/// The first occurrence of a name seeds the value, and duplicates of a name within one list are
	/// treated the same as duplicates across lists.
	/// </summary>
	private static void MergeCheck(Dictionary<string, bool> isChecked, IReadOnlyList<PossibleOptionBase> options)
	{
		// Create Dictionary for the checked (and later to be checked) options. If graphResults or serviceResults
		// are checked they override the not checked.
		foreach (var option in options)
		{
			if (!isChecked.ContainsKey(option.Name))
			{
				isChecked.Add(option.Name, option.IsChecked);
			}

			// Once a name holds true it stays true; only a stored false is replaced, by the
			// current option's value.
			if (isChecked.ContainsKey(option.Name) && isChecked[option.Name] == false)
			{
				// This is inversely, because if the producer is checked it needs to be calculated.
				isChecked[option.Name] = option.IsChecked;
			}
		}
	}

	/// <summary>
	/// Empty lists add nothing, and an option with no series ids still creates an empty set so that
	/// the name is kept in the result.
	/// </summary>
	private static void AddOptionsTo(Dictionary<string, HashSet<int>> merged, IReadOnlyList<PossibleOptionBase> options)
	{
		foreach (var option in options)
		{
			// Create Hash for the given option name.
			if (!merged.ContainsKey(option.Name))
			{
				merged.Add(option.Name, new HashSet<int>());
			}

			// Make sure the hash has been created.
			if (merged.ContainsKey(option.Name))
			{
				// Fill the Hash with the new ProductSeriesIDs from the option List.
				foreach (var series in option.SeriesIds)
				{
					// Duplicate ids are dropped by the set, so a series offered by both sources
					// appears only once.
					merged[option.Name].Add(series);
				}
			}
		}
	}
}
