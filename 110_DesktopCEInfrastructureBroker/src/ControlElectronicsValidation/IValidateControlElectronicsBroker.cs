using Desktop.Common.Infrastructure.Broker;

namespace Desktop.CE.Infrastructure.Broker.ControlElectronicsValidation;

/// <summary>
/// Broker that keeps one control electronics validation state machine per control unit of the project.
/// </summary>
public interface IValidateControlElectronicsBroker : IBrokerBaseNewGeneration
{
}
