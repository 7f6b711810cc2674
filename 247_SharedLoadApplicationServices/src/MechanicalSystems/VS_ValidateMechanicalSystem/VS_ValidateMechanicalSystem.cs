/*
 * Registers mechanical-system validation as a normal-priority service whose work is done by an
 * injected service job, with its request table limited to five entries.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Load.ApplicationServices.MechanicalSystems.VS_ValidateMechanicalSystem
{
    public class VS_ValidateMechanicalSystem : ServiceBaseEx<ValidateMechanicalSystemInput, ValidateMechanicalSystemResult>
    {
        /// <summary>
        /// Handed to the base constructor as the request table size.
        /// </summary>
        private const int MaxRequestTableSize = 5;

        public VS_ValidateMechanicalSystem(IServiceJobEx<ValidateMechanicalSystemInput, ValidateMechanicalSystemResult> serviceJob, IServiceInfrastructure serviceInfrastructure) :
                                                 base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        { }
    }
}
