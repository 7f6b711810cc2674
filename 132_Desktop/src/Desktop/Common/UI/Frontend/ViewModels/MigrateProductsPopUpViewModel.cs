/*
 * Drives a product migration popup built on the update-article popup. ShowModal creates the view
 * model in a static field and initializes it, which starts a 100 ms timer. Each tick waits until a
 * controller, if there is one, has delivered a result. Then it stops the timer, fills the lists
 * from a migrator run with false, shows the popup and deinitializes. Pressing OK passes the
 * controller's updated articles to the migrator and runs the migration with true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Cyravex.Collections;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.UI.Frontend.ViewModels
{
  public class MigrateProductsPopUpViewModel : NewUpdateArticlePopUpViewModel
  {
    private readonly DispatcherTimer _timer;
    /// <summary>
    /// Set by ShowModal and read in TimerOnTick to build, show and then deinitialize the popup.
    /// </summary>
    private static MigrateProductsPopUpViewModel _viewModel;
    public IProductMigrator Migrator { get; }
    public ISizerGlobalization Globalization { get; }

    public static void ShowModal(IProductMigrator migrator, INewUpdateArticleController controller,
      ISizerGlobalization globalization, ISizerPluginPopUpService popupService)
    {
      _viewModel = new MigrateProductsPopUpViewModel(migrator, controller, globalization, popupService);
      _viewModel.Initialize();
    }
    
    public MigrateProductsPopUpViewModel(IProductMigrator migrator, INewUpdateArticleController controller, ISizerGlobalization globalization,
      ISizerPluginPopUpService popupService) : base(controller, popupService)
    {
      _viewModel = null;
      Migrator = migrator;
      Controller = controller;
      Globalization = globalization;
      RemovedAddedArticlesVisible = true;
      // When a controller exists, base Initialize replaces these commands with its own; without a
      // controller, these stay in use.
      OkCommand = new DelegateCommand(OnOkExecute, OnOkCanExecute);
      CancelCommand = new DelegateCommand(OnCancelExecute, OnCancelCanExecute);
      _timer = new DispatcherTimer();
      _timer.Interval = TimeSpan.FromMilliseconds(100);
      _timer.Tick += TimerOnTick;
    }

    private void TimerOnTick(object sender, EventArgs e)
    {
      // Without a controller no result is awaited, so the popup is shown on the first tick.
      if (Controller != null && Result == null)
        return;

      _timer.Stop();
      UpdateProductsToMigrate();
      
      var definition = _viewModel.GetPopupDefinition();
      PopupService?.ShowModal(definition);
      
      _viewModel.Deinitialize();
    }

    public override void Initialize()
    {
      _timer.Start();
      ErrorMessageVisible = false;
      // Base Initialize subscribes to the controller's events and calls Controller.Initialize, so
      // it is skipped when there is no controller.
      if (Controller != null)
      {
        UpdateArticleIsBusy = false;
        base.Initialize();
      }
    }
    
    public override void Deinitialize()
    {
      // Base Deinitialize unsubscribes from the controller, so it also needs one.
      if (Controller != null)
        base.Deinitialize();
    }
    
    protected override bool OnOkCanExecute()
    {
      // OK stays disabled while errors are shown or an update is still running.
      return !ErrorMessageVisible && !UpdateArticleIsBusy;
    }

    protected override void OnOkExecute()
    {
      // Without a controller result, only the migration itself runs.
      if (Result != null)
        Migrator.SetUpdatedArticles(Result.UpdatedArticles);
      
      Migrator.MigrateProducts(true);
    }

    private void UpdateProductsToMigrate()
    {
      // The migrator run with false yields the old-to-new order number pairs, the error text ids
      // and the messages that the popup displays.
      var (migratedArticles, errors, messages) = Migrator.MigrateProducts(false);
      
      migratedArticles.ForEach(x => RemovedAddedArticles.Add(new RemovedAddedOrderNumber(x.OldOrderNumber, x.NewOrderNumber)));
      RemovedAddedArticlesVisible = RemovedAddedArticles.Any();
      
      // Migration errors are translated and appended to any errors already taken from the
      // controller's result, whereas messages replace the previous list.
      var errorMessages = new List<string>(Errors ?? Enumerable.Empty<string>());
      errors.ForEach(x => errorMessages.Add(Globalization.GetTranslatedText(x, true)));
      Errors = errorMessages;
      ErrorMessageVisible = Errors.Any();
      
      var migrationMessages = new List<string>();
      messages.ForEach(x => migrationMessages.Add(x));
      Messages = migrationMessages;
      MigrationMessageVisible = Messages.Any();
      
      ((DelegateCommand) OkCommand).RaiseCanExecuteChanged();
    }

    private SizerPopupDefinition GetPopupDefinition()
    {
      var title = "ID_DialogHeader4UpdateArticles";
      // The close button in the header runs the same command as Cancel.
      return new SizerPopupDefinition
      {
        Content = this,
        TitleTextId = title,
        OkCommand = OkCommand,
        CancelCommand = CancelCommand,
        CloseCommand = CancelCommand,
        Buttons = SizerPopupFooterButtons.OkCancel,
        Size = SizerPopUpSize.Small,
        HeaderButtons = SizerPopupHeaderButtons.Close,
      };
    }
  }
}
