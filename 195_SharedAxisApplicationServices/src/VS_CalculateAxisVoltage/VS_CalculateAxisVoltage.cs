using Shared.Axis.DomainServices.Interfaces;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

using Shared.Converter.DomainServices.Interfaces;
using Shared.Converter.DomainServices.Interfaces.LineModule;


namespace Shared.Axis.ApplicationServices.VS_CalculateAxisVoltage
{
    /// <summary>
    /// This service job calculates the Dc-Link Voltage and the Fluctuation Voltage.
    /// </summary>
    public class VS_CalculateAxisVoltage : ServiceBaseEx<CalculateAxisVoltageInput, CalculateAxisVoltageResult>
    {
        /// <summary>
        /// The maximum size of the request table.
        /// </summary>
        private const int MaxRequestTableSize = 25;

        /// <summary>
        /// Initializes a new instance of the <see cref="Shared.Axis.ApplicationServices.VS_CalculateAxisVoltage.VS_CalculateAxisVoltage" /> class.
        /// </summary>
        /// <param name="serviceJob">The service job instance provided by the DI container. It is registered on the type dynamically created at runtime.</param>
        /// <param name="serviceInfrastructure">The service infrastructure instance that provides generic functions needed by this service.</param>
        public VS_CalculateAxisVoltage(IServiceJobEx<CalculateAxisVoltageInput, CalculateAxisVoltageResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }
    }
}
