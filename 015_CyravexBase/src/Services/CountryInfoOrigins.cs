namespace Cyravex.Base.Services;

/// <summary>
/// Tells where the country information came from.
/// </summary>
public enum CountryInfoOrigins
{
    Mall,
    WindowsRegion,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    OperatingSystem
}
