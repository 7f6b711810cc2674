/*
 * Declares the abstract view-model base requiring Update and UpdatedExternally, each taking an
 * IUpdateHandler.
 */
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

internal abstract class SinumerikViewModelBase : ViewModelBase
{
    public abstract void Update(IUpdateHandler updateHandler);

    public abstract void UpdatedExternally(IUpdateHandler updateHandler);
}
