/*
 * Returns the derated output current of a CSM for a given order number and installation altitude,
 * taken from the injected CSM data provider. A null input yields NaN.
 */
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.DCLink.DomainServices.Interfaces.Internal;

namespace Shared.DCLink.ApplicationServices.SS_GetCsmData
{
    /// <summary>
    /// Service for getting data of a CSM.
    /// </summary>
    public sealed class SS_GetCsmData : ServiceBase<GetCsmDataInput, GetCsmDataResult>, ISS_GetCsmData
    {
        private const int MaxRequestTableSize = 10;
        private readonly ICsmDataProvider _csmDataProvider;

        /// <inheritdoc />
        public SS_GetCsmData(IServiceInfrastructure serviceInfrastructure, ICsmDataProvider csmDataProvider)
            : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
            _csmDataProvider = csmDataProvider;
        }

        /// <inheritdoc />
        protected override GetCsmDataResult JobFunction(GetCsmDataInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            if (input is null)
            {
                // Any ordering comparison with NaN is false, so callers detect this case with
                // double.IsNaN rather than by comparing to zero.
                return new GetCsmDataResult(double.NaN);
            }

            // Cancellation is checked once, before the provider call; the token is not passed into
            // that call.
            cancelToken.ThrowIfCancellationRequested();

            return new GetCsmDataResult(_csmDataProvider.GetDeratedOutputCurrent(input.CsmOrderNumber, input.InstallationAltitude));
        }
    }
}
