using Desktop.Common.Infrastructure.Broker;

namespace Desktop.DQ.Infrastructure.Broker.DriveCliqTopologyValidation;

/// <summary>
/// Broker that keeps one DRIVE-CLiQ topology validation state machine per DRIVE-CLiQ adapter of the project.
/// </summary>
public interface IValidateDriveCliqTopologyBroker : IBrokerBaseNewGeneration
{
}
