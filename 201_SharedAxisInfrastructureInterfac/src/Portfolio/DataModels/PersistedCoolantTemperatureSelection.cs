/*
 * Stored coolant temperature source; UNKNOWN is 0, hence the default value.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedCoolantTemperatureSelection
{
    UNKNOWN,
    CatalogValue,
    Manually
}
