/*
 * Declares a single call that turns portfolio selection data into the possible product series and
 * combinations.
 */
using Shared.Axis.ApplicationServices.SS_GetPossibleProductSeriesAndCombinations;
using Shared.Common.DomainModel.Commons.Axis;

namespace Shared.Axis.Infrastructure.Adapter.Interfaces
{
	public interface ICombinationsServiceCaller
	{
		GetPossibleProductSeriesAndCombinationsResult CallCombinationsService(PortfolioSelectionData data);
	}
}
