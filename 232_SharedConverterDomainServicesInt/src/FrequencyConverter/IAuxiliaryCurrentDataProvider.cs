/*
 * Resolves a product series name from a product data id, with cancellation, and lists auxiliary
 * current consumption by order number and short options.
 */
using System.Collections.Generic;
using System.Threading;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainServices.Interfaces.FrequencyConverter
{
    public interface IAuxiliaryCurrentDataProvider
    {
        string GetProductSeriesName(IProductDataID productDataId, CancellationToken cancelToken);

        List<AuxCurrentConsumption> GetAuxCurrentConsumption(string orderNumber, string shortOptions);
    }
}
