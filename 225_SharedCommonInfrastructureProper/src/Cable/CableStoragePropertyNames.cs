/*
 * Stores the cable-connection validation state and result under short "_VS" and "_VR" keys, and
 * the detailed cable results under a separate key.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Cable;

public static class CableStoragePropertyNames
{
    public const string CableConnectionsValidationState = "CableConnections_VS";
    public const string CableConnectionsValidationResult = "CableConnections_VR";

    public const string CableValidationResultDetails = "Cables_ResultDetails";
}
