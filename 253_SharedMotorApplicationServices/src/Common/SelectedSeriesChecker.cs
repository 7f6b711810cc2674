/*
 * Reports, for each component kind, whether any series was selected; a null source counts as not
 * selected.
 */
using Shared.Motor.DomainServices.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Motor.ApplicationServices.Common;
public static class SelectedSeriesChecker
{
	public static (bool motorWasSelected, bool gearboxWasSelected, bool converterWasSelected) WereSeriesSelectedInPortfolio(
		IEnumerable<int>? selectedMotorSeries,
		IEnumerable<int>? selectedGearboxSeries,
		IConverterDataProvider? converterDataProvider)
	{
		var (selectedMotorWasSoFar, selectedConverterWasSoFar) = WereSeriesSelectedInPortfolio(selectedMotorSeries, converterDataProvider);

		// Gearbox selection is true only for a non-null sequence with at least one element.
		var selectedGearboxWasSoFar = selectedGearboxSeries?.Any() ?? false;

		return (selectedMotorWasSoFar, selectedGearboxWasSoFar, selectedConverterWasSoFar);
	}

	public static (bool motorWasSelected, bool converterWasSelected) WereSeriesSelectedInPortfolio(
		IEnumerable<int>? selectedMotorSeries,
		IConverterDataProvider? converterDataProvider)
	{
		var selectedMotorWasSoFar = selectedMotorSeries?.Any() ?? false;

		// Converter selection depends on the provider's relevant converter series, not on a list
		// passed in, and is false when the provider or its result is null.
		var selectedConverterWasSoFar = converterDataProvider?.GetRelevantConverterSeriesInfos()?.Any() ?? false;

		return (selectedMotorWasSoFar, selectedConverterWasSoFar);
	}
}
