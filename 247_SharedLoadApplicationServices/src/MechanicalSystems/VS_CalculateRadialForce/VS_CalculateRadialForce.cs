/*
 * Runs a radial-force calculation as a low-priority service job with a request cache of five,
 * delegating the computation to the calculator carried in the input.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using System.Threading;

namespace Shared.Load.ApplicationServices.MechanicalSystems.VS_CalculateRadialForce
{
    public class VS_CalculateRadialForce : ServiceBase<CalculateRadialForceInput, CalculateRadialForceResult>, IVS_CalculateRadialForce
    {
        public VS_CalculateRadialForce(IServiceInfrastructure serviceInfrastructure)
        : base(serviceInfrastructure, TaskPriority.Low, maxRequestCacheSize: 5)
        {
        }

        protected override CalculateRadialForceResult JobFunction(CalculateRadialForceInput input,
                                                                  CancelableProgress<int> progress,
                                                                  CancellationToken cancelToken)
        {
            // Cancellation is checked only before the calculation starts.
            cancelToken.ThrowIfCancellationRequested();
            // Null-conditional access turns a missing input or calculator into a null force
            // instead of an exception, and that null is passed through unchanged in the result.
            var radialForce = input?.RadialForceCalculator?.Calculate();

            return new CalculateRadialForceResult(radialForce);
        }
    }
}
