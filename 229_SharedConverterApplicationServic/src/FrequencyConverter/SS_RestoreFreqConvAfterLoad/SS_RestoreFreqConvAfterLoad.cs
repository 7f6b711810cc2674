/*
 * Runs as a background service that re-resolves stored frequency converter references after a
 * load. For each keyed entry it first looks up the stored data ID. If that finds nothing, it
 * searches by the stored base type order number within that entry's portfolio selection settings.
 * Entries whose resolved pair differs from the stored one are returned under their original key.
 * Entries that are unchanged or cannot be resolved are left out.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Database;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_RestoreFreqConvAfterLoad
{
    public class SS_RestoreFreqConvAfterLoad : ServiceBase<RestoreFreqConvAfterLoadInput, RestoreFreqConvAfterLoadResult>, ISS_RestoreFreqConvAfterLoad
    {
        private const int MaxRequestTableSize = 5;

        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;

        public SS_RestoreFreqConvAfterLoad(IServiceInfrastructure serviceInfrastructure,
                                           IDBAdapterForFreqConv dbAdapterForFreqConv)
            : base(serviceInfrastructure, TaskPriority.VeryHigh, MaxRequestTableSize)
        {
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
        }

        protected override RestoreFreqConvAfterLoadResult JobFunction(RestoreFreqConvAfterLoadInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Starts empty and is returned empty when the input has no entries.
            var changedOrderNumbersByIdentifier = new Dictionary<string, FreqConvDataIdAndBaseType>();

            if (CheckInputParameters(input))
            {
                foreach (var pair in input.FreqConvRestoreInputs)
                {
                    var input4OneFreqConv = pair.Value;
                    var originalDataIdAndBaseType = input4OneFreqConv.DataIdAndBaseType;
                    // An entry without a stored ID and order number has nothing to restore, so it
                    // is skipped and never appears in the result.
                    if (originalDataIdAndBaseType == null)
                    {
                        continue;
                    }

                    // 1. Try to find a matching id
                    var productData = _dbAdapterForFreqConv.GetFrequencyConverterByID(originalDataIdAndBaseType.DataId);
                    // Checked after each ID lookup, so a cancellation throws instead of returning
                    // a partially filled map.
                    cancelToken.ThrowIfCancellationRequested();

                    FreqConvDataIdAndBaseType freqConvDataIdAndBaseType;

                    if (productData != null)
                    {
                        // When the ID still exists, the order number is read again from the
                        // current product data, so a changed order number under an unchanged ID is
                        // still reported.
                        freqConvDataIdAndBaseType = new FreqConvDataIdAndBaseType(productData.DataId, productData.GeneralData.OrderNumber);
                    }
                    else
                    {
                        // 2. When no productData was found we have to search by base type order number
                        freqConvDataIdAndBaseType = _dbAdapterForFreqConv.GetFreqConvDataIdWithOrderNumber(originalDataIdAndBaseType.BaseTypeOrderNumber,
                                                                                                           input4OneFreqConv.PortfolioSelectionSettings);
                    }

                    // Compares through FreqConvDataIdAndBaseType's own Equals. For example, a
                    // stored ID 7 with order number X that reads back as ID 7 with order number Y
                    // is added, while one that reads back unchanged is not. A null lookup result
                    // fails the second test, so an unresolved entry is dropped rather than stored
                    // as null.
                    if (!EqualityComparer<FreqConvDataIdAndBaseType>.Default.Equals(freqConvDataIdAndBaseType, originalDataIdAndBaseType) && freqConvDataIdAndBaseType != null)
                    {
                        changedOrderNumbersByIdentifier.Add(pair.Key, freqConvDataIdAndBaseType);
                    }
                }
            }

            var result = new RestoreFreqConvAfterLoadResult(changedOrderNumbersByIdentifier);

            return result;
        }

        private static bool CheckInputParameters(RestoreFreqConvAfterLoadInput input)
        {
            // A null input or a null entry map throws ArgumentNullException, both naming input. An
            // empty map returns false, so the job returns an empty result instead of failing.
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            if (input.FreqConvRestoreInputs == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            if (input.FreqConvRestoreInputs.Count <= 0)
            {
                return false;
            }

            return true;
        }
    }
}
