/*
 * Holds a properties panel and a catalog, both child view models that the factory builds fresh on
 * Refresh and that Reset sets back to null. Update passes both through the shared update handler
 * and dereferences them without a null check, so it must run only after Refresh. UpdatedExternally
 * tolerates missing children and then signals a change for every property.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.MotionControl;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

internal class ConfiguratorMasterViewModel : MasterViewModelBase
{
    private readonly IUpdateHandler _updateHandler;
    private readonly IViewModelFactory _viewModelFactory;

    public ConfiguratorMasterViewModel(IUpdateHandler updateHandler, IViewModelFactory viewModelFactory)
    {
        _updateHandler = updateHandler;
        _viewModelFactory = viewModelFactory;
    }

    public SinumerikViewModelBase Catalog { get; private set; }
    public SinumerikViewModelBase Properties { get; private set; }

    public override void Refresh()
    {
        base.Refresh();

        // Each Refresh swaps in new instances, so bindings pick up the new children only through
        // the base refresh or the notification sent at the end of UpdatedExternally.
        Properties = _viewModelFactory.Properties();
        Catalog = _viewModelFactory.Catalog();
    }

    public override void Reset()
    {
        base.Reset();

        Properties = null;
        Catalog = null;
    }

    public override void Update()
    {
        Properties.Update(_updateHandler);
        Catalog.Update(_updateHandler);
    }

    public override void UpdatedExternally()
    {
        Properties?.UpdatedExternally(_updateHandler);
        Catalog?.UpdatedExternally(_updateHandler);

        // A null property name tells bindings that every property may have changed, so they reread
        // Properties and Catalog as well.
        OnPropertyChanged((string)null);
    }
}
