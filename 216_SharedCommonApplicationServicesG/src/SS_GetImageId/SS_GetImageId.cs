/*
 * Looks up the image id for a product through the image database adapter. JobFunction validates
 * the request first and queries the adapter only when an order number is present and the image
 * type is known. Otherwise it returns a result with an empty id. The service base runs this at low
 * priority with a request table limit of 100.
 */
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainServices.Interfaces.Database;

namespace Shared.Common.ApplicationServices.General.SS_GetImageId
{
    public class SS_GetImageId : ServiceBase<GetImageIdInput, GetImageIdResult>, ISS_GetImageId
    {
        private const int MaxRequestTableSize = 100;
        
        private readonly IDBAdapterForImages _dbAdapterForImages;
        
        #region Constructors
        
        public SS_GetImageId(IServiceInfrastructure serviceInfrastructure, IDBAdapterForImages dbAdapterForImages)
            : base(serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
        {
            _dbAdapterForImages = dbAdapterForImages;
        }
        
        #endregion Constructors



        #region ServiceBase implementation

        protected override GetImageIdResult JobFunction(GetImageIdInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            if (CheckInputParameters(input))
            {
                // ShortOptions is passed through unchecked, so it may be null or empty here.
                return new GetImageIdResult(_dbAdapterForImages.GetImageIdForProduct(input.OrderNumber, input.ShortOptions, input.ImageType));
            }

            return new GetImageIdResult("");
        }

        #endregion

        private bool CheckInputParameters(GetImageIdInput input)
        {
            if (string.IsNullOrEmpty(input.OrderNumber))
            {
                return false;
            }

            // A request whose type is __Unknown__ is rejected the same way as one with no order
            // number.
            if (input.ImageType == DomainModel.Commons.Enums.ImageType.__Unknown__)
            {
                return false;
            }

            return true;
        }
    }
}
