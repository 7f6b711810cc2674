namespace Shared.CE.ApplicationServices.VS_ControlElectronicsValidation
{
    using Shared.Common.ApplicationServices.Commons;
    using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
    using Shared.Common.ApplicationServices.Commons.TaskScheduling;
    using Shared.CE.DomainServices;

    /// <summary>
    /// <see cref="VS_ControlElectronicsValidation"/> class implements service for control electronics validation functionality
    /// </summary>
    public class VS_ControlElectronicsValidation : ServiceBaseEx<ControlElectronicsValidationInput, ControlElectronicsValidationResult>
    {
        /// <summary>
        /// Constant used for definition of request cache table size of maximum 25 requests.
        /// </summary>
        private const int MaxRequestTableSize = 25;

        /// <summary>
        /// Initializes a new instance of the <see cref="VS_ControlElectronicsValidation"/> class.
        /// </summary>
        /// <param name="serviceJob"><see cref="IServiceJobEx{TInput, TResult}"/> of control electronics validation service. This service job is used to validate assignment of control units to CPUs. </param>        
        /// <param name="serviceInfrastructure"><see cref="IServiceInfrastructure"/>  implementing database update and logging</param>
        public VS_ControlElectronicsValidation(IServiceJobEx<ControlElectronicsValidationInput, ControlElectronicsValidationResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }
    }
}
