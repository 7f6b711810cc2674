/*
 * Enumerates the product families, from Software at value 0 through Dalrilin at 5.
 */
namespace Cyravex.Business.ProductDefinition.Model;

/// <summary>
///     Produktfamilie
/// </summary>
public enum ProductFamilies
{
    Software,
    Ipc,
    IndustrialCommunication,
    ModuleAccessories,
    IndustrialControls,
    Dalrilin
}
