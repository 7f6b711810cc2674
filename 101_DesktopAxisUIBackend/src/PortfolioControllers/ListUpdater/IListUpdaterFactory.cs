using Shared.Common.DomainModel.Commons;
using Shared.Axis.DomainModel;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ListUpdater;

/// <summary>
/// Defines the contract for a factory that creates list updaters.
/// </summary>
public interface IListUpdaterFactory
{
	/// <summary>
	/// Creates a set of list updaters based on the provided parameters.
	/// </summary>
	/// <param name="seriesFilterType">The type of series filter to apply.</param>
	/// <param name="gearboxSeriesInformations">Informations from gearbox about possible solutions.</param>
	/// <param name="motorSeriesInformations">Informations from motor about possible solutions.</param>
	/// <param name="freqConverterSeriesInformations">Informations from frequency converter about possible solutions.</param>
	/// <param name="combinationsMotorFreqConv">List of possible Motor and Frequency Converter Combinations.</param>
	/// <param name="combinationsMotorGearbox">List of possible Motor and Gearboxes Combinations.</param>
	/// <returns>An enumerable of list updaters.</returns>
	IEnumerable<IListUpdater> Create(SeriesFilterType seriesFilterType,
	                                        IReadOnlyList<PossibleOption> gearboxSeriesInformations,
	                                        IReadOnlyList<PossibleOption> motorSeriesInformations,
	                                        IReadOnlyList<PossibleOption> freqConverterSeriesInformations,
	                                        IReadOnlyList<MotorFreqConvSeriesCombination> combinationsMotorFreqConv,
	                                        IReadOnlyList<MotorGearboxSeriesCombination> combinationsMotorGearbox);
}
