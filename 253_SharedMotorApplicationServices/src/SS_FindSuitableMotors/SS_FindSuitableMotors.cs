using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.DomainModel;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableMotors
{
    /// <summary>
    /// SS_FindSuitableMotors Application Services
    /// </summary>
    public class SS_FindSuitableMotors : ServiceBaseEx<FindSuitableMotorsInput, FindSuitableMotorsResult>
    {
        //###############################################################################
        /// <summary>A const size of request buffer</summary>
        const int MaxRequestTableSize = 5;
        //###############################################################################

        public SS_FindSuitableMotors(IServiceJobEx<FindSuitableMotorsInput, FindSuitableMotorsResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }
    }
}
