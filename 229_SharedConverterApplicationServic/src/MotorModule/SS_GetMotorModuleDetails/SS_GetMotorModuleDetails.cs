/*
 * Registers the GetMotorModuleDetails service by handing the injected job and infrastructure to
 * ServiceBaseEx with normal task priority and a request table size of 50. It adds no behaviour of
 * its own, so request handling comes from the base class and the job's Execute.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using System;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.Common;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails
{
    /// <summary>
    /// Smart server class for 'GetMotorModuleDetails'
    /// </summary>
    public class SS_GetMotorModuleDetails : ServiceBaseEx<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>
    {
        /// <summary>
        /// Passed as the last base-constructor argument; the product series filter and motor module
        /// validation services pass 5 here instead.
        /// </summary>
        private const int MaxRequestTableSize = 50;

        #region Construction
        // ==========================================================================================================================================

        /// <summary>
        /// Creates a new instance of <see cref="SS_GetMotorModuleDetails"/>
        /// </summary>
        /// <param name="serviceJob"></param>
        /// <param name="serviceInfrastructure"></param>
        public SS_GetMotorModuleDetails(IServiceJobEx<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult> serviceJob, IServiceInfrastructure serviceInfrastructure) : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }

        #endregion Construction

    }
}
