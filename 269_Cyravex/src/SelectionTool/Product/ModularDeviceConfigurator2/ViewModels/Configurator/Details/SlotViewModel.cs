using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups;
using Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Configurator.Details;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.ActionFields.Fields;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using ConfiguratorCore = Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ConfiguratorCore;
using DragAndDropSource = Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects.DragAndDropSource;
using IArticle = Cyravex.Business.Model.IArticle;
using BasePopupViewModel = Cyravex.Windows.Prism.Popup.BasePopupViewModel;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator.Details
{
  /// <summary>
  /// Slot der Darstellbaren Grafische Fläche.
  /// </summary>
  public class SlotViewModel : SelectableViewModelBase, IDataReceiver, IDataSender
  {
    #region Constants.

    private const string EditorTypeSlave = "Slave";
    private const string EditorTypeIoLink = "IoLink";
    private const string EditorTypeIdent = "Ident";

    #endregion

    #region Fields.

    private ObservableCollection<IActionFieldPresenter> _actionFields;
    private string _asiSlaveConnections;
    private IDialogService _dialogService;
    private bool _hasGraphicAreaDefineByParent;
    private IEnumerable<Article> _articles = new List<Article>();
    private string _identConnections;
    private IdentEditorViewModel _identEditorVm;
    private bool _identStatus;
    private string _ioLinkConnections;
    private bool _ioLinkStatus;
    private IPopupService _popupService;
    private bool _isActive = true;
    private bool _slavesStatus;
    private string _slotName;
    private ObservableCollection<object> _subAreas = new ObservableCollection<object>();
    private ObservableCollection<SlotViewModel> _subSlots;
    private IPluginModuleIconProvider _iconProvider;
    private IPluginGraphAccessorFactory _accessorFactory;

    #endregion

    public ObservableCollection<PluginModuleIconViewModel> PluginIcons { get; set; } = new ObservableCollection<PluginModuleIconViewModel>();

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="SlotViewModel"/>-Klasse.
    /// </summary>
    /// <param name="core">Der Core der Anwendung.</param>
    /// <param name="slot">Der Slot.</param>
    /// <param name="dialogService">Der Dialogservice.</param>
    /// <param name="popupService">Der PopupService.</param>
    public SlotViewModel(ConfiguratorCore core, Slot slot, IDialogService dialogService, IPopupService popupService, IPluginModuleIconProvider iconProvider, IPluginGraphAccessorFactory accessorFactory, bool slotsAreaFromOutside = false) : base(core)
    {
      Slot = slot;
      _dialogService = dialogService;
      _popupService = popupService;
      _iconProvider = iconProvider;
      _accessorFactory = accessorFactory; 
      RegistEvents();

      Articles = GetSlotArticles();

      SlotName = Slot.Name;
      GenerateNewImage();
      
      RegistCommands();
      DefineActionFields();

      //Wenn Image aus einem anderem Konstruktor aufgerufen wird, dann soll nicht so oft nach Slot im Slot
      // gesucht werden, denn das wird von ganz allein passieren
      if (!slotsAreaFromOutside)
      {
        InvestigateSlotInSlot();
      }

      DefineEditorButtonStatus();
    }

    private void RefreshPluginModuleIconButtons()
    {
      // Icons are rebuilt from the current plugged module each time. An empty slot ends up with no
      // icons.
      PluginIcons.Clear();

      var module = PluggedModule;

      if (module == null)
      {
        return;
      }

      var moduleAccessor = _accessorFactory.CreateAccessor<IReadOnlyArticle>(module);

      PluginIcons.AddRange(_iconProvider.GetIcons(moduleAccessor).Select(x => new PluginModuleIconViewModel(x, moduleAccessor)));
    }

    #region Constructors.	
    
    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="SlotViewModel"/>-Klasse
    /// </summary>
    /// <param name="core">Der Core der Anwendung.</param>
    /// <param name="slot">Slot.</param>
    /// <param name="graphicArea">Die elemenatre grafische Fläche.</param>
    /// <param name="dialogService">Der Dialogservice.</param>
    /// <param name="popupService">Der PopupService.</param>
    public SlotViewModel(ConfiguratorCore core, Slot slot, IGraphicPresenterArea graphicArea, IDialogService dialogService, IPopupService popupService, IPluginModuleIconProvider iconProvider, IPluginGraphAccessorFactory accessorFactory) : this(core, slot, dialogService, popupService, iconProvider, accessorFactory, true)
    {
      ArticleImage?.Dispose();
      ArticleImage = graphicArea;
      _popupService = popupService;

      // Marks the area as owned by the parent, so GenerateNewImage only re-raises size and
      // position instead of refreshing the presenter.
      _hasGraphicAreaDefineByParent = graphicArea != null;

      InvestigateSlotInSlot();
    }

    #endregion

    #region Properties and Indexers.

    /// <summary>
    /// Gets or sets the action fields.
    /// </summary>
    /// <value>
    /// The action fields.
    /// </value>
    public ObservableCollection<IActionFieldPresenter> ActionFields
    {
      get { return _actionFields ?? (_actionFields = new ObservableCollection<IActionFieldPresenter>()); }
    }

    /// <summary>
    /// Gets die grafische Fläche zum Slot.
    /// </summary>
    public IGraphicPresenterArea ArticleImage { get; set; }

    /// <summary>
    /// Gets or sets the modules assiged to this solt.
    /// </summary>
    public IEnumerable<Article> Articles
    {
      get { return _articles; }
      set
      {
        _articles = value;
        RaisePropertyChanged("Articles");
      }
    }

    /// <summary>
    /// Gets oder sets the Info, wie viele ASInterface-Slaves dem angeschlossenen Modul untergestellt sind
    /// </summary>
    public string AsiSlaveConnections
    {
      get { return _asiSlaveConnections; }
      set
      {
        _asiSlaveConnections = value;
        RaisePropertyChanged("AsiSlaveConnections");
      }
    }

    /// <summary>
    /// Gets or sets the change accessory command.
    /// </summary>
    /// <value>
    /// The change accessory command.
    /// </value>
    public DelegateCommand ChangeAccessoryCommand { get; set; }

    /// <summary>
    /// Gets or sets the close gap command.
    /// </summary>
    /// <value>
    /// The close gap command.
    /// </value>
    public DelegateCommand CloseGapCommand { get; set; }

    /// <summary>
    /// Returns the given data.
    /// </summary>
    public object Data
    {
      get
      {
        //wenn der Slot leer ist, nichts übergeben, sondern einfach nur NULL zurück => dann wird kein Drag gestartet
        var existingArticle = Slot.PluggedArticle(ServiceHelper.SolutionGraph);
        if (existingArticle == null)
        {
          return null;
        }

        var container = new DragAndDropContainer(DragAndDropSource.Slot) {ExistingArticles = new List<Article> {existingArticle}};
        // All subscribed slots run OnActivatedDropTarget for this container, including this one,
        // which then deactivates itself.
        Core.RaiseActivatedDropTargetAsync(container);

        return container;
      }
    }
    
    /// <summary>
    /// Gets or sets the export graphic command.
    /// </summary>
    /// <value>
    /// The export graphic command.
    /// </value>
    public DelegateCommand ExportGraphicCommand { get; set; }
    
    /// <summary>
    /// Gets a value indicating whether this <see cref="SlotViewModel" /> has data.
    /// </summary>
    public bool HasData
    {
      get { return Articles != null && Articles.Any(); }
    }

    /// <summary>
    /// Gets oder sets the Info, wie viele IdentCommunications-Connections am Module anliegen
    /// </summary>
    public string IdentConnections
    {
      get { return _identConnections; }
      set
      {
        if (_identConnections == value) return;

        _identConnections = value;

        RaisePropertyChanged("IdentConnections");
      }
    }

    /// <summary>
    /// Gets ein Flag ob der Slot-Editor für Ident aktiviert werden kann.
    /// </summary>
    public bool IdentStatus
    {
      get { return _identStatus; }
      private set
      {
        if (_identStatus == value) return;

        _identStatus = value;

        RaisePropertyChanged("IdentStatus");
      }
    }

    /// <summary>
    /// Gets oder sets the Info, wie viele IoLink-Connections am Module anliegen
    /// </summary>
    public string IoLinkConnections
    {
      get { return _ioLinkConnections; }
      set
      {
        _ioLinkConnections = value;

        RaisePropertyChanged("IoLinkConnections");
      }
    }

    /// <summary>
    /// Gets ein Flag ob der Slot-Editor für IoLink aktiviert werden kann.
    /// </summary>
    public bool IoLinkStatus
    {
      get { return _ioLinkStatus; }
      private set
      {
        if (_ioLinkStatus == value) return;

        _ioLinkStatus = value;

        RaisePropertyChanged("IoLinkStatus");
      }
    }

    /// <summary>
    /// Kennzeichnung ob das Slot andockbar ist.
    /// </summary>
    public bool IsActive
    {
      get { return _isActive; }
      set
      {
        _isActive = value;
        RaisePropertyChanged("IsActive");
      }
    }

    /// <summary>
    /// Gets das Flag ob die Funktionsanzeige ein oder ausgeschaltet ist.
    /// </summary>
    public bool IsConfigurationOptionsOn
    {
      get
      {
        return Articles.Any() && Core.CurrentDevice.GetBooleanProperty("ConfigurationControl");
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is enabled.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
    /// </value>
    public bool IsEnabled => Slot.IsEnabled;

    /// <summary>
    /// Ist der aktuelle Slot Teil der Funktion?
    /// </summary>
    public bool IsPartOfCurrentOption
    {
      get
      {
        var article = GetArticle();
        if (article != null)
        {
          return ConfigurationOptionHelper.GetConfigurationOptions(ServiceHelper.SolutionGraph, article).Any(item => item.Selected);
        }
        return false;
      }
    }

    /// <summary>
    /// Gets a value indicating whether support is possible.
    /// </summary>
    /// <value>
    /// <c>true</c> if support is possible; otherwise, <c>false</c>.
    /// </value>
    public bool IsSupportPossible => ContextMenuHelper.RaiseCanExecuteContextAction(ContextMenuAction.OpenOnlineSupport, ActionSource.Rack, null);

    /// <summary>
    /// Gets or sets the move right command.
    /// </summary>
    /// <value>
    /// The move right command.
    /// </value>
    public DelegateCommand MoveRightCommand { get; set; }

    /// <summary>
    /// Gets or sets the show online support for mlfb command.
    /// </summary>
    /// <value>
    /// The show online support for mlfb command.
    /// </value>
    public DelegateCommand<string> OnlineSupportCommand { get; set; }
    
    /// <summary>
    /// Gets or sets the open editor command.
    /// </summary>
    /// <value>
    /// The open editor command.
    /// </value>
    public DelegateCommand<string> OpenEditorCommand { get; set; }
    
    /// <summary>
    /// Gets command to pin assignment.
    /// </summary>
    public DelegateCommand PinAssignmentCommand { get; private set; }
    
    /// <summary>
    /// Gets or sets the show properties command.
    /// </summary>
    /// <value>
    /// The show properties command.
    /// </value>
    public DelegateCommand ShowPropertiesCommand { get; set; }

    /// <summary>
    /// Gets ein Flag ob der Slot-Editor für Slaves aktiviert werden kann.
    /// </summary>
    public bool SlavesStatus
    {
      get { return _slavesStatus; }
      private set
      {
        if (_slavesStatus == value) return;

        _slavesStatus = value;

        RaisePropertyChanged("SlavesStatus");
      }
    }

    /// <summary>
    /// Gets  den Slot.
    /// </summary>
    internal Slot Slot { get; private set; }

    /// <summary>
    /// 	Gets  the name of the slot.
    /// </summary>
    public string SlotName
    {
      get { return _slotName; }
      set
      {
        _slotName = value;
        RaisePropertyChanged("SlotName");
      }
    }

    /// <summary>
    /// Gets das Flag, das angibt ob der Slot angezeigt wird.
    /// </summary>
    public bool SlotVisibility
    {
      get { return Slot != null && Slot.Visible; }
    }

    /// <summary>
    /// Gets or sets the sub areas.
    /// </summary>
    /// <value>
    /// The sub areas.
    /// </value>
    public ObservableCollection<object> SubAreas
    {
      get { return _subAreas ?? (_subAreas = new ObservableCollection<object>()); }
    }

    /// <summary>
    /// 	Gets  the items that are located in the Slot.
    /// </summary>
    public ObservableCollection<SlotViewModel> SubSlots
    {
      get { return _subSlots ?? (_subSlots = new ObservableCollection<SlotViewModel>()); }

    }

    /// <summary>
    /// Gets der Text für den ToolTip beim Slot.
    /// </summary>
    public string ToolTipText
    {
      get
      {
        var articles = Articles.Where(a => !IsPseudoArticle(a)).ToList();
        if (!articles.Any())
        {
          return null;
        }

        // Modules are listed first and accessories after them. Other types sort last but produce
        // no text in the switch below.
        var ordered = articles.OrderBy(art => art.Type == "Module" ? 0 : art.Type == "A" ? 1 : 2);
        var info = new StringBuilder();
        foreach (var article in ordered)
        {
          switch (article.Type)
          {
            case "Accessory":
              // The blank line separates each accessory from the entry before it. The final Trim
              // removes the leading blank line when the tooltip has no module.
              info.AppendLine();
              info.AppendLine(ServiceHelper.ProductService.GetIdText(article.Mlfb, ServiceHelper.CultureService.CurrentCulture));
              info.AppendLine("   " + article.Mlfb);
              break;
            case "Module":
              info.AppendLine(ServiceHelper.ProductService.GetIdText(article.Mlfb, ServiceHelper.CultureService.CurrentCulture));
              info.AppendLine("   " + article.Mlfb);
              break;
          }
        }
        return info.ToString().Trim();
      }
    }

    #endregion

    #region Interface Implementations.

    /// <summary>
    /// Abfragen ob die Daten angenommen werden können.
    /// </summary>
    public bool CanReceiveData(ReceiverData data)
    {
      return IsActive;
    }

    #endregion

    #region Private Methods.

    private void ClearGraphic()
    {
      foreach (var slot in SubSlots)
      {
        slot.Dispose();
      }
      SubSlots.Clear();
    }

    private void DefineActionFields()
    {
      // Old action fields are disposed before the rebuild so that the factory's new set replaces
      // them completely.
      ActionFields.ForEach(item => item.Dispose());
      ActionFields.Clear();
        
      var graphicMetaInfo = new ActionFieldMetaInfo
      {
        ActionFieldsType = ActionFieldsTypes.BackplaneBusPort,
        ProductService = ServiceHelper.ProductService,
        SolutionGraph = ServiceHelper.SolutionGraph,
        Device = Core.CurrentDevice,
        Slot = Slot,
      };

      ActionFields.AddRange(ActionFieldsFactory.GetActionFields(graphicMetaInfo));
    }

    private void DefineEditorButtonStatus()
    {
      DefineSlaveEditorStatus();
      DefineIoLinkEditorStatus();
      DefineIdentEditorStatus();

      RefreshPluginModuleIconButtons();
    }

    private void DefineIdentEditorStatus()
    {
      // The ident editor only applies to the first communication module that also belongs to the
      // RFID device type. Otherwise the status is cleared and the old count is kept.
      var module = _articles.FirstOrDefault(article => ServiceHelper.GroupService.IsMemberOfGroup(article.Mlfb, "CommunicationModule"));

      if (module == null || !ServiceHelper.ProductService.IsMemberOfDeviceType(module.Mlfb, "RfidSystems"))
      {
        IdentStatus = false;
        return;
      }

      var incomingIdents = ConnectionHelper.GetDirectIncomingConnections(ServiceHelper.SolutionGraph, module, conn => conn.ConnectionType == "IdentCommunication");

      IdentConnections = incomingIdents.Count().ToString();
      IdentStatus = true;
    }

    private void DefineIoLinkEditorStatus()
    {
      var module = _articles.FirstOrDefault(article => ServiceHelper.GroupService.IsMemberOfGroup(article.Mlfb, "IoLinkMaster"));

      if (module == null)
      {
        IoLinkStatus = false;
        return;
      }

      var ioLink = module.GetNetworks(ServiceHelper.SolutionGraph).FirstOrDefault(network => network.NetworkType == EditorTypeIoLink);
      // The count stays zero when the master has no IoLink network.
      var connections = ioLink != null ? IoLinkBusinessHelper.GetConnectedIoLinkArticle(ServiceHelper.SolutionGraph, module).Count() : 0;
      IoLinkConnections = connections.ToString();
      IoLinkStatus = true;
    }

    private void DefineSlaveEditorStatus()
    {
      var module = _articles.FirstOrDefault(article => ServiceHelper.GroupService.IsMemberOfGroup(article.Mlfb, "AsiMaster"));

      if (module == null)
      {
        SlavesStatus = false;
        return;
      }

      var asiNetwork = module.GetNetworks(ServiceHelper.SolutionGraph).FirstOrDefault(network => network.NetworkType == "AsInterface");
      var asiSlaves = NetworkHelper.GetConnectedAsiSlavesArticle(ServiceHelper.SolutionGraph, asiNetwork);
      AsiSlaveConnections = asiSlaves.Count().ToString();
      SlavesStatus = true;
    }

    private IEnumerable<SlotViewModel> DefineSlots(IEnumerable<Module> modules)
    {
      if (modules == null)
      {
        return new List<SlotViewModel>();
      }

      // Sub slots need sub-image areas of this slot's image. Without an image, none are built, and
      // slots that have no matching area are skipped.
      if (ArticleImage == null)
      {
        return new List<SlotViewModel>();
      }

      return
        modules.SelectMany(module => module.GetSlotsOutgoing(ServiceHelper.SolutionGraph)).Select(
          slot => new {slot, foundGraphicArea = GraphicPresenterFactory.GetSuitableGraphicArea(slot, ArticleImage.SubImageAreas)}).
          Where(a => a.foundGraphicArea != null).
          Select(a =>new SlotViewModel(Core, a.slot, a.foundGraphicArea, _dialogService, _popupService, _iconProvider, _accessorFactory)).
          ToList();
    }

    private void DefineSlotsAsync(IEnumerable<Module> modules)
    {
      if (modules == null)
      {
        return;
      }

      // zuerst muss komplett gerechnet werden, sonst wird der Icon/Grafik leer und die gleichen Transparenten Stellen bleiben stehen 
      var calculatedSlots = DefineSlots(modules).ToList();

      // The old children are disposed but not removed here, so callers clear SubSlots first, as
      // Refresh does through ClearGraphic.
      SubSlots.ForEach(item => item.Dispose());
      SubSlots.AddRange(calculatedSlots);
    }

    #endregion

    #region IDisposable Member

    /// <summary>
    /// Führt anwendungsspezifische Aufgaben durch, die mit der Freigabe, der Zurückgabe oder dem Zurücksetzen von nicht verwalteten Ressourcen zusammenhängen.
    /// </summary>
    public override void Dispose()
    {
      base.Dispose();

      // Children are disposed before the references are dropped. Disposing also disposes
      // ArticleImage, even when the parent supplied it.
      SubSlots.ForEach(item => item.Dispose());

      _subSlots = null;
      ActionFields.ForEach(item => item.Dispose());
      
      _actionFields = null;
      _hasGraphicAreaDefineByParent = false;

      Slot = null;

      _articles = null;
      _slotName = null;
      ArticleImage?.Dispose();
    }

    #endregion

    #region Public Methods and Operators.

    /// <summary>
    /// Creates or refreshes the graphical surface of the slot.
    /// </summary>
    public void GenerateNewImage(bool withSetActivState = true)
    {
      RaisePropertyChanged("ToolTipText");
      
      SlotName = Slot.Name;

      RaisePropertyChanged("SlotVisibility");

      if (ArticleImage == null)
      {
        var graphicMetaInfo = new GraphicMetaInfos(ServiceHelper.SolutionGraph, ServiceHelper.ProductService, ImageTypes.Icon);
        ArticleImage = GraphicPresenterFactory.GetGraphicPresenter(Slot, graphicMetaInfo);
      }
      else if (_hasGraphicAreaDefineByParent == false)
      {
        ArticleImage.RefreshPresenter();
        RaisePropertyChanged("ArticleImage");
      }
      else
      {
        RaisePropertyChanged("AreaSize");
        RaisePropertyChanged("AreaPosition");
      }
    }

    /// <summary>
    /// Gets the module that is plugged into this slot.
    /// </summary>
    public Module PluggedModule
    {
      get { return Slot.PluggedModule(ServiceHelper.SolutionGraph); }
    }

    /// <summary>
    /// Determines if the slot has an assigned module.
    /// </summary>
    /// <returns>Assigned module, otherwise null.</returns>
    public override Article GetArticle()
    {
      // Returns the plugged module only when the slot has articles. Accessories alone yield null.
      if (Articles != null && Articles.Any() && Slot != null)
        return PluggedModule;

      return null;
    }

    private IEnumerable<Article> GetSlotArticles()
    {
      return Slot != null ? Slot.GetArticlesAll(ServiceHelper.SolutionGraph) : Enumerable.Empty<Article>();
    }

    /// <summary>
    /// Handles the closing of the Ident editor.
    /// </summary>
    private void IdentEditorClosed(BasePopupViewModel sender, PopupCloseStates state, object args)
    {
      // The connection count is recomputed after closing, because the editor may have changed the
      // ident connections.
      DefineIdentEditorStatus();
      _identEditorVm.Closed -= IdentEditorClosed;
      _identEditorVm = null;
    }

    private void InvestigateSlotInSlot()
    {
      var modules = Articles.OfType<Module>();

      DefineSlotsAsync(modules);
    }
    
    private static bool IsPseudoArticle(Article a)
    {
      return ServiceHelper.ProductService.IsMemberOfArticleGroup(a.Mlfb, "PseudoArticle");
    }

    #endregion

    #region Event Callbacks.

    /// <summary>
    /// Der Callback für das Event, ob der Slot andockbar ist.
    /// </summary>
    /// <param name="container">Der Container mit den Objekten die an den Slot gedraggt werden können.</param>
    private void OnActivatedDropTarget(DragAndDropContainer container)
    {
      // A null container marks this slot as not dockable.
      if (container == null)
      {
        IsActive = false;
        return;
      }

      switch (container.Source)
      {
        case DragAndDropSource.Slot:

          var activeArticle = container.ExistingArticles.FirstOrDefault();
          if (activeArticle == null)
          {
            IsActive = false;
            return;
          }

          var activeSlot = activeArticle.GetSlotIncoming(ServiceHelper.SolutionGraph);
          // A module dragged from this slot may not be dropped back onto the same slot, so the
          // slot stays inactive for its own drag.
          if (activeSlot.Id == Slot.Id)
          {
            IsActive = false;
            return;
          }

          TryActivateSlotAsync(container.ExistingArticles.OfType<IArticle>().ToArray());
          break;
        case DragAndDropSource.Catalog:
          if (container.CatalogItems.Any(catalogItem => !catalogItem.IsArticle || !catalogItem.IsEnabled))
          {
            IsActive = false;
            return;
          }

          TryActivateSlotAsync(container.CatalogItems.OfType<IArticle>().ToArray());
          break;
        case DragAndDropSource.Device:
          // Despite its name, the flag is true when at least one dragged article is neither a
          // module nor a pluggable accessory; in that case the slot is deactivated.
          bool allowedArticles = container.ExistingArticles.Any(article => !(article is Module) && !ServiceHelper.ProductService.IsMemberOfArticleGroup(article.Mlfb, "PluggableAccessory"));
          if (allowedArticles)
          {
            IsActive = false;
            return;
          }

          TryActivateSlotAsync(container.ExistingArticles.OfType<IArticle>().ToArray());
          break;
      }
    }

    private bool OnChangeAccessoryCommandCanExecute()
    {
      return ContextMenuHelper.RaiseCanExecuteContextAction(ContextMenuAction.ChangeAccessory, ActionSource.Slot, Slot);
    }

    private void OnChangeAccessoryCommandExecute()
    {
      ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.ChangeAccessory, ActionSource.Slot);
    }

    private bool OnCloseGapCommandCanExecute()
    {
      return ContextMenuHelper.RaiseCanExecuteContextAction(ContextMenuAction.CloseGap, ActionSource.Slot);
    }

    private void OnCloseGapCommandExecute()
    {
      if (Slot == null)
        return;

      ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.CloseGap, ActionSource.Slot);
    }

    private bool OnExportGraphicCommandCanExecute()
    {
	    var rack = Slot.ParentArticle(ServiceHelper.SolutionGraph) as Rack;
	    return rack != null;
    }

    private void OnExportGraphicCommandExecute()
    {
      if (Slot == null)
        return;
      
      ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.ExportGraphic, ActionSource.Slot, Slot);
    }

    private void OnMoveRightCommandExecute()
    {
      if (Slot == null)
        return;

      ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.MoveRight, ActionSource.Slot, Slot);
    }

    private void OnOnlineSupportCommandExecute(string mlfb)
    {
      if (String.IsNullOrEmpty(mlfb)) return;
      ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.OpenOnlineSupport, ActionSource.Slot, mlfb);
    }

    private bool OnOpenEditorCommandCanExecute(string editorType)
    {
      // Enabled as soon as any editor type is available. The per-type check happens again on
      // execute, where an unavailable type does nothing.
      return (_slavesStatus || _ioLinkStatus || _identStatus);      
    }

    private void OnOpenEditorCommandExecute(string editorType)
    {
      if (editorType == EditorTypeSlave)
      {
        if (!_slavesStatus) return;
        ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.OpenSlaveEditor, ActionSource.Slot, Slot);
      }
      else if (editorType == EditorTypeIoLink)
      {
        if (!_ioLinkStatus) return;
        ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.OpenIoLinkEditor, ActionSource.Slot, Slot);
      }
      else if (editorType == EditorTypeIdent)
      {
        if (!_identStatus) return;
        _identEditorVm = new IdentEditorViewModel(Slot, _dialogService, _popupService);
        _popupService.Show<IdentEditor>(_identEditorVm);
        // The handler is attached after Show and detached in IdentEditorClosed, which also
        // releases the view model.
        _identEditorVm.Closed += IdentEditorClosed;
        
      }
    }

    private bool OnPinAssignmentCommandCanExecute()
    {
      // Pin assignment is offered only when the slot holds exactly one module and the catalog
      // lists pins for it.
      var modules = Articles.Where(art => art.Type == "Module").ToArray();

      if (modules.Length != 1)
      {
        return false;
      }

      return ServiceHelper.ProductService.GetArticlePinAssignment(modules.First().Mlfb).Any();
    }

    private void OnPinAssignmentCommandExecute()
    {
      var modules = Articles.Where(art => art.Type == "Module").ToArray();

      if (modules.Length != 1)
      {
        return;
      }

      PinAssignmentHelper.DisplayPopup(modules.First().Mlfb.Yield());
    }

    private void OnSelectedCatalogItemsChanged(IEnumerable<CatalogItem> catalogItems)
    {
      // Selections made by the core itself do not change the slot's dock state.
      if (!Core.InternalCatalogItemSelection)
        TryActivateSlotAsync(catalogItems.OfType<IArticle>().ToArray());
    }

    private bool OnShowPropertiesCommandCanExecute()
    {
      var module = Articles?.FirstOrDefault(article => article is Module) as Module;
      return module != null && ContextMenuHelper.RaiseCanExecuteContextAction(ContextMenuAction.ShowProperties, ActionSource.Slot, module);
    }

    private void OnShowPropertiesCommandExecute()
    {
      var module = Articles?.FirstOrDefault(article => article is Module);
      if (module == null) return;
      ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.ShowProperties, ActionSource.Slot, module);
    }

    private void OnSubAreasChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // The combined list is rebuilt from scratch on every change in either source collection:
      // action fields first, then sub slots, so the view's order stays fixed.
      _subAreas.Clear();

      SubAreas.AddRange(ActionFields);
      SubAreas.AddRange(SubSlots);
    }

    /// <summary>
    /// Vorhandene Daten verschieben etc.
    /// </summary>
    public void ReceiveData(ReceiverData data)
    {
      var container = data.Datas.FirstOrDefault() as DragAndDropContainer;
      if (container == null)
        return;

      // Checked after the container cast, so a drop that is not a container returns before the
      // IsActive state is consulted.
      if (!CanReceiveData(data))
        return;

      switch (container.Source)
      {
        case DragAndDropSource.Catalog:
          // Every dropped catalog item is placed with a quantity of one. ToDictionary throws if
          // the same item appears twice in the container.
          var places = container.CatalogItems.ToDictionary(item => item, item => 1);
          Core.RaisePlaceCatalogItems(places, Slot);
          break;

        case DragAndDropSource.Slot:
        case DragAndDropSource.Device:
          var existingArticles = container.ExistingArticles.ToList();

          var module = existingArticles.FirstOrDefault(item => item is Module);
          if (null != module)
          {
            var existingSlot = module.GetSlotIncoming(ServiceHelper.SolutionGraph);
            // Dropping a module onto the slot it already sits in is ignored instead of being
            // replugged.
            if (null != existingSlot && existingSlot.Id == Slot.Id)
              return;
          }

          Core.ReplugArticles(Slot, existingArticles);
          break;
      }
    }

    #endregion

    #region Refresh

    /// <summary>
    /// Aktualisiert das SlotViewModel.
    /// </summary>
    public override void Refresh()
    {
      base.Refresh();

      Articles = GetSlotArticles();
      // Order matters: the image has to exist before the sub-slot search, because DefineSlots
      // reads ArticleImage.SubImageAreas.
      GenerateNewImage();
      // ClearGraphic disposes the children and empties SubSlots before InvestigateSlotInSlot adds
      // the new ones.
      ClearGraphic();
      InvestigateSlotInSlot();
      RaisePropertyChanged("SubSlots");

      DefineEditorButtonStatus();

      RaisePropertyChanged(nameof(IsConfigurationOptionsOn));
      RaisePropertyChanged(nameof(IsPartOfCurrentOption));
      RaisePropertyChanged(nameof(IsEnabled));
    }

    internal override void RefreshCommand()
    {
      base.RefreshCommand();

      ChangeAccessoryCommand?.RaiseCanExecuteChanged();
      MoveRightCommand?.RaiseCanExecuteChanged();
      CloseGapCommand?.RaiseCanExecuteChanged();
      ExportGraphicCommand?.RaiseCanExecuteChanged();
      ShowPropertiesCommand?.RaiseCanExecuteChanged();
      OnlineSupportCommand?.RaiseCanExecuteChanged();
      OpenEditorCommand?.RaiseCanExecuteChanged();
      PinAssignmentCommand?.RaiseCanExecuteChanged();
      RaisePropertyChanged(nameof(IsSupportPossible));
    }

    /// <summary>
    /// Aktualisiert die Verbindungs-Weiterleitungen
    /// </summary>
    public void RefreshConnections()
    {
      DefineActionFields();
    }

    #endregion

    #region Regist/Unregist Methods.

    internal sealed override void RegistCommands()
    {
      base.RegistCommands();

      ChangeAccessoryCommand = new DelegateCommand(OnChangeAccessoryCommandExecute, OnChangeAccessoryCommandCanExecute);
      // Move right is only possible when the slot holds at least one article.
      MoveRightCommand = new DelegateCommand(OnMoveRightCommandExecute, () => Articles.Any());
      CloseGapCommand = new DelegateCommand(OnCloseGapCommandExecute, OnCloseGapCommandCanExecute);
      ExportGraphicCommand = new DelegateCommand(OnExportGraphicCommandExecute, OnExportGraphicCommandCanExecute);
      ShowPropertiesCommand = new DelegateCommand(OnShowPropertiesCommandExecute, OnShowPropertiesCommandCanExecute);
      OnlineSupportCommand = new DelegateCommand<string>(OnOnlineSupportCommandExecute, mlfb => !String.IsNullOrEmpty(mlfb));
      OpenEditorCommand = new DelegateCommand<string>(OnOpenEditorCommandExecute, OnOpenEditorCommandCanExecute);
      PinAssignmentCommand = new DelegateCommand(OnPinAssignmentCommandExecute, OnPinAssignmentCommandCanExecute);
    }

    internal sealed override void RegistEvents()
    {
      base.RegistEvents();

      Core.SelectedCatalogItemsChanged += OnSelectedCatalogItemsChanged;
      Core.ActivatedDropTarget += OnActivatedDropTarget;

      // Both collections feed SubAreas, so a change to either one triggers a full rebuild.
      SubSlots.CollectionChanged += OnSubAreasChanged;
      ActionFields.CollectionChanged += OnSubAreasChanged;
    }

    /// <summary>
    /// Überprüft, ob der Slot andockbar ist.
    /// </summary>
    /// <param name="catalogItems">Catalog items that can be dragged onto this slot.</param>
    private bool? TryActivateSlot(params IArticle[] catalogItems)
    {
      if (catalogItems == null || !catalogItems.Any())
        return null;

      var isActive = false;
      foreach (var iArticle in catalogItems)
      {
        if (iArticle == null) return false;

        IArticle article = null;
        if (iArticle is CatalogItem)
        {
          var catalogItem = iArticle as CatalogItem;

          if (!catalogItem.IsArticle) return false;
          // A rack item ends the check at once with true, even if items after it in the array
          // would be rejected.
          if (catalogItem.ArticleType == "Rack") return true;

          article = new Article(catalogItem.Mlfb);
        }
        else if (iArticle is Article)
        {
          var art = iArticle as Article;

          if (art.Type == "Rack")
            return true;

          article = art;
        }

        // An IArticle that is neither a CatalogItem nor an Article reaches this point with no
        // article and rejects the selection.
        if (article == null) return false;
        // The outcome depends on IsSelected, so the same items can be accepted or rejected
        // depending on this slot's selection state.
        isActive = ServiceHelper.ProductService.AllowToSelectSlot(Slot, article.Mlfb, IsSelected, Core.CurrentDevice.DeviceTypeId, ServiceHelper.SolutionGraph);
        if (!isActive) return false;

      }

      return isActive;
    }

    /// <summary>
    /// Activates slot for drag and drop operation.
    /// </summary>
    /// <param name="catalogItems">Catalog items that can be dragged onto this slot.</param>
    private void TryActivateSlotAsync(params IArticle[] catalogItems)
    {
      if (catalogItems == null || !catalogItems.Any())
        return;

      // A null result means nothing was checked, so IsActive keeps its previous value; only true
      // or false overwrite it.
      bool? result = TryActivateSlot(catalogItems);
      if (!result.HasValue)
        return;

      IsActive = result.Value;
      // The visibility binding is refreshed together with IsActive so the view re-evaluates the
      // slot after a drop-target decision.
      RaisePropertyChanged("SlotVisibility");
    }

    internal override void UnregistCommands()
    {
      base.UnregistCommands();

      ChangeAccessoryCommand = null;
      MoveRightCommand= null;
      CloseGapCommand = null;
      ExportGraphicCommand = null;
      ShowPropertiesCommand = null;
      OnlineSupportCommand = null;
      OpenEditorCommand = null;
    }

    internal override void UnregistEvents()
    {
      base.UnregistEvents();

      if (Core != null)
      {
        Core.SelectedCatalogItemsChanged -= OnSelectedCatalogItemsChanged;
        Core.ActivatedDropTarget -= OnActivatedDropTarget;
      }

      SubSlots.CollectionChanged -= OnSubAreasChanged;
      ActionFields.CollectionChanged -= OnSubAreasChanged;
    }

    #endregion
  }
}
