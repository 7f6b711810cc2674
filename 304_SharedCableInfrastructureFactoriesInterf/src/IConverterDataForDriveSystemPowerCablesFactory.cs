/*
 * Returns IConverterDataForPowerCables for one axis, identified by its string id.
 */
using Shared.Cable.DomainServices.Interfaces;
namespace Shared.Cable.Infrastructure.Factories.Interfaces;

/// <summary>
/// Drive-system counterpart of IConverterDataForPowerCablesFactory.
/// </summary>
public interface IConverterDataForDriveSystemPowerCablesFactory
{
    IConverterDataForPowerCables GetConverterDataForPowerCables(string axisId);
}
