using Shared.Cable.DomainServices.Interfaces;
namespace Shared.Cable.Infrastructure.Factories.Interfaces;

/// <summary>
/// Gives the converter data for power cables of an axis from the factory that fits the axis (drive system or not).
/// </summary>
public interface IConverterDataForPowerCablesInterfaceProvider
{
    IConverterDataForPowerCables GetConverterDataForPowerCables(string axisId);
}
