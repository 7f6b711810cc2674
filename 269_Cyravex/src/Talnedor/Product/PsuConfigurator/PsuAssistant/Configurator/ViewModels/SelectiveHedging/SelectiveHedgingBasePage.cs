/*
 * Serves as the abstract base for selective hedging pages. It holds the service wrapper, a
 * consumer connector and the command that creates a new unit, while subclasses supply the image,
 * the unit creation and what the command does. Refresh makes the create command query CanExecute
 * again. A culture change raises SelectivityImage again so the bound image is read anew.
 * Auto-connect runs the connector, refreshes the page, and shows a message only on failure.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.SelectiveHedging
{
  using Cyravex.Base.Locale;
  using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
  using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
  using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
  using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
  using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
  using static Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Constants;
  using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
  using Cyravex.Windows.Prism.Popup.Controls;
  using Microsoft.Practices.Prism.Commands;

  internal abstract class SelectiveHedgingBasePage : PsuPageViewModel
  {
    private readonly ISelectiveHedgingConsumerConnector _connector;

    public string MessageText { get; private set; }

    public abstract string SelectivityImage { get; }

    public DelegateCommand CreateNewUnitCommand { get; set; }

    public override string Description => null;

    public override bool DisableIfInvisible => false;

    public virtual SelectiveHedgingTypes SelectiveHedgingType { get; }

    /// <summary>
    /// Binds the selectivity error text, which is displayed together with a header.
    /// </summary>
    [UserSelectionTextOption("SelectivityError", OptionStringDisplayTypes.TextWithHeader, false)]
    public TextOptionViewModel ErrorTextOption { get; set; }

    protected ServiceWrapper ServiceWrapper { get; }

    protected SelectiveHedgingBasePage(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, ServiceWrapper serviceWrapper)
      : base(core, compositionModel, "PsuAssistant", null)
    {
      ServiceWrapper = serviceWrapper;

      CreateNewUnitCommand = new DelegateCommand(OnCreateNewUnitCommandExecute,
        OnCreateNewUnitCommandCanExecute);

      // Built once per page from the selectivity module manager, the core and the product service,
      // and used by every auto-connect run.
      _connector = new SelectiveHedgingConsumerConnector(ServiceWrapper.SelectivityModuleManager, core, ServiceWrapper.ProductService, false);

      ServiceWrapper.LocaleAppComponent.CultureChanged += OnCultureChanged;
    }

    public abstract UserSelectionConfiguratorListElement CreateNewUnit();

    protected virtual void OnAutoConnectSelectivityExecute()
    {
      // The page is refreshed before the result is checked, so it shows whatever the connector
      // changed, even when the run failed.
      var result = _connector.AutoConnect();
      Refresh();

      if (result.IsSuccess)
        return;

      ShowAutoConnectResult(result.MessageId);
    }

    protected abstract void OnCreateNewUnitCommandExecute();

    /// <summary>
    /// Subclasses override this to limit when a new unit may be created; by default it is always
    /// allowed.
    /// </summary>
    protected virtual bool OnCreateNewUnitCommandCanExecute()
    {
      return true;
    }

    private void OnCultureChanged(object sender, CultureEventArgs cultureEventArgs)
    {
      RaisePropertyChanged(nameof(SelectivityImage));
    }

    public override void Refresh()
    {
      base.Refresh();
      CreateNewUnitCommand?.RaiseCanExecuteChanged();
    }

    public override void Reset()
    {
      // Detaches OnCultureChanged from the core's locale component before the base reset runs.
      Core.LocaleAppComponent.CultureChanged -= OnCultureChanged;
      base.Reset();
    }

    private void ShowAutoConnectResult(string messageId)
    {
      // A failed run with a null or empty message id shows no popup.
      if (string.IsNullOrEmpty(messageId))
        return;

      var title = ServiceWrapper.TextProvider.GetText("PsuAssistant.Selectivity.AutoConnectionErrorTitle");
      var msg = ServiceWrapper.TextProvider.GetText(messageId);
      ServiceWrapper.PopupService.ShowMessage(title, msg);
    }
  }
}
