/*
 * Registers the pricing client's services as singletons, and gives the request sender a fixed URL
 * and API key.
 */
using Microsoft.Extensions.DependencyInjection;

using Siemens.PriceApi.Client.Services;
using Siemens.UserInfo.Client.DependencyInjection;

namespace Siemens.PriceApi.Client.DependencyInjection;

public static class ServicesCollectionExtensions
{
    public static IServiceCollection AddPricingApi(this IServiceCollection services, UrlWithApiKey urlWithApiKey)
    {
        // IHttpClientFactory must already be registered in the container, or resolving this
        // service throws.
        services.AddSingleton<IPriceRequestService>(sp =>
            new PriceRequestService(sp.GetRequiredService<IHttpClientFactory>(), urlWithApiKey));
        services
            .AddSingleton<IPriceService, PriceService>();
        services.AddSingleton<IProductPricingConverter,
            ProductPricingConverter>();

        return services;
    }
}
