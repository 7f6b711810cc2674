/*
 * Exposes motion-profile calculation as a normal-priority service that passes each request to an
 * injected service job.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile
{
    public class SS_CalculateMotionProfile : ServiceBaseEx<CalculateMotionProfileInput, CalculateMotionProfileResult>
    {
        /// <summary>
        /// Handed to the base as the request table size, ten here against five for the
        /// mechanical-system services.
        /// </summary>
        private const int MaxRequestTableSize = 10;

        public SS_CalculateMotionProfile(IServiceJobEx<CalculateMotionProfileInput, CalculateMotionProfileResult> serviceJob,
                                         IServiceInfrastructure serviceInfrastructure) : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }
    }
}
