/*
 * Two search source values: TstCloud as 0 and Tst as 1.
 */
namespace Cyravex.SelectionTool.Product.ProductSearch.ValueObjects
{
    public enum SearchSources
    {
        TstCloud,
        Tst
    }
}
