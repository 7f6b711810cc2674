/*
 * Service that looks up a frequency converter by product id and returns the series, description,
 * construction type, rated power and frame size needed for an order list. JobFunction checks the
 * input, observes cancellation, and then asks the database adapter for the product data sheet. The
 * result's flags tell invalid input apart from a product that is missing from the database.
 */
using System;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvData4OrderList
{
    public class SS_GetFreqConvData4OrderList : ServiceBase<GetFreqConvData4OrderListInput, GetFreqConvData4OrderListResult>, ISS_GetFreqConvData4OrderList
    {
        private const uint MaxRequestTableSize = 50;
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;

        /// <summary>
        /// The service registers with the base class at very high task priority and with a request
        /// table of at most 50 entries.
        /// </summary>
        public SS_GetFreqConvData4OrderList(IServiceInfrastructure serviceInfrastructure, IDBAdapterForFreqConv dbAdapterForFreqConv)
            : base(serviceInfrastructure, TaskPriority.VeryHigh, MaxRequestTableSize)
        {
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
        }

        protected override GetFreqConvData4OrderListResult JobFunction(GetFreqConvData4OrderListInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // The pessimistic (false, false) result is prepared up front and is returned as it is
            // when validation fails.
            GetFreqConvData4OrderListResult result = new GetFreqConvData4OrderListResult(false, false);

            if (!CheckInputParameters(input))
            {
                return result;
            }

            // Cancellation is checked after the inexpensive validation and before the database
            // access.
            cancelToken.ThrowIfCancellationRequested();

            result = ExtractFrequencyConverterInfo(input);

            return result;
        }

        private bool CheckInputParameters(GetFreqConvData4OrderListInput input)
        {
            // A product id must be present and must have a non-empty order number. Any other input
            // is treated as invalid.
            return input.ProductId != null && !String.IsNullOrEmpty(input.ProductId.OrderNumber);
        }

        private GetFreqConvData4OrderListResult ExtractFrequencyConverterInfo(GetFreqConvData4OrderListInput input)
        {
            // Get product data sheet data
            FreqConvProductData productData = _dbAdapterForFreqConv.GetConverter(input.ProductId);

            if (productData == null)
            {
                // A valid request for an unknown product yields the (false, true) status result.
                return new GetFreqConvData4OrderListResult(false, true);
            }

            // The extra-low-voltage test uses the mains phases and the mains frequency. A missing
            // frequency is passed as the default value of its type.
            bool isExtraLowVoltage = StandardSupplySystemExtensions.IsExtraLowVoltage(productData.EnvironmentalConstraints.MainsPhases, productData.ElectricalData.MainsFrequency.GetValueOrDefault());

            return new GetFreqConvData4OrderListResult(
                    productData.GeneralData.Series,
                    productData.GeneralData.SeriesDescription,
                    productData.GeneralData.TypeOfConstruction,
                    productData.ElectricalData.RatedPower,
                    isExtraLowVoltage ? String.Empty : productData.GeneralData.FrameSize);
        }
    }
}
