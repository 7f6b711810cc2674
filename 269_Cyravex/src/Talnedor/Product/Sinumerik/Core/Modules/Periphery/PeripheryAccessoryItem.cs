/*
 * Wraps one accessory entry as an article-list item whose Count can never be set above that
 * entry's MaxCount.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;

internal class PeripheryAccessoryItem : ArticleListItem
{
    private int _count;

    public PeripheryMlfbMaxCountData Data { get; }

    public PeripheryAccessoryItem(PeripheryMlfbMaxCountData data)
    {
        Mlfb = data.Mlfb;
        Data = data;

        MultiplesAllowed = data.MaxCount > 1;
    }

    public override int Count
    {
        get => _count;
        set
        {
            // Values above MaxCount are dropped and the old count is kept; with MaxCount 2,
            // setting 3 leaves Count unchanged.
            if (value > Data.MaxCount)
            {
                return;
            }

            _count = value;
        }
    }
}
