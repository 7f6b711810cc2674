/*
 * Fuseless is 1 and Fused is 2, the same as the first three members of LoadFeeder.ProtectionType.
 */
namespace Cyravex.Plugin.Product.ElectricalSettings;

public enum ProtectionType
{
    None,
    Fuseless,
    Fused
}
