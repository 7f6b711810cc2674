/*
 * Fetches product prices by posting to the TST cloud Pricing API. The request's article numbers
 * are counted per MLFB and sent with the SAP account and special price agreement from app
 * settings. Each returned price is copied into the client library's ProductPrice model. If there
 * is no result or no price list, the response is empty. Exceptions from the HTTP call are not
 * caught here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using System;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Web;
using Cyravex.Logging;
using Siemens.PriceApi.Client.Models;
using Siemens.PriceApi.Client.Services;

namespace Cyravex.SelectionTool.Platform.Siemens.Mall
{
    public class TstSimplePricingService : ISimplePriceService
    {
        private readonly IUrlService _urlService;
        private readonly IAppSettings _appSettings;
        private readonly IHttpService _httpService;

        public TstSimplePricingService(IHttpService httpService,
                                       IUrlService urlService,
                                       IAppSettings appSettings)
        {
            _httpService = httpService;
            _urlService = urlService;
            _appSettings = appSettings;
        }

        public async Task<ClientProductPricingResponse> FetchProductPricesAsync(ClientProductPricingRequest mallProductPricingRequest)
        {
            var response = new ClientProductPricingResponse();

            // Counts how many entries share each Mlfb, ignoring the other fields of each quantity
            // entry. For example, two entries for M1 and one for M2 give {M1:2, M2:1}.
            var itemDictionary = mallProductPricingRequest.Quantities.Select(x => x.Mlfb).GroupBy(x => x).ToDictionary(g => g.Key, g => g.Count());

            var url = _urlService.GetTstCloudUrl("Api/Pricing");

            var bodyObject = new ProductPriceRequestContent
                             {
                                 SapAccountId = _appSettings.SapAccountId,
                                 SpecialPriceAgreement = _appSettings.SpecialPriceAgreement,
                                 Articles = itemDictionary.ToArray()
                             };

            // The fully qualified cloud response type is used because the client response type has
            // the same name.
            var result = await _httpService.PostAsync<Cyravex.TstCloud.Business.Pricing.ClientProductPricingResponse>(url, JsonContent.Create(bodyObject));

            if (result?.Prices != null)
            {
                // global:: is required because, inside this namespace, a bare "Siemens" would
                // resolve to Cyravex.SelectionTool.Platform.Siemens.
                response.Prices.AddRange(result.Prices.Select(p => new global::Siemens.PriceApi.Client.Models.ProductPrice
                                                                    {
                                                                        Currency = p.Currency,
                                                                        CustomerPrice = p.CustomerPrice,
                                                                        Found = p.Found,
                                                                        ListPrice = p.ListPrice,
                                                                        Mlfb = p.Mlfb,
                                                                        NeedsRequestForCustomerPrice = p.CustomerPriceOnRequest,
                                                                        NeedsRequestForListPrice = p.PriceOnRequest,
                                                                        Quantity = p.Quantity,
                                                                        Units = p.Units,
                                                                        UnitUiValue = p.UnitUiValue
                                                                    }));
            }

            return response;
        }
    }
}
