/*
 * Job that reads the capacitor module from the DC-Link database adapter and wraps it in a result,
 * reporting progress before and after the query.
 */
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.DCLink.DomainServices.Interfaces.Database;

namespace Shared.DCLink.ApplicationServices.SS_GetCapacitorModule
{
    /// <summary>
    /// Service-job for getting capacitor module.
    /// </summary>
    public class GetCapacitorModuleServiceJob : ServiceJobExBase<GetCapacitorModuleInput, GetCapacitorModuleResult>
    {
        private readonly IDBAdapterForDcLink _dbAdapterForDcLink;

        /// <inheritdoc />
        public GetCapacitorModuleServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForDcLink dbAdapterForDcLink)
            : base(serviceInfrastructure)
        {
            _dbAdapterForDcLink = dbAdapterForDcLink;
        }

        /// <inheritdoc />
        public override GetCapacitorModuleResult Execute(GetCapacitorModuleInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // The double 1.0 is truncated to the int 1, so the first report is 1 percent. The only
            // other report is 100, sent after the query.
            var percent = 1.0;
            progress?.Report((int)percent, cancelToken);

            var data = _dbAdapterForDcLink.GetCapacitorModule();

            progress?.Report(100, cancelToken);

            return new GetCapacitorModuleResult(data);
        }
    }
}
