/*
 * Exposes the configuration-change job as a service by handing it to ServiceBaseEx with low task
 * priority and a request table limit of 10; the class adds no behaviour of its own.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;

namespace Shared.Common.ApplicationServices.General.SS_ChangeConfiguration
{
    public class SS_ChangeConfiguration: ServiceBaseEx<ChangeConfigurationInput, ChangeConfigurationResult>
    {
        private const int _maxRequestTableSize = 10;

        #region Constructors

        public SS_ChangeConfiguration(IServiceJobEx<ChangeConfigurationInput, ChangeConfigurationResult> serviceJob,
                                      IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Low, _maxRequestTableSize)
        {
        }

        #endregion Constructors
    }
}
