/*
 * Plugs the configuration wizard into the host's module system. The constructor only stores the
 * injected services. Initialize builds a MasterViewModel from them, announces the module through
 * the messenger with a ModuleExistsTechMessage, and registers the module with the wizard service's
 * application state machine. The module identifier is the service's application name, and the
 * display name is that identifier translated by the text component. Refresh and Reset calls are
 * passed on to the master view model, so they have no effect before Initialize has run.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Messages;
using Cyravex.Business.Model;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels;
using Cyravex.Windows.Prism;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.Talnedor.Product.ConfigurationWizard
{
  public class ConfigurationWizardModule : IModule, IModuleInfo
  {
    private readonly IConfigurationWizardService _configurationWizardService;
    private readonly IDialogService _dialogService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IMessenger _messenger;
    private readonly ITextAppComponent _translationManager;

    public ConfigurationWizardModule(IMessenger messenger, IConfigurationWizardService configurationWizardService, ITextAppComponent translationManager,
                                     IDialogService dialogService, ILocaleAppComponent localeAppComponent)
    {
      _translationManager = translationManager;
      _dialogService = dialogService;
      _localeAppComponent = localeAppComponent;
      _messenger = messenger;
      _configurationWizardService = configurationWizardService;
    }

    public bool CanLeaveModule => true;

    public string CannotLeaveModuleMessage => string.Empty;

    public bool IsEnabled => true;
    /// <summary>
    /// Read from the service on every access rather than cached, and Name is derived from it.
    /// </summary>
    public string ModuleId => _configurationWizardService.ApplicationName;

    /// <summary>
    /// Yields null when no text component was injected.
    /// </summary>
    public string Name => _translationManager?.GetText(ModuleId);

    public int Sort => 5;

    public IViewModelBase ViewModel { get; private set; }

    public void Initialize()
    {
      // ViewModel is assigned only here, so it stays null until the host calls Initialize.
      ViewModel = new MasterViewModel(_translationManager, _configurationWizardService, _dialogService, _localeAppComponent);
      _messenger.Publish(new ModuleExistsTechMessage(this, this));

      _configurationWizardService.RegistOnApplicationStateMachine(this);
    }

    public void Refresh()
    {
      (ViewModel as MasterViewModel)?.Refresh();
    }

    public void Refresh(object updateObject)
    {
      if (ViewModel == null)
      {
        return;
      }

      // The updateObject argument is ignored. The current selection is fetched from the service
      // instead, and the view model is then marked as not hosted in a dialog.
      IBusinessObject bo = _configurationWizardService.GetSelectedBusinessObject();
      (ViewModel as MasterViewModel).Refresh(bo);
      (ViewModel as MasterViewModel).IsPartOfDialog = false;
    }

    public void Reset(object resettable)
    {
      (ViewModel as MasterViewModel)?.Reset();
    }
  }
}
