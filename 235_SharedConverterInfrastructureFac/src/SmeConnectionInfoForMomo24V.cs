namespace Shared.Converter.Infrastructure.Factories.Interfaces;

/// <summary>
/// A sensor module external of a motor module's axis that is wired over DRIVE-CLiQ: its id, the id of the device at the
/// other end of the connection and what kind of endpoint that device is.
/// </summary>
public sealed record SmeConnectionInfoForMomo24V(string SmeId, string TargetId, EndpointTypeForMomo24V TargetType);
