namespace Shared.DQ.DomainModel.Enums;

/// <summary>
/// Kind of a DRIVE-CLiQ accessory; the members are those the database stores (DriveCliqAccessoryTypeDb).
/// </summary>
public enum DriveCliqAccessoryType
{
    CabinetBushing,
    Coupler,
    MountingFlange,
    HighFrequencyClamp,

    // Cabinet-wall jack socket and the closing caps of RJ45 couplings, which 158's connection configurator lists
    // (ConnectionsConfiguratorController); the database stores no such kind (DriveCliqAccessoryTypeDb), so no
    // accessory carries them here.
    JackSocket,
    JackSocketClosingCap,
    ClosingCap,

    // The M17 mounting flanges (with and without high-frequency clamp) that 159's cable selector offers for the cabinet
    // wall crossing (CablesSelectorViewModel); this tree's MountingFlange is the M12 kind (238's Coupler mapping, 246's
    // DriveCliqConnectorHandler), and the database stores no M17 kind, so the handler's mounting-flange fallback applies.
    MountingFlangeM17,
    MountingFlangeM17WithHighFrequencyClamp
}
