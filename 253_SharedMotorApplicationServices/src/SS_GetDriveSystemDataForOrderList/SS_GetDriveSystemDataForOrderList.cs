using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.SS_GetDriveSystemDataForOrderList
{
    /// <summary>
    ///     System Service to get DriveSystem data for the order list by given motorProductDataId.
    /// </summary>
    public class SS_GetDriveSystemDataForOrderList : ServiceBaseEx<GetDriveSystemDataForOrderListInput, GetDriveSystemDataForOrderListResult>
    {
        /// <summary>
        /// The value is passed to the base service as its request table size. It is larger than the
        /// details service's 5, which suits order lists that issue many lookups.
        /// </summary>
        private const int MaxRequestTableSize = 50;

        #region Constructor

        /// <summary>
        /// Instantiates a new instance of the <see cref="SS_GetDriveSystemDataForOrderList"/> class.
        /// </summary>
        /// <param name="serviceJob"></param>
        /// <param name="serviceInfrastructure"></param>
        public SS_GetDriveSystemDataForOrderList(IServiceJobEx<GetDriveSystemDataForOrderListInput, GetDriveSystemDataForOrderListResult> serviceJob,
            IServiceInfrastructure serviceInfrastructure):
            base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }

        #endregion Constructor
    }
}
