/*
 * Opens the DC UPS configurator for a device, either as a modal popup or as a modeless one. Both
 * paths load the property grid items for the device's family and type in the "DcUps" context and
 * initialize them against the device through a new DevicePropertyInitializer kept in a field. They
 * then build a PopupMainViewModel whose change callback carries the device along. The modeless
 * path also takes a snapshot of the device properties before showing the popup and writes it back
 * if the popup is cancelled, then reports the close to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PropertyGridItems;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Services.Formatters;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Service;
using DeviceFamily = Cyravex.Business.SelectionTool.Model.DeviceFamily;
using DeviceType = Cyravex.Business.SelectionTool.Model.DeviceType;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator
{
  public class ConfiguratorPresenter : IConfiguratorPopupPresenter
  {
    /// <summary>
    /// Not readonly because every OpenModal or Open call replaces it with a new initializer.
    /// </summary>
    private DevicePropertyInitializer _devicePropertyInitializer;
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    private readonly ITextProvider<string> _programTextProvider;
    private readonly IConfigurationItemViewModelFactory _vmFactory;
    private readonly IConfiguration _configuration;
    /// <summary>
    /// Receives both the configurator result and the device; the presenter wraps it in a lambda so
    /// the view model only has to pass the result.
    /// </summary>
    private readonly Action<Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.ConfiguratorResult, Device> _configurationChangedHandler;
    private readonly ICommercialService _commercialService;
    private readonly IInfoWaitingPopUpService _infoWaitingPopUpService;
    private readonly IDialogService _dialogService;
    private readonly IPrintManager _printManager;
    private readonly IMlfbFormatterProvider _mlfbFormatterProvider;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IDcUpsTechnicalCompareService _dcUpsTechnicalCompareService;
    /// <summary>
    /// Context key passed to GetXmlProperties to pick the DC UPS property set for the device type.
    /// </summary>
    private const string DcUpsContext = "DcUps";

    /// <summary>
    /// Creates a new instance of a <see cref="ConfiguratorPresenter"/>
    /// </summary>
    public ConfiguratorPresenter(
        IPopupService popupService,
        IProductService productService,
        ITextProvider<string> programTextProvider,
        IConfigurationItemViewModelFactory vmFactory,
        IConfiguration configuration,
        Action<Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.ConfiguratorResult, Device> configurationChangedHandler,
        ICommercialService commercialService,
        IInfoWaitingPopUpService infoWaitingPopUpService,
        IDialogService dialogService,
        IPrintManager printManager,
        IMlfbFormatterProvider mlfbFormatterProvider,
        ILocaleAppComponent localeAppComponent,
        IDcUpsTechnicalCompareService dcUpsTechnicalCompareService)
    {
      _popupService = popupService;
      _productService = productService;
      _programTextProvider = programTextProvider;
      _vmFactory = vmFactory;
      _configuration = configuration;
      _configurationChangedHandler = configurationChangedHandler;
      _commercialService = commercialService;
      _infoWaitingPopUpService = infoWaitingPopUpService;
      _dialogService = dialogService;
      _printManager = printManager;
      _mlfbFormatterProvider = mlfbFormatterProvider;
      _localeAppComponent = localeAppComponent;
      _dcUpsTechnicalCompareService = dcUpsTechnicalCompareService;
    }

    /// <inheritDoc />
    public PopupResult OpenModal(Device device, AssistantMode mode)
    {
      var propertyGridItems = GetProperties(device, _productService);

      // A fresh initializer per opening, so nothing from an earlier popup carries over into this
      // one.
      _devicePropertyInitializer = new DevicePropertyInitializer();

      _devicePropertyInitializer.InitializePropertyGridItems(propertyGridItems, device);

      // The lambda captures this call's device, so every view model reports its changes against
      // the device it was opened for.
      var modalViewModel = new PopupMainViewModel(device, _productService, _popupService, _programTextProvider, _vmFactory, _configuration, configuratorResult => _configurationChangedHandler(configuratorResult, device), _commercialService, _infoWaitingPopUpService, _dialogService, _printManager, _mlfbFormatterProvider, _localeAppComponent, _dcUpsTechnicalCompareService);
      // The null-conditional call returns null instead of a PopupResult when no popup service was
      // injected.
      return _popupService?.ShowModal<Views.PopupMainView>(modalViewModel);
    }

    /// <inheritDoc />
    public void Open(Device device, AssistantMode mode, Action closeCallback)
    {
      var propertyGridItems = GetProperties(device, _productService);
      _devicePropertyInitializer = new DevicePropertyInitializer();
      _devicePropertyInitializer.InitializePropertyGridItems(propertyGridItems, device);

      var viewModel = new PopupMainViewModel(device, _productService, _popupService, _programTextProvider, _vmFactory, _configuration, configuratorResult => _configurationChangedHandler(configuratorResult, device), _commercialService, _infoWaitingPopUpService, _dialogService, _printManager, _mlfbFormatterProvider, _localeAppComponent, _dcUpsTechnicalCompareService);

      // The snapshot is taken after initialization but before the popup is shown, so a cancel
      // restores the values the device had when the popup opened.
      var dcUpsProperties = _devicePropertyInitializer.GetDeviceProperties(device, propertyGridItems);

      // Declared as null first so the lambda body can refer to its own delegate when it
      // unsubscribes.
      PopupClosedEventHandler closeHandler = null;
      closeHandler = (sender, state, args) =>
      {
        // Only Cancel rolls the device back; any other close state keeps the edits made in the
        // popup.
        if (state == PopupCloseStates.Cancel)
        {
          _devicePropertyInitializer.SetDeviceProperties(device, dcUpsProperties);
        }
        // Unsubscribes so the handler runs once per opening and the view model stops holding a
        // reference to it.
        sender.Closed -= closeHandler;
        // The caller's callback runs for every close state, after any rollback has been done.
        closeCallback?.Invoke();
      };

      viewModel.Closed += closeHandler;

      _popupService.Show<Views.PopupMainView>(viewModel);
    }

    /// <summary>
    /// Resolves the device family from the type id and builds a DeviceType from both. ToList
    /// materializes the result, so initialization and the snapshot in Open work on the same item
    /// instances.
    /// </summary>
    private IList<PropertyGridItem> GetProperties(Device currentDevice, IProductService productService)
    {
      DeviceFamily deviceFamily = productService.GetDeviceFamily(currentDevice.DeviceTypeId);
      DeviceType devicetype = new DeviceType(currentDevice.DeviceTypeId, deviceFamily);

      return productService.GetXmlProperties(deviceFamily, devicetype, DcUpsContext).ToList();
    }
  }
}
