/*
 * Filters endpoints of a single-axis topology with a one-stage pipeline, the
 * duplicated-motor-encoder removal, run on a new set copied from the input.
 */
using Shared.DQ.DomainServices.EndpointFilter.Commons;
using Shared.DQ.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.DQ.DomainServices.EndpointFilter.SingleAxis
{
    public sealed class SingleAxisFilter : IEndpointFilter
    {
        public IEnumerable<DriveCliqEndpoint?> Filter(IEnumerable<DriveCliqEndpoint?> endpoints)
        {
            var pipeline = new Pipeline<HashSet<DriveCliqEndpoint?>>();
            return pipeline.Pipes(new DuplicatedMotorEncoderFilterer())
                .GetResultFor(endpoints.ToHashSet());
        }
    }
}
