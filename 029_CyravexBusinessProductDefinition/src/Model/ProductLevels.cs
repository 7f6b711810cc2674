namespace Cyravex.Business.ProductDefinition.Model;

/// <summary>
///     Ebene der Produktdefinition
/// </summary>
public enum ProductLevels
{
    ProductFamily,
    ProductType,
    Mapping
}
