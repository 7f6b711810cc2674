/*
 * Lists the unreserved, non-predefined lines of a topology that can still take a given endpoint,
 * judged by weighted endpoint counts.
 */
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.Extensions
{
    public static class TopologyStateExtensions
    {
        #region Public Methods
        // Candidate filter
        public static IEnumerable<DriveCliqLine> GetLinesWithSufficientCapacity(this TopologyState state, DriveCliqEndpoint endpoint)
        {
            if (state is null)
            {
                yield break;
            }
            int endpointValue = TopologyDataProvider.GetWeightedEndpointValue(endpoint);

            // The whole topology is capped at 24 weighted endpoints and each line at 14. With
            // lines totalling 20 and an endpoint value of 3, the total of 23 passes, yet a line
            // already at 12 is skipped because 15 exceeds 14.
            if ((state.Lines.Sum(l => l.WeightedEndpointCount) + endpointValue) > 24)
            {
                yield break;
            }

            var freeLines = state.Lines.Where(line => line.IsReserved() is false && line.IsPredefined() is false);
            foreach (var line in freeLines)
            {
                if (line.WeightedEndpointCount + endpointValue <= 14)
                {
                    yield return line;
                }
            }
        }
        #endregion
    }
}
