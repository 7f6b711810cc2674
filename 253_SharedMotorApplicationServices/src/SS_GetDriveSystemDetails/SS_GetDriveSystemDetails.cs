using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails
{
    /// <summary>
    ///     System Service to get DriveSystem data by given motorProductDataId.
    /// </summary>
    public class SS_GetDriveSystemDetails: ServiceBaseEx<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult>
    {
        /// <summary>
        /// The value is passed to the base service as its request table size; this service allows 5
        /// and the order list service allows 50.
        /// </summary>
        private const int MaxRequestTableSize = 5;

        #region Constructor

        /// <summary>
        /// Instantiates a new instance of the <see cref="SS_GetDriveSystemDetails"/> class.
        /// </summary>
        /// <param name="serviceJob"></param>
        /// <param name="serviceInfrastructure"></param>
        public SS_GetDriveSystemDetails(IServiceJobEx<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> serviceJob,
            IServiceInfrastructure serviceInfrastructure):
            base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }

        #endregion Constructor
    }
}
