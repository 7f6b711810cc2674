using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using System;

namespace Shared.Converter.ApplicationServices.MotorModule.VS_ValidateMotorModule
{
    /// <summary>
    /// Class for validation of dimensioning of MotorModules
    /// </summary>
    public class VS_ValidateMotorModule : ServiceBaseEx<ValidateMotorModuleInput, ValidateMotorModuleResult>
    {
        #region Construction
        // ==========================================================================================================================================

        /// <summary>
        /// Creates a new instance of <see cref="VS_ValidateMotorModule"/>
        /// </summary>
        /// <param name="serviceJob"></param>
        /// <param name="serviceInfrastructure"></param>
        public VS_ValidateMotorModule(IServiceJobEx<ValidateMotorModuleInput, ValidateMotorModuleResult> serviceJob, IServiceInfrastructure serviceInfrastructure) : base(serviceJob, serviceInfrastructure, TaskPriority.VeryHigh, 5)
        {
        }

        #endregion Construction

    }
}
