namespace Cyravex.Business.ProductDefinition.Model;

/// <summary>
///     Ebene der Produktdefinition
/// </summary>
public enum ProductLevels
{
    ProductFamily,
    ProductType,
    Mapping,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    DeliveryModel,
    Family,
    Product,
    Type
}
