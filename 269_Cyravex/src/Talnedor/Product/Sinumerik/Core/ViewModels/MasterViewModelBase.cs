/*
 * Contract for master view models: push updates, and react to changes made elsewhere.
 */
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

internal abstract class MasterViewModelBase : ViewModelBase
{
    public abstract void Update();

    public abstract void UpdatedExternally();
}
