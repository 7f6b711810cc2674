/*
 * Hosts the article selector module and builds three child areas for information, summary and
 * tree, which all share one ArticleSelectorModel. Refresh creates that model from the meta infos
 * if needed and registers with the change-tracking manager. It then works out the current device,
 * builds the areas for that device and decides whether the order-list command is offered. Article
 * changes reported by the change-tracking manager refresh the summary and information areas. Reset
 * tears everything down and drops the model, so the next Refresh starts from scratch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Base.Windows.Prism;
using Cyravex.DesignPatterns;
using Cyravex.Logging;
using Cyravex.State;
using Cyravex.Windows.Prism;
using Cyravex.ComponentModel;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ViewModels
{
  public class ArticleSelectorViewModel : ModuleViewModelBase, IObserver, IArticleSelectorPresenter, IDisposable
  {
    public const string ApplikationModuleName = "ArticleSelector";
    /// <summary>
    /// Supplies the layout values and, through the model, the services and state machines; only
    /// SeperatorHeight guards it against null.
    /// </summary>
    private readonly ArticleSelectorMetaInfos _metaInfos;

    /// <summary>
    /// Der Konstruktor für den ArticleSelectorViewModel
    /// </summary>
    /// <param name="metaInfos">Im metaInfos Objekt sind die benötigten Informationen für den ArticleSelectorViewModel abgelegt.</param>
    public ArticleSelectorViewModel(ArticleSelectorMetaInfos metaInfos)
      : base(ApplikationModuleName)
    {
      _metaInfos = metaInfos;
    }

    public ArticleInformationViewModel ArticleInformationArea
    {
      get { return _articleInformationArea; }
      set
      {
        _articleInformationArea = value;
        RaisePropertyChanged("ArticleInformationArea");
      }
    }

    public ArticleSummaryViewModel ArticleSummaryArea
    {
      get { return _articleSummaryArea; }
      set
      {
        _articleSummaryArea = value;
        RaisePropertyChanged("ArticleSummaryArea");
      }
    }

    public ArticleTreeViewModel ArticleTreeArea
    {
      get { return _articleTreeArea; }
      set
      {
        _articleTreeArea = value;
        RaisePropertyChanged("ArticleTreeArea");
      }
    }

    public DelegateCommand GoToOrderListCommand { get; set; }

    /// <summary>Höhe des Navigationsbereichs.</summary>
    public string NavigationHeight
    {
      get { return _metaInfos.NavigationHeight; }
    }

    /// <summary>Hoehe des Seperatorbereichs zwischen Navigation- und Zusammenfassungsbereich.</summary>
    public double SeperatorHeight
    {
      // Collapses the separator to 0 when the summary is hidden and uses 4 otherwise, including
      // when no meta infos were given.
      get
      {
        if (_metaInfos != null && _metaInfos.HideSummary)
          return 0.0;
        else
          return 4.0;
      }
    }

    public bool ShowGoToOrderList
    {
      get { return _showGoToOrderList; }
      set
      {
        _showGoToOrderList = value;
        RaisePropertyChanged("ShowGoToOrderList");
      }
    }

    /// <summary>Höhe des Zusammenfassungsbereiches.</summary>
    public string SummaryHeight
    {
      get { return _metaInfos.SummaryHeight; }
    }

    /// <summary>
    /// Minimale Höhe des Zusammenfassungsbereichs.
    /// </summary>
    public string SummaryMinHeight
    {
      get { return _metaInfos.SummaryMinHeight; }
    }

    /// <summary>
    /// Erstellt die Bereiche für die View, wenn ein Velightom ausgewählt wurde.
    /// Velightome dürfen nicht geändert werden, wenn ein Velightom aktuell ausgewählt ist.
    /// </summary>
    private void CreateAreas()
    {
      // Without a model the areas cannot be built, so the existing ones stay in place; each area
      // receives the same model instance.
      if (_articleSelectorModel == null)
        return;

      ArticleInformationArea = new ArticleInformationViewModel(_articleSelectorModel);
      ArticleSummaryArea = new ArticleSummaryViewModel(_articleSelectorModel);
      ArticleTreeArea = new ArticleTreeViewModel(_articleSelectorModel);
    }

    /// <summary>
    /// Legt fest, ob der Befehl GoToOrderListCommand angezeigt wird, und erstellt ihn gegebenenfalls.
    /// </summary>
    private void DefineGoToOrderList()
    {
      // The flag starts out false, so it stays hidden without a model or in any other application
      // state; the null-conditional makes the is-test fail when the model is missing.
      ShowGoToOrderList = false;
      if (!(_articleSelectorModel?.MetaInfos.StateMachineClientApplication.GetCurrentState() is ModuleInPortalSelectedState)) {
        return;
      }
      ShowGoToOrderList = true;
      // A new command is assigned on every call that reaches this point, and it can always
      // execute.
      GoToOrderListCommand = new DelegateCommand(OnGoToOrderListCommandExecute, () => true );
    }

    /// <summary>
    /// Ermittelt das Device-Objekt aus einem SelectionState-Objekt
    /// </summary>
    /// <param name="state">SelectionState</param>
    /// <returns>Device-Objekt</returns>
    private Device GetDeviceFromState(IState state)
    {
      // Gives null for anything other than a SelectionState and for an empty selection.
      SelectionState selectionState = state as SelectionState;
      if (selectionState == null)
        return null;
      var selectedObjects = selectionState.SelectedObjects.ToList();
      if (!selectedObjects.Any())
        return null;
      // Only the first selected object counts: a selected Device is used directly, and for any
      // other object the solution graph is asked for its Device ancestor.
      var firstSelectedObject = selectedObjects.FirstOrDefault();
      var device = firstSelectedObject as Device;
      if (device != null)
        return device;
      return _metaInfos.SolutionGraph.GetParent<Device>(firstSelectedObject);
    }

    /// <summary>
    /// Aktualisiert den Zusammenfassungs- und den Informationsbereich nach einer Änderung an Artikeln.
    /// </summary>
    private void InvestigateChangedObject()
    {
      // The tree area is not refreshed here, and areas that were never created are skipped.
      ArticleSummaryArea?.Refresh();
      ArticleInformationArea?.Refresh();
    }

    /// <summary>
    /// Der Filter schränkt die Nachrichten, die vom Observer beobachtet werden, ein.
    /// Wird eine Änderung an einem Artikel vorgenommen; dann wird dkast Filter übersprungen und diese Änderung gemeldet.
    /// </summary>
    /// <param name="subject">der Parameter beinhaltet die Änderungen die am Model vorgenommen worden sind.</param>
    /// <param name="args">der Parameter ist immer null, da keine weiteren Informationen benötigt werden.</param>
    /// <returns>IEnumertable mit den geänderten Daten</returns>
    public IEnumerable<IEnumerable<object>> NotificationFilter(object subject, object args)
    {
      // Each element of the subject is one change, given as a sequence whose first object says
      // what changed.
      IEnumerable<IEnumerable<object>> structureChange = subject as IEnumerable<IEnumerable<object>>;
      if (structureChange == null)
        return null;

      List<IEnumerable<object>> filter = new List<IEnumerable<object>>();
      // For example, with three changes whose first objects are an Article, a Device and an
      // Article, the two Article changes are kept.
      foreach (IEnumerable<object> change in structureChange)
      {
        List<object> changedObjects = change.ToList();
        Article article = changedObjects[0] as Article;
        if (null != article)
          filter.Add(changedObjects);
      }
      // An empty result is returned as null rather than as an empty list.
      if (0 < filter.Count)
        return new List<IEnumerable<object>>(filter);

      return null;
    }

    public void ObserverSubjectUpdated(object sender, object arg)
    {
      // Uses the same rule as NotificationFilter: a change counts only if its first object is an
      // Article.
      IEnumerable<IEnumerable<object>> structureChange = sender as IEnumerable<IEnumerable<object>>;
      if (structureChange == null)
        return;

      List<Article> changedEnqmsArticles = new List<Article>();

      foreach (IEnumerable<object> change in structureChange)
      {
        var changedObjects = change.ToList();
        if (changedObjects[0] is Article)
        {
          var article = changedObjects[0] as Article;
          changedEnqmsArticles.Add(article);
        }
      }

      // One refresh covers any number of changed articles.
      if (changedEnqmsArticles.Any())
        InvestigateChangedObject();
    }

    private void OnGoToOrderListCommandExecute()
    {
      // Hands navigation to the shared ShowOrderListCommand with no parameter.
      new ShowOrderListCommand().Execute(null);
    }

    public override void Refresh()
    {
      if (_articleSelectorModel == null)
      {
        // The model is created only once and reused until Reset discards it.
        _articleSelectorModel = new ArticleSelectorModel(_metaInfos);
      }
      // Registration goes through NotificationFilter, so ObserverSubjectUpdated receives only
      // article changes.
      _articleSelectorModel.MetaInfos.ChangeTracking.Manager.Attach(this, NotificationFilter);
      var currentState = _articleSelectorModel.MetaInfos.StateMachineClientBusiness.GetCurrentState();
      // Without a business state the method logs and stops, so no areas are built and the
      // order-list flag is left unchanged.
      if (currentState == null)
      {
        GLog.Error(this, new ArticleSelectorPresenterException("current state is not deviceSelectedState."));
        return;
      }
      // A device given in the meta infos takes precedence over the one derived from the selection
      // state.
      if (null != _metaInfos.CurrentDevice)
      {
        _articleSelectorModel.CurrentDevice = _metaInfos.CurrentDevice;  
      }
      else
      {
        Device device = GetDeviceFromState(currentState);
        _articleSelectorModel.CurrentDevice = device;
      }
      
      // With no device found, the areas from the previous call are kept.
      if (null != _articleSelectorModel.CurrentDevice)
      {
        CreateAreas();
      }
      DefineGoToOrderList();
    }

    public override void Reset()
    {
      // Each area is reset before its reference is dropped, so its event subscriptions on the
      // model are removed; the backing fields are cleared directly, so no property-change
      // notification is raised here.
      _articleTreeArea?.Reset();
      _articleTreeArea = null;

      _articleSummaryArea?.Reset();
      _articleSummaryArea = null;

      _articleInformationArea?.Reset();
      _articleInformationArea = null;

      if (_articleSelectorModel != null)
      {
        // Detaches before resetting the model, so no further change notifications reach this
        // instance.
        _articleSelectorModel.MetaInfos.ChangeTracking.Manager.Detach(this);
        _articleSelectorModel.Reset();
      }

      _articleSelectorModel = null;
    }

    #region Member

    private ArticleInformationViewModel _articleInformationArea;
    private ArticleSelectorModel _articleSelectorModel;
    private ArticleSummaryViewModel _articleSummaryArea;
    private ArticleTreeViewModel _articleTreeArea;
    private bool _showGoToOrderList;

    #endregion Member
  }
}
