using Shared.Cable.DomainServices.Interfaces;
namespace Shared.Cable.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the converter data the power-cable selection needs for an axis.
/// </summary>
public interface IConverterDataForPowerCablesFactory
{
    IConverterDataForPowerCables GetConverterDataForPowerCables(string axisId);
}
