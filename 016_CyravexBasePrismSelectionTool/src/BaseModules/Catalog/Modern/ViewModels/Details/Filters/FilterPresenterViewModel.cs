/*
 * Serves as the base for filter panels over one catalog item. It resolves the text provider,
 * locale component and product service through the service locator and subscribes to text changes.
 * It also holds the filtered item collection, the changing, changed and success events, and a
 * reset-category command whose action subclasses supply. Dispose drops the command and detaches
 * the text handler.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;

internal abstract class FilterPresenterViewModel : ViewModelBase
{
    internal readonly ICatalogItem CatalogItem;
    internal ILocaleAppComponent LocaleAppComponent;
    internal ITextProvider<string> TextProvider;

    private ObservableCollection<CatalogFilterItem> _filterItems;

    protected FilterPresenterViewModel(ICatalogItem catalogItem)
    {
        CatalogItem = catalogItem;

        TextProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
        // Detached in Dispose; until then the provider's event keeps this view model reachable.
        TextProvider.TextChanged += OnCurrentCulturChanged;

        LocaleAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        ProductService = ServiceLocator.Current.GetInstance<IProductService>();

        // The command can always execute, so RefreshCommands only re-raises CanExecuteChanged.
        ResetCategoryCommand = new DelegateCommand<SelectionCategory>(
            OnResetCategoryCommandExecute,
            category => true);
    }

    public event Action FilterItemsChanged;
    public event Action FilterItemsChanging;
    public event Action FilterSuccess;

    public virtual int ActiveFilterCount => 0;
    public Action CreationByFilterFunc { get; private set; }

    /// <summary>
    /// Created on first access and then reused, so bindings and later Clear or AddRange calls share
    /// one instance.
    /// </summary>
    public ObservableCollection<CatalogFilterItem> FilterItems => _filterItems ??= new ObservableCollection<CatalogFilterItem>();

    public string IdPrefix
    {
        get
        {
            // Plugin filter items carry their own prefix. Other items read the "FilterIdPrefix"
            // article property, and a null from the service gives null.
            if (CatalogItem is PluginFilterCatalogItem pluginCatalog)
            {
                return pluginCatalog.IdPrefix;
            }

            var idPrefix = ProductService.GetArticlePropertyValue(CatalogItem.Id, "FilterIdPrefix");

            return idPrefix?.ToString();
        }
    }

    public DelegateCommand<SelectionCategory> ResetCategoryCommand { get; private set; }

    protected IProductService ProductService { get; }

    public override void Dispose()
    {
        base.Dispose();
        UnregistCommands();

        if (TextProvider != null)
        {
            TextProvider.TextChanged -= OnCurrentCulturChanged;
        }
    }

    internal virtual void OnCurrentCulturChanged(CultureInfo newCultureInfo)
    {
    }

    internal void RaiseFilterSuccess(Action creationByFilterFunc)
    {
        // Stored before the event fires, so handlers can read CreationByFilterFunc.
        CreationByFilterFunc = creationByFilterFunc;
        FilterSuccess?.Invoke();
    }

    internal void RaiseOptionChanged()
    {
        // Subclasses raise the changing event before recomputing FilterItems and this one after
        // it.
        FilterItemsChanged?.Invoke();
    }

    internal void RaiseOptionChanging()
    {
        FilterItemsChanging?.Invoke();
    }

    internal virtual void RefreshCommands()
    {
        ResetCategoryCommand?.RaiseCanExecuteChanged();
    }

    internal virtual void UnregistCommands()
    {
        // Once the command is dropped, RefreshCommands does nothing because of its
        // null-conditional call.
        ResetCategoryCommand = null;
    }

    protected abstract void OnResetCategoryCommandExecute(SelectionCategory category);

    public abstract void ResetFilter();
}
