using Desktop.Common.Infrastructure.Broker;

namespace Desktop.Converter.Infrastructure.Broker.LineModule.ValidateLineModule;

/// <summary>
/// Broker that keeps one line module validation state machine per device of the project.
/// </summary>
public interface IValidateLineModuleBroker : IBrokerBaseNewGeneration
{
}
