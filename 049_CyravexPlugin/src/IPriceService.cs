using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Provides the price information for one, or multiple, MLFBs.
/// </summary>
[PublicAPI]
public interface IPriceService
{
    /// <summary>
    /// Gets a the price information for the provided mlfb
    /// </summary>
    Task<PriceInformation> GetPriceInformation(string mlfb);

    /// <summary>
    /// Gets a the price information for the provided mlfbs
    /// </summary>
    /// <returns>list of PriceInformation object and a report message containing list of possible error messages and additional information</returns>
    Task<IEnumerable<PriceInformation>> GetPriceInformation(IEnumerable<string> mlfbs);

    /// <summary>
    /// true if either currentuser has role UserPrice or the user has specified "AccessToken" to access prices in SetApplicationSettings in App.xaml.cs 
    /// </summary>
    bool CanReadPrices();
}
