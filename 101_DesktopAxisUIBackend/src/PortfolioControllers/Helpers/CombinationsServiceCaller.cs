/*
 * Builds the input for the product-series and combinations service from motor and
 * frequency-converter query values derived from the selection data. It then calls the service
 * synchronously and returns its result unchanged.
 */
using Shared.Axis.ApplicationServices.SS_GetPossibleProductSeriesAndCombinations;
using Shared.Axis.DomainServices;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Axis;
namespace Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;

public sealed class CombinationsServiceCaller : ICombinationsServiceCaller
{
	private readonly IServiceBase<GetPossibleProductSeriesAndCombinationsInput,
		GetPossibleProductSeriesAndCombinationsResult> _getPossibleProductSeriesAndCombinations;

	public CombinationsServiceCaller(
		IServiceBase<GetPossibleProductSeriesAndCombinationsInput,
			GetPossibleProductSeriesAndCombinationsResult> getPossibleProductSeriesAndCombinations)
	{
		_getPossibleProductSeriesAndCombinations = getPossibleProductSeriesAndCombinations;
	}

	public GetPossibleProductSeriesAndCombinationsResult CallCombinationsService(PortfolioSelectionData data)
	{
		var input = new GetPossibleProductSeriesAndCombinationsInput(
			QueryHelper.GetMotorQueryValues(data),
			QueryHelper.GetFrequencyConverterQueryValues(data));

		// Blocks until the service responds; no null check or post-processing is applied here.
		return _getPossibleProductSeriesAndCombinations.RequestSync(input);
	}
}
