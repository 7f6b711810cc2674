/*
 * Adds product data lookup by frequency converter product id to the shared converter data, and
 * makes the provider cloneable.
 */
using Shared.Common.DomainModel;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;

namespace Shared.Converter.DomainServices.Interfaces.Internal
{
    /// <summary>
    /// Data provider for frequency converter.
    /// </summary>
    public interface IFreqConvData : IConverterData, ICloneable<IFreqConvData>
    {
        bool TryGetProductData(FreqConvProductId productId, out FreqConvProductData productData);
    }
}
