using System.Linq;
using System.Threading.Tasks;
using Siemens.PriceApi.Client.Models.Mall.Request;
using Siemens.PriceApi.Client.Models.Mall.Response;
using Siemens.PriceApi.Client.Models;
using Cyravex;


namespace Siemens.PriceApi.Client.Services;

/// <summary>
/// Converts requests and responses between the Siemens Mall API formats and a simplified internal API., 
/// </summary>
public interface IProductPricingConverter
{
    /// <summary>
    /// Converts a request from the simplified internal API format to the Siemens Mall Pricing API format.
    /// </summary>
    /// <param name="clientProductPricingRequest">The request in the simplified internal API format containing product pricing details.</param>
    /// <param name="webSsoId">The Web SSO ID of the user making the request.</param>
    /// <param name="companyAccountNumber">The account number of the company the user is associated with.</param>
    /// <param name="language">The language in which the pricing information should be returned (e.g., "en-US").</param>
    /// <param name="currency">The currency in which the pricing information should be returned (e.g., "USD").</param>
    /// <param name="specialPriceAgreement">The special price agreement identifier, if applicable.</param>
    /// <returns>A <see cref="MallProductPricingRequest"/> object representing the converted request in the Siemens Mall API format.</returns>
    public MallProductPricingRequest ClientToMall(ClientProductPricingRequest clientProductPricingRequest, 
        string webSsoId, string companyAccountNumber, string language, string currency, string specialPriceAgreement);
    /// <summary>
    /// Converts a response from the Siemens Mall API format to the simplified internal API format.
    /// </summary>
    /// <param name="mallProductPricingResponse">The response in the Siemens Mall API format containing product pricing details.</param>
    /// <param name="request">The request in the Siemens Mall API format that was used to fetch the pricing details.</param>
    /// <returns>A <see cref="ClientProductPricingResponse"/> object representing the converted response in the simplified internal API format.</returns>
    public ClientProductPricingResponse MallToClient(MallProductPricingResponse mallProductPricingResponse, MallProductPricingRequest request, bool clearPrices = true);
}
/// <summary>
/// Fetches and translates product pricing information from a Siemens Mall API into a simplified internal API format.
/// </summary>
public interface ISimplePriceService
{
    /// <summary>
    /// Fetches product pricing information for the specified items from the Siemens Mall Price API.
    /// </summary>
    /// <param name="mallProductPricingRequest">The request containing information for the product pricing retrieval.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a <see cref="ClientProductPricingResponse"/> with the product pricing information.</returns>
    /// <exception cref="NetworkException">Thrown when a network error occurs while communicating with the API.</exception>
    /// <exception cref="NotAuthenticatedException">Thrown when the client is not authenticated to access the API.</exception>
    /// <exception cref="ForbiddenException">Thrown when access to the requested resource is forbidden.</exception>
    /// <exception cref="ProductNotFoundException">Thrown when the requested product cannot be found.</exception>
    /// <exception cref="RateLimitedException">Thrown when the API rate limit is exceeded.</exception>
    /// <exception cref="ServerErrorException">Thrown when an internal server error occurs on the API.</exception>
    /// <exception cref="ErrorParsingResponseException">Thrown when the API response cannot be parsed into the expected format.</exception>
    public Task<ClientProductPricingResponse> FetchProductPricesAsync(ClientProductPricingRequest mallProductPricingRequest);
}
