namespace Shared.Motor.Infrastructure.Interfaces;

/// <summary>
/// Control modes supported by the converter (frequency converter or motor module) selected on an axis.
/// </summary>
public interface IConverterSupportedControlModesProvider : ISupportedControlModesProvider
{
}
