namespace Shared.DQ.DomainModel.Enums;

/// <summary>
/// Kind of a DRIVE-CLiQ accessory; the members are those the database stores (DriveCliqAccessoryTypeDb).
/// </summary>
public enum DriveCliqAccessoryType
{
    CabinetBushing,
    Coupler,
    MountingFlange,
    HighFrequencyClamp
}
