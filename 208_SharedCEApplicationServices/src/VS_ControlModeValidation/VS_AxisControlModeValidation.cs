using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.CE.ApplicationServices.VS_ControlModeValidation
{
    /// <summary>
    /// Service for axis control mode validation.
    /// </summary>
    public class VS_AxisControlModeValidation : ServiceBaseEx<ValidateAxisControlModeInput, ValidateAxisControlModeResult>
    {
        #region Members

        /// <summary>
        /// Max Size of RequestMessage Table
        /// </summary>
        const int MaxRequestTableSize = 25; // 25 requests at once

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VS_AxisControlModeValidation"/> class.
        /// </summary>
        public VS_AxisControlModeValidation(IServiceJobEx<ValidateAxisControlModeInput, ValidateAxisControlModeResult> serviceJob, IServiceInfrastructure serviceInfrastructure) : base(serviceJob, serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
        {
        }

        #endregion
    }
}
