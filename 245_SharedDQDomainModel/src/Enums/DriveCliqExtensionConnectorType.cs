namespace Shared.DQ.DomainModel.Enums;

/// <summary>
/// Connector between a DRIVE-CLiQ cable and its extension: a bushing or one of the connector codes DC, DD, DE
/// (as the connector handling of the DQ domain services distinguishes them).
/// </summary>
public enum DriveCliqExtensionConnectorType
{
    Bushing,
    DC,
    DD,
    DE
}
