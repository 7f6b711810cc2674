/*
 * Looks up product data identifiers for one order number across motor and frequency-converter
 * data. JobFunction queries each database adapter in turn and merges both result sets into a
 * single list of strings. Motor entries come first, converted from their ProductId, followed by
 * converter entries taken from the base type of their data id. The service base runs the job at
 * low priority with a request table limit of 50.
 */
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.ApplicationServices.General.SS_FindProductsByOrdernumber;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Motor.DomainModel.ProductData;
using System.Collections.Generic;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Shared.Common.ApplicationServices.General.SS_DEV_FindProductsByOrdernumber
{
    public class SS_DEV_FindProductsByOrdernumber : ServiceBase<DEV_FindProductsByOrdernumberInput, DEV_FindProductsByOrdernumberResult>, ISS_DEV_FindProductsByOrdernumber
    {
        private const int MaxRequestTableSize = 50;
        private readonly IDBAdapterForMotors _dbAdapterForMotor;
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
        private readonly IDBAdapterForCables _dbAdapterForCables;

        #region Constructors

        public SS_DEV_FindProductsByOrdernumber(
            IServiceInfrastructure serviceInfrastructure, 
            IDBAdapterForMotors dbAdapterForMotor,
            IDBAdapterForFreqConv dbAdapterForFreqConv, 
            IDBAdapterForCables dbAdapterForCables)
            : base(serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
        {
            _dbAdapterForMotor = dbAdapterForMotor;
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
            _dbAdapterForCables = dbAdapterForCables;
        }

        #endregion Constructors
        
        #region ServiceBase implementation

        protected override DEV_FindProductsByOrdernumberResult JobFunction(DEV_FindProductsByOrdernumberInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // The order number is passed to the adapters unchecked, so a null or empty order
            // number reaches both queries as is.
            var motors = _dbAdapterForMotor.GetMotorBaseTypeIdsForMatchingOrderNumber(input.Ordernumber);
            var productDataIds = new List < string >();
            
            // A null or empty motor list is treated the same as no matches and contributes
            // nothing.
            if (motors != null && motors.Count > 0)
            {
                foreach (var motor in motors)
                {
                    productDataIds.Add(motor.ProductId.ToString());
                }
            }

            var converters = _dbAdapterForFreqConv.GetFrequencyConvertersWithMatchingOrderNumber(input.Ordernumber);

            if (converters != null && converters.Count > 0)
            {
                foreach (var converter in converters)
                {
                    // The cast requires every converter's DataId to be a BaseProductDataId; any
                    // other type makes this line throw InvalidCastException and ends the job.
                    productDataIds.Add(((BaseProductDataId)converter.DataId).DataIdBaseType);
                }
            }
            
            // With no motors and no converters found, the result holds an empty list, never null.
            return new DEV_FindProductsByOrdernumberResult(productDataIds);
        }

        #endregion
    }
}
