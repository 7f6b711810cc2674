/*
 * Returns the search text string for the given mcu identifier.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Core.Data
{
    internal interface ISinumerikSearchTextProvider
    {
        string GetSearchTexts(string mcu);
    }
}
