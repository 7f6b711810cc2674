/*
 * Exposes the curve creation job as a service: the injected job does the work, run at low task
 * priority with a request table size of five handed to the base.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves
{
    public class SS_CreateMotionProfileCurves : ServiceBaseEx<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult>
    {
        private const int _maxRequestTableSize = 5;

        public SS_CreateMotionProfileCurves(IServiceJobEx<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
          : base(serviceJob, serviceInfrastructure, TaskPriority.Low, _maxRequestTableSize)
        {
        }
    }
}
