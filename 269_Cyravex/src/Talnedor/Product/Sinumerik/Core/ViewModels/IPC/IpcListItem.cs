/*
 * An article list item for an IPC that holds only the Mlfb given to its constructor.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.IPC;

internal class IpcListItem : ArticleListItem
{
    public IpcListItem(string mlfb)
    {
        Mlfb = mlfb;
    }
}
