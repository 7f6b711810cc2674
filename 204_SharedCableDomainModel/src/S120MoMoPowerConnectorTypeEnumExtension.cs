// Order numbers of the S120 motor module power connectors (missing from the first commit; the numbers are those 125's project migrator knows).
namespace Shared.Cable.DomainModel;

public static class S120MoMoPowerConnectorTypeEnumExtension
{
    /// <summary>
    /// The order number of the power connector article, or null for a type that is no connector
    /// article (Undefined, NoPowerConnector).
    /// </summary>
    public static string? GetOrderNumber(this S120MoMoPowerConnectorType powerConnectorType)
    {
        return powerConnectorType switch
        {
            S120MoMoPowerConnectorType.ScrewTerminals => "6SL3162-2MA00-0AC0",
            S120MoMoPowerConnectorType.SpringLoadedTerminals => "6SL3162-2MB00-0AC0",
            _ => null
        };
    }
}
