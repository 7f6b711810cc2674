/*
 * Lists the articles ordered on the device that the business state machine has selected, and lets
 * the user add, change or remove them through a modal catalog popup. SelectedArticles is rebuilt
 * from the solution graph in place at construction, on Refresh and after every change. OpenCatalog
 * chooses between add and edit by whether SelectedArticle is set, and the edit command sets it
 * only while the popup is open. An add goes through the device modifier and a removal through the
 * solution graph, and a change is a removal of the old article followed by an add.
 */
using System.Collections.ObjectModel;
using System.Linq;

using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Windows.Prism.Views;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Constants;

using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.Shared.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.Direct.ViewModels
{
  /// <summary>
  /// Rudimentary translation of the NetworkManagementAndDiagnostics webconfigurator DirectConfigurator to a WPF based environment.
  /// </summary>
  public class DirectConfiguratorViewModel : ViewModelBase
  {
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly IDialogService _dialogService;
    private readonly ITextAppComponent _textAppComponent;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IAppSettings _appSettings;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly IMessenger _messenger;
    private readonly IGroupService _groupService;
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;

    /// <summary>
    /// RefreshArticles clears and refills this same instance rather than replacing it, so any
    /// binding to the collection sees every update.
    /// </summary>
    public ObservableCollection<ArticleViewModel> SelectedArticles { get; set; } = new ObservableCollection<ArticleViewModel>();

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    public DirectConfiguratorViewModel(ISolutionGraph solutionGraph,
                                       IProductService productService,
                                       IPopupService popupService,
                                       IStateMachineClientBusiness stateMachineClientBusiness,
                                       IDeviceFactoryService deviceFactoryService,
                                       IDialogService dialogService,
                                       ITextAppComponent textAppComponent,
                                       ILocaleAppComponent localeAppComponent,
                                       IAppSettings appSettings,
                                       ITextProvider<string> textProvider,
                                       ICommercialService commercialService,
                                       ITechnicalCompareService technicalCompareService,
                                       IMessenger messenger,
                                       IGroupService groupService,
                                       ICatalogInfosService catalogInfosService,
                                       IAccessoryTypeService accessoryTypeService,
                                       IStatisticsService statisticsService,
                                       IUserSelectionService userSelectionService,
                                       IChangeTrackingService changeTrackingService,
                                       IInfoWaitingPopUpService waitingPopUpService)
    {
      _solutionGraph = solutionGraph;
      _productService = productService;
      _popupService = popupService;
      _stateMachineClientBusiness = stateMachineClientBusiness;
      _deviceFactoryService = deviceFactoryService;
      _dialogService = dialogService;
      _appSettings = appSettings;
      _textProvider = textProvider;
      _commercialService = commercialService;
      _technicalCompareService = technicalCompareService;
      _messenger = messenger;
      _groupService = groupService;
      _catalogInfosService = catalogInfosService;
      _accessoryTypeService = accessoryTypeService;
      _statisticsService = statisticsService;
      _userSelectionService = userSelectionService;
      _changeTrackingService = changeTrackingService;
      _waitingPopUpService = waitingPopUpService;
      _textAppComponent = textAppComponent;
      _localeAppComponent = localeAppComponent;

      // Fills the article list from the current device before the commands are created, because
      // RefreshArticles does not use them.
      RefreshArticles();
      RegisterCommands();
    }

    /// <summary>
    /// Gets the current device using the state machine.
    /// </summary>
    public Device CurrentDevice
    {
      get
      {
        // Asks the state machine on every access instead of caching, so each read returns
        // whichever device is selected at that moment.
        return _stateMachineClientBusiness.GetSelectedDevice();
      }
    }

    /// <summary>
    /// Gets or Sets the command to handle editing an article.
    /// </summary>
    public DelegateCommand<ArticleViewModel> EditArticleCommand { get; set; }

    /// <summary>
    /// Gets or Sets the command to handle the event to open a catalog.
    /// </summary>
    public DelegateCommand OpenCatalogCommand { get; set; }

    /// <summary>
    /// Gets or Sets the command to handle the removal of an article.
    /// </summary>
    public DelegateCommand<ArticleViewModel> RemoveArticleCommand { get; set; }

    /// <summary>
    /// Article which is about to be selected
    /// </summary>
    public ArticleViewModel SelectedArticle { get; set; }

    private void AddNewArticleToDevice(PopupServiceWrapperViewModel popupWrapper)
    {
      // The Mlfb is null when the catalog result has no final item, and the modifier is free to
      // place the article in any slot.
      var addArticleMlfb = popupWrapper.CatalogResult.FinalCatalogItem?.Mlfb;
      _deviceFactoryService.GetDeviceModifier(this._solutionGraph, this.CurrentDevice).AddArticleToAnySlot(addArticleMlfb);
      RefreshArticles();
    }

    private void ChangeArticle(PopupServiceWrapperViewModel popupWrapper)
    {
      // Closing without a final item, or picking the same Mlfb that is already selected, leaves the
      // device untouched, so the article is neither lost nor dropped and re-added unchanged.
      if (popupWrapper.CatalogResult.FinalCatalogItem?.Mlfb == null || popupWrapper.CatalogResult.FinalCatalogItem.Mlfb == this.SelectedArticle.Mlfb)
      {
        return;
      }

      // Removes the old article by its Id first, then adds the new Mlfb, and AddNewArticleToDevice
      // rebuilds the list once both steps are done.
      RemoveArticleFromDevice(this.SelectedArticle);
      AddNewArticleToDevice(popupWrapper);
    }

    private void OnEditArticleCommandExecute(ArticleViewModel viewModel)
    {
      // SelectedArticle is set only for the OpenCatalog call, which puts the catalog in edit mode
      // and preselects this Mlfb. It is cleared afterwards so that a later open-catalog command
      // counts as an add.
      this.SelectedArticle = viewModel;
      OpenCatalog();
      this.SelectedArticle = null;
    }

    private void OnOpenCatalogCommandExecute()
    {
      OpenCatalog();
    }

    private void OnRemoveArticleCommandExecute(ArticleViewModel viewModel)
    {
      // Refreshes after the removal so the removed entry disappears from SelectedArticles.
      RemoveArticleFromDevice(viewModel);
      RefreshArticles();
    }

    private void OpenCatalog()
    {
      var productCatalog = _productService.GetCatalog("NetworkManagementAndDiagnostics").GetSubCatalog("NetworkManagementAndDiagnostics.Articles");
      // If the sub-catalog is missing, the method returns without showing a popup or changing the
      // device.
      if (productCatalog == null)
      {
        return;
      }

      ICatalogPresenter catalogPresenter;
      PopupServiceWrapperViewModel popupVM;
      PopupResult dialogResult;
      try
      {
        // Defaults to add mode and switches to edit mode only when an article is being edited. The
        // same article's Mlfb is then passed as PreSelectItem.
        var editMode = CatalogConstants.EditModes.Add;
        if (this.SelectedArticle != null)
        {
          editMode = CatalogConstants.EditModes.Edit;
        }

        catalogPresenter = CatalogPresenterFactory.GetCatalogPresenter(
          new CatalogMetaInfos
          {
            NavigationBar = CatalogConstants.NavigationBars.BreadCrumb,
            Catalog = productCatalog,
            PreSelectItem = this.SelectedArticle?.Mlfb,
            WithAccessories = false,
            AccessoriesGraphPathValues = null,
            EditMode = editMode
          },
          _dialogService,
          _popupService,
          _productService,
          _textAppComponent,
          _localeAppComponent,
          _appSettings,
          _textProvider,
          _commercialService,
          _technicalCompareService,
          _messenger,
          _solutionGraph,
          _stateMachineClientBusiness,
          _groupService,
          _catalogInfosService,
          _accessoryTypeService,
          _statisticsService,
          _userSelectionService,
          _changeTrackingService,
          _waitingPopUpService,
          _deviceFactoryService);
      }
      catch (System.Exception ex)
      {
        // Logs a wrapping exception with context, then rethrows the original exception with its
        // stack intact.
        GLog.Error(this, new NetworkManagementAndDiagnosisException("Generate catalog presenter failed. Look at inner exception", ex));
        throw;
      }

      popupVM = new PopupServiceWrapperViewModel("NetworkManagementAndDiagnostics.CatalogPopupTitle", catalogPresenter, _textAppComponent);
      // Without a popup service dialogResult stays null, so the check below skips every device
      // change.
      dialogResult = _popupService?.ShowModal<PopupServiceWrapperView>(popupVM);
      catalogPresenter.Dispose();
      // Only an Ok close applies the result, and any other close state leaves the device as it
      // was.
      if (dialogResult != null && dialogResult.ResultState == PopupCloseStates.Ok)
      {
        // A null SelectedArticle means the popup was opened to add, so the chosen item is added;
        // otherwise it replaces the edited article.
        if (this.SelectedArticle == null)
        {
          AddNewArticleToDevice(popupVM);
        }
        else
        {
          ChangeArticle(popupVM);
        }
      }

      catalogPresenter.Dispose();
    }

    /// <inheritdoc />
    public override void Refresh()
    {
      base.Refresh();
      // Runs the base refresh before reloading the articles of the device that is selected now.
      RefreshArticles();
    }

    private void RefreshArticles()
    {
      // With no selected device the list is left as it is, not cleared.
      if (null == this.CurrentDevice)
      {
        return;
      }

      // Each article's Mlfb and Id are copied into its row, and the Id is what
      // RemoveArticleFromDevice later matches on.
      var articles = this.CurrentDevice.GetArticlesAllWithOrderOnly<Article>(this._solutionGraph);
      this.SelectedArticles.Clear();
      foreach (var article in articles)
      {
        this.SelectedArticles.Add(new ArticleViewModel(article.Mlfb, article.Id));
      }
    }

    private void RegisterCommands()
    {
      // Each can-execute delegate returns true, so all three commands are always enabled.
      this.OpenCatalogCommand = new DelegateCommand(OnOpenCatalogCommandExecute, () => true);
      this.RemoveArticleCommand = new DelegateCommand<ArticleViewModel>(OnRemoveArticleCommandExecute, x => true);
      this.EditArticleCommand = new DelegateCommand<ArticleViewModel>(OnEditArticleCommandExecute, x => true);
    }

    private void RemoveArticleFromDevice(ArticleViewModel viewModel)
    {
      // Matches on Id rather than Mlfb, so when two ordered articles share an Mlfb only the row's
      // own article is removed. If no Id matches, an empty sequence is passed to Remove.
      var articles = this.CurrentDevice.GetArticlesAllWithOrderOnly<Article>(this._solutionGraph).Where(a => a.Id == viewModel.Id);
      this._solutionGraph.Remove(articles);
    }
  }

}
