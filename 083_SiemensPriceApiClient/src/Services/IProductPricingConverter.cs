/*
 * Translates between the client request/response and the Mall wire formats. MallToClient needs the
 * exact request that ClientToMall produced, because only that request holds the generated line
 * ids.
 */
using Siemens.PriceApi.Client.Models;
using Siemens.PriceApi.Client.Models.Mall.Request;
using Siemens.PriceApi.Client.Models.Mall.Response;

namespace Siemens.PriceApi.Client.Services;

public interface IProductPricingConverter
{
    MallProductPricingRequest ClientToMall(ClientProductPricingRequest clientProductPricingRequest, string webSsoId,
        string companyAccountNumber, string language, string? currency, string specialPriceAgreement);

    ClientProductPricingResponse MallToClient(MallProductPricingResponse mallResponse,
        MallProductPricingRequest request, bool clearPrices = true);
}
