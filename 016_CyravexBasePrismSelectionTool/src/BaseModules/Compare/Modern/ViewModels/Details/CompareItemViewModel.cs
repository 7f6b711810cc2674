/*
 * Base view model for one compared item. It keeps the catalog item, a validity flag that starts
 * true, and a lazily created list of property view models. Its display text falls back to a
 * product service lookup, using services resolved from the service locator.
 */
using System;
using System.Collections.ObjectModel;

using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels.Details;

public abstract class CompareItemViewModel : ViewModelBase
{
    private bool _isValidToCompare;
    private ObservableCollection<PropertyViewModel> _properties;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IProductService _productService;

    protected CompareItemViewModel(CatalogItem compareItem)
    {
        CompareItem = compareItem;
        _isValidToCompare = true;
        _productService = ServiceLocator.Current.GetInstance<IProductService>();
        _localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
    }

    public static Type DeviceTypeViewModelType { get; } = typeof(DeviceTypeViewModel);

    public CatalogItem CompareItem { get; }
        
    public bool IsValidToCompare
    {
        get => _isValidToCompare;
        set
        {
            _isValidToCompare = value;
            RaisePropertyChanged(nameof(IsValidToCompare));
        }
    }

    public virtual ObservableCollection<PropertyViewModel> Properties
    {
        // The collection is created on first read, so this property never returns null.
        get => _properties ??= new ObservableCollection<PropertyViewModel>();
    }

    public virtual string Text
    {
        get
        {
            // An empty or null item text is replaced by the product service text for the item's id
            // in the current culture.
            if (string.IsNullOrEmpty(CompareItem.Text))
                return _productService.GetIdText(CompareItem.Id, _localeAppComponent.CurrentCulture, false);
            return CompareItem.Text;
        }
    }

    public override void Dispose()
    {
        base.Dispose();
        // Reading Properties here creates the list if needed, so _properties is set before Clear
        // runs; each property is disposed first.
        Properties.ForEach(property => property.Dispose());
        _properties.Clear();
    }

}
