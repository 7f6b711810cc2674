/*
 * Removes single-axis control units from the endpoint set, but only when a multi-axis control unit
 * is also present.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.DQ.DomainServices.EndpointFilter.SinamicsS120
{
    public sealed class SingleAxisCuFilterer : PipeBase<HashSet<DriveCliqEndpoint?>>
    {
        #region Protected Methods

        protected override void HandleRequest(HashSet<DriveCliqEndpoint?> input)
        {
            if (input == null)
            {
                return;
            }
            var multiAxisCUs = input.Where(x => x.EndpointDevice.IsMultiAxisControlUnit());
            var singleAxisCUs = input.Where(x => x.EndpointDevice.IsSingleAxisControlUnit());
            // A set with only single-axis control units, or only multi-axis ones, passes through
            // unchanged.
            if (multiAxisCUs.Any() && singleAxisCUs.Any())
            {
                input.ExceptWith(singleAxisCUs);
            }
        }
        #endregion
    }
}
