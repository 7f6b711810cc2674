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
    DE,

    // RJ45 coupling between a cable and its extension, which 158's connection configurator closes with a cap
    // (ConnectionsConfiguratorController); the connector handling of the DQ domain services offers none.
    RJ45,

    // M17 speed-connect coupling that 159's cable selector offers (CablesSelectorViewModel); DC, DD and DE stand for the
    // M12, Ix and M17 full-thread couplings (246's DriveCliqConnectorHandler), none for this one.
    M17SpeedConnect
}
