/*
 * Text identifiers for the two selection titles; each value equals its field name.
 */
namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Core;
internal struct TextIds
{
    public const string AccessorySelectionTitle = "AccessorySelectionTitle";

    public const string MainArticleSelectionTitle = "MainArticleSelectionTitle";
}
