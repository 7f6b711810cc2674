namespace Cyravex.Base.Services;

/// <summary>
/// Tells where the country information came from.
/// </summary>
public enum CountryInfoOrigins
{
    Mall,
    WindowsRegion
}
