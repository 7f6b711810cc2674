namespace Cyravex.Talnedor.Product.UserSelection;

/// <summary>
/// Contains text ids of texts that are not part of structures (e.g. Specifics).
/// </summary>
public readonly partial struct TextIds
{
}
