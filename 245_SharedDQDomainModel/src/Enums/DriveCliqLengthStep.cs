namespace Shared.DQ.DomainModel.Enums;

/// <summary>
/// Length steps in which a DRIVE-CLiQ cable is sold; the members are those the database stores (DriveCliqLengthStepDb).
/// </summary>
public enum DriveCliqLengthStep
{
    Fixed,
    OneDecimeter,
    OneMeterThen5Meters
}
