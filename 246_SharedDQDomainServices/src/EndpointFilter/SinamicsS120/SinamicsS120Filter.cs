/*
 * Builds the S120 filtering pipeline. It removes duplicated motor encoders, then encoders above
 * the per-axis limit, and then single-axis control units when a multi-axis one is present.
 */
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.DQ.DomainServices.EndpointFilter.Commons;
using Shared.DQ.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.DQ.DomainServices.EndpointFilter.SinamicsS120
{
    public sealed class SinamicsS120Filter : IEndpointFilter
    {
        private readonly IDBAdapterForControlElectronics _ceDbAdapter;
        public SinamicsS120Filter(IDBAdapterForControlElectronics ceDbAdapter)
        {
            this._ceDbAdapter = ceDbAdapter;
        }
        public IEnumerable<DriveCliqEndpoint?> Filter(IEnumerable<DriveCliqEndpoint?> endpoints)
        {
            var pipeline = new Pipeline<HashSet<DriveCliqEndpoint?>>();
            // ToHashSet copies the input into a new set that the pipes remove from, so the
            // caller's sequence itself is not modified.
            return pipeline.Pipes(new DuplicatedMotorEncoderFilterer(),
                            new EncodersAboveLimitFilterer(_ceDbAdapter),
                            new SingleAxisCuFilterer())
                .GetResultFor(endpoints.ToHashSet());
        }
    }
}
