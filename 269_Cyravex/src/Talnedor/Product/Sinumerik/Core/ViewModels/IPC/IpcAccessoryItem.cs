/*
 * An article list item for an IPC accessory that carries only the Mlfb passed in.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.IPC;

internal class IpcAccessoryItem : ArticleListItem
{
    public IpcAccessoryItem(string mlfb)
    {
        Mlfb = mlfb;
    }
}
