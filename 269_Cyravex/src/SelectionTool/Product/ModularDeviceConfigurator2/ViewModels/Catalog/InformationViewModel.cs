/*
 * Keeps the information list for the catalog items currently selected in the configurator core,
 * and offers commands that open an article's support or certificate page. When the core reports a
 * new selection, the parser converts the items and adds meta information. ReloadInformation then
 * disposes the old list before publishing the new one and refreshing the commands. Accessory
 * selection updates are passed to the parser together with the current list. Dispose clears the
 * list and drops the core, after which both commands do nothing.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Base;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Catalog;

public class InformationViewModel : MdcBaseViewModel
{
    private readonly IInformationObjectWorker _parser;
    private ConfiguratorCore _core;
    private IEnumerable<InformationValueObject> _informationObjects;

    /// <summary>
    /// _core must be set before RegistEvents runs, because RegistEvents skips subscribing when the
    /// core is null.
    /// </summary>
    public InformationViewModel(ConfiguratorCore core)
    {
        _core = core;
        this._parser = new InformationObjectWorker(core);

        RegistEvents();
        RegistCommands();
    }

    public IEnumerable<InformationValueObject> InformationObjects
    {
        get => _informationObjects;
        set
        {
            _informationObjects = value;
            OnPropertyChanged(nameof(InformationObjects));
        }
    }

    public DelegateCommand<InformationValueObject> StartCertificateUrlCommand { get; private set; }
    public DelegateCommand<InformationValueObject> StartUrlCommand { get; set; }

    private void DefineInformationObjects(IEnumerable<CatalogItem> catalogItems)
    {
        ReloadInformation(GetInfoObjects(catalogItems));
    }

    /// <summary>
    /// Meta information is added in place on the materialized list, so the returned list already
    /// carries it.
    /// </summary>
    private List<InformationValueObject> GetInfoObjects(IEnumerable<CatalogItem> catalogItems)
    {
        var infoObjects = _parser.ConvertToInformationObjects(catalogItems).ToList();
        _parser.DefineMetaInformations(infoObjects);
        return infoObjects;
    }

    /// <summary>
    /// The old objects are always disposed first. An empty new list leaves InformationObjects null,
    /// and the commands are then not refreshed.
    /// </summary>
    private void ReloadInformation(List<InformationValueObject> infoObjects)
    {
        ResetAllInformationObjects();

        if (!infoObjects.Any())
        {
            return;
        }

        this.InformationObjects = infoObjects;
        RefreshCommand();
    }

    /// <summary>
    /// Nulling _core makes both command handlers return early from then on.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        ResetAllInformationObjects();
        _core = null;
    }

    private void OnAccessoriesSelectionChanged(AccessoriesSelectionItem accessoriesSelectionItem)
    {
        if (accessoriesSelectionItem == null)
        {
            return;
        }

        // InformationObjects can still be null here if no selection has produced objects yet; it
        // is passed to the parser as is.
        _parser.RefreshAccessories(accessoriesSelectionItem, InformationObjects);
    }

    private void OnSelectedCatalogItemsChanged(IEnumerable<CatalogItem> catalogItems)
    {
        DefineInformationObjects(catalogItems);
    }

    private bool OnStartCertificateUrlCommandCanExecute(InformationValueObject information)
    {
        return information != null;
    }

    /// <summary>
    /// Needs a non-null item and a live core. It then opens the certificate support page for the
    /// article number in the current culture.
    /// </summary>
    private void OnStartCertificateUrlCommandExecute(InformationValueObject information)
    {
        if (information == null)
        {
            return;
        }

        if (_core == null)
        {
            return;
        }

        ServiceHelper.CommercialService.OpenCertificateSupportUrl(information.ArticleMlfb, ServiceHelper.CultureService.CurrentCulture);
    }

    private bool OnStartUrlCommandCanExecute(InformationValueObject information)
    {
        return information != null;
    }

    /// <summary>
    /// Foreign products open their own product URL through a started process. Other articles open
    /// the support page for their article number in the current culture.
    /// </summary>
    private void OnStartUrlCommandExecute(InformationValueObject information)
    {
        if (information == null)
        {
            return;
        }

        if (_core == null)
        {
            return;
        }

        if (information.IsForeignProduct)
        {
            var productUrl = ServiceHelper.ProductService.GetForeignProductUrl(information.ArticleMlfb);

            if (string.IsNullOrEmpty(productUrl))
            {
                return;
            }

            try
            {
                ProcessHelper.StartProcess(productUrl);
            }
            catch (Exception exp)
            {
                GLog.Warning(this, new ModularDeviceConfiguratorException($"Open URL ('{productUrl}') in default browser failed. Look at inner exception", exp));
            }

            return;
        }

        ServiceHelper.CommercialService.OpenSupportUrl(information.ArticleMlfb, ServiceHelper.CultureService.CurrentCulture);
    }

    /// <summary>
    /// The null-conditional calls cover the time before the commands are created or after they are
    /// unregistered.
    /// </summary>
    internal override void RefreshCommand()
    {
        base.RefreshCommand();
        StartUrlCommand?.RaiseCanExecuteChanged();
        StartCertificateUrlCommand?.RaiseCanExecuteChanged();
    }

    internal sealed override void RegistCommands()
    {
        base.RegistCommands();
        this.StartUrlCommand = new DelegateCommand<InformationValueObject>(OnStartUrlCommandExecute, OnStartUrlCommandCanExecute);
        this.StartCertificateUrlCommand = new DelegateCommand<InformationValueObject>(OnStartCertificateUrlCommandExecute, OnStartCertificateUrlCommandCanExecute);
    }

    internal sealed override void RegistEvents()
    {
        base.RegistEvents();
        if (_core == null)
        {
            return;
        }

        this._core.SelectedCatalogItemsChanged += OnSelectedCatalogItemsChanged;
        ServiceHelper.AccessoryTypeService.AccessoriesSelectionUpdated += OnAccessoriesSelectionChanged;
    }

    /// <summary>
    /// Each item's article image area is disposed before the item itself. Setting the property to
    /// null raises a change notification, so the view drops the list.
    /// </summary>
    private void ResetAllInformationObjects()
    {
        if (this.InformationObjects == null)
        {
            return;
        }

        foreach (var value in this.InformationObjects)
        {
            ((IGraphicPresenterArea)value.ArticleImage)?.Dispose();
            value.Dispose();
        }

        this.InformationObjects = null;
    }

    internal override void UnregistCommands()
    {
        base.UnregistCommands();
        this.StartUrlCommand = null;
    }

    internal override void UnregistEvents()
    {
        base.UnregistEvents();
        if (_core == null)
        {
            return;
        }

        this._core.SelectedCatalogItemsChanged -= OnSelectedCatalogItemsChanged;
        ServiceHelper.AccessoryTypeService.AccessoriesSelectionUpdated -= OnAccessoriesSelectionChanged;
    }
}
