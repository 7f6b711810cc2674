/*
 * Declares a controller contract for filtering possible solutions. It exposes three lists of
 * series options, for gearbox, motor and frequency converter, plus lists of motor/converter and
 * motor/gearbox series combinations and the gearbox portfolio. Selection goes through bulk setters
 * or a save keyed by filter type, and two events signal gearbox-portfolio and solution changes.
 */
using System.Collections.Generic;

using Desktop.Common.UI.Backend.Controller;

using Shared.Common.DomainModel.Commons;
using Shared.Axis.DomainModel;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;

public interface IPossibleSolutionsController : IController
{
	event EventHandler GearPortfolioChanged;
	event EventHandler PossibleSolutionsChanged;

	GearboxPortfolio GearboxForPortfolio { get; }
	IReadOnlyList<MotorFreqConvSeriesCombination> CombinationsMotorFreqConv { get; }
	IReadOnlyList<MotorGearboxSeriesCombination> CombinationsMotorGearbox { get; }
	IReadOnlyList<PossibleOption> GearboxSeriesInformations { get; }
	IReadOnlyList<PossibleOption> MotorSeriesInformations { get; }
	IReadOnlyList<PossibleOption> FreqConverterSeriesInformations { get; }
	bool                          IsMultiAxis { get; }
	/// <summary>
	/// Each SetAll method takes one bool for a whole series list, with one method for each of the
	/// three option lists.
	/// </summary>
	void                          SetAllGearboxSeriesInformation(bool isSelected);
	void                          SetAllMotorSeriesInformation(bool isSelected);
	void                          SetAllFreqConverterSeriesInformation(bool isSelected);
	/// <summary>
	/// modifiedItem is optional and defaults to null, so a call may pass only the filter type.
	/// </summary>
	void                          SaveUserSelectedPossibleSolutions(SeriesFilterType seriesFilterType, PossibleOption modifiedItem = null);
}
