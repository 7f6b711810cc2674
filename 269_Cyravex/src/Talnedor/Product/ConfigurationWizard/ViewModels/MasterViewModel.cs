/*
 * Drives a configuration wizard view for one selected business object. It loads a product
 * definition graph through the configuration wizard service, builds a tree of group view models
 * from the graph's start group, and tracks the selected group and its back and next targets among
 * visible, active groups. Refresh is the entry point: it clears all state and the static helper
 * subscriptions, registers with the change tracking service, switches to assistant mode for
 * product families and types, then builds the groups and restores the selection. Later changes
 * arrive through ObserverSubjectUpdated or the helper's option event; both rebuild the tree in
 * place and reselect the previous group by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.DesignPatterns;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.ConfigurationWizard.Core;
using Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels.AdditionalInformations;
using Cyravex.Windows.Prism;
using Cyravex.XGraph;
using Newtonsoft.Json.Linq;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels
{
    public partial class MasterViewModel : ModuleViewModelBase, IObserver
    {
        #region Consts

        /// <summary>
        /// Resource keys for the warning shown by CheckData when the service reports that a
        /// previous selection was restored.
        /// </summary>
        private const string RestorePreviousSelectionErrorText = "ConfigurationWizard.Initialization.RestorePreviousSelectionErrorText";
        private const string RestorePreviousSelectionErrorTitle = "ConfigurationWizard.Initialization.RestorePreviousSelectionErrorTitle";
        /// <summary>
        /// Text key resolved through TextProvider for the caption of the single entry in Links.
        /// </summary>
        private const string CompaToolTextId = "KompaTool.Link.Description";
        /// <summary>
        /// Chosen when the current culture's two-letter language name is "de"; the next constant is
        /// used for every other culture.
        /// </summary>
        private const string CompaToolUrlDe = "https://de.vendor.example/compatool";
        private const string CompaToolUrlIntl = "https://www.vendor.example/compatool";

        #endregion Consts

        #region Fields

        private readonly IConfigurationWizardService _configurationWizardService;
        private readonly IDialogService _dialogService;
        private readonly ILocaleAppComponent _localeAppComponent;
        /// <summary>
        /// Side panel opened by OnOpenAdditionalInfo; OnCloseAdditionalInfo and Reset dispose it
        /// and set it back to null.
        /// </summary>
        private ViewModelBase _additionalInformationArea;
        private ConfigurationWizardModel _configurationWizardModel;
        private bool _hasArticles;
        private bool _isAssistent;
        private bool _isPartOfDialog;
        private bool _noData;
        /// <summary>
        /// Null until AppModuleAsAssistent finds a cached mapping or CheckData loads one from the
        /// service; Reset clears it again.
        /// </summary>
        private IXGraph _productDefinitionGraph;
        private ObservableCollection<GroupViewModel> _rootGroups;
        /// <summary>
        /// The object the wizard was refreshed for; it also picks which article lists
        /// NotificationFilter lets through.
        /// </summary>
        private IBusinessObject _selectedBusinessObject;
        private GroupViewModel _selectedGroup;
        private bool _showGoToOrderList;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Set to false only while OnCreateIdentifiableCommandExecute has the service create the
        /// product type, so any Refresh call made during that write returns at once.
        /// </summary>
        private bool _refreshFromOuter = true;

        public MasterViewModel(ITextAppComponent translationManager, IConfigurationWizardService configurationWizardService, IDialogService dialogService, ILocaleAppComponent localeAppComponent)
            : base(configurationWizardService.ApplicationName, null, null)
        {
            TranslationManager = translationManager;
            _configurationWizardService = configurationWizardService;
            _dialogService = dialogService;
            _localeAppComponent = localeAppComponent;
        }

        /// <summary>
        /// Takes only the service from the source; the translation manager, dialog service and
        /// locale component stay null, so CheckData shows no warning and the link entry is null.
        /// </summary>
        public MasterViewModel(MasterViewModel masterViewModel) : base(masterViewModel._configurationWizardService.ApplicationName, null, null)
        {
            _configurationWizardService = masterViewModel._configurationWizardService;
        }

        #endregion

        #region Events

        public event Action Canceled;
        public event Action Finshed;
        public event Action FamilyChanged;

        #endregion Events

        #region Properties

        public ViewModelBase AdditionalInformationArea
        {
            get
            {
                return _additionalInformationArea;
            }
            set
            {
                _additionalInformationArea = value;
                RaisePropertyChanged("AdditionalInformationArea");
            }
        }

        /// <summary>
        /// Recomputed on every read. HasArticles is reset to false first and set to true only when
        /// articles are found, so each binding read also updates HasArticles and IsSoftwareDevice.
        /// Outside assistant mode the articles are narrowed to the selected business object; in
        /// assistant mode all articles of the graph are taken.
        /// </summary>
        public IEnumerable<OrderedArticleViewModel> Articles
        {
            get
            {
                HasArticles = false;

                if (_configurationWizardService == null
                    || _productDefinitionGraph == null)
                {
                    return null;
                }

                List<IArticle> articleInCurrentGroup;

                if (!IsAssistent)
                {
                    articleInCurrentGroup = _configurationWizardService.GetArticles(_productDefinitionGraph, _selectedBusinessObject)?.ToList();
                }
                else
                {
                    articleInCurrentGroup = _configurationWizardService.GetArticles(_productDefinitionGraph)?.ToList();
                }

                if (articleInCurrentGroup == null || !articleInCurrentGroup.Any())
                {
                    return null;
                }

                // One view model per distinct Mlfb, holding every article that shares it; for
                // articles with Mlfb B, A, A the result is A with two articles, then B with one,
                // after the OrderBy below.
                var zipped = articleInCurrentGroup.GroupBy(art => art.Mlfb).Select
                             (newGroupArt =>
                              new OrderedArticleViewModel(
                                                          newGroupArt.Key,
                                                          newGroupArt
                                                         )
                             );

                HasArticles = true;

                return zipped.OrderBy(articleV => articleV.Mlfb);
            }
        }

        public DelegateCommand CancelCommand { get; set; }

        public DelegateCommand CreateIdentifiableCommand { get; private set; }

        /// <summary>
        /// The setter also raises IsSoftwareDevice, because that property reads HasArticles.
        /// </summary>
        public bool HasArticles
        {
            get
            {
                return _hasArticles;
            }
            set
            {
                _hasArticles = value;
                RaisePropertyChanged("HasArticles");
                RaisePropertyChanged("IsSoftwareDevice");
            }
        }

        public bool IsAssistent
        {
            get
            {
                return _isAssistent;
            }
            set
            {
                _isAssistent = value;
                RaisePropertyChanged("IsAssistent");
            }
        }

        public bool IsPartOfDialog
        {
            get
            {
                return _isPartOfDialog;
            }
            set
            {
                _isPartOfDialog = value;
                RaisePropertyChanged("IsPartOfDialog");
            }
        }

        /// <summary>
        /// True only when articles exist and the selected business object is an IProduct whose
        /// product type the service accepts for ShowKompaTool.
        /// </summary>
        public bool IsSoftwareDevice
        {
            get
            {
                return HasArticles && CheckIsSoftwareDevice();
            }
        }

        /// <summary>
        /// A new list with one entry on each read; that entry is null when no locale component was
        /// injected.
        /// </summary>
        public List<Tuple<string, string>> Links
        {
            get
            {
                return new List<Tuple<string, string>>
                {
                    GetLocalizedCompaToolLink()
                };
            }
        }

        public bool NoData
        {
            get
            {
                return _noData;
            }
            set
            {
                _noData = value;
                RaisePropertyChanged("NoData");
            }
        }

        /// <summary>
        /// Asked from the service on each read, with whatever graph is held at the time, including
        /// null.
        /// </summary>
        public IBusinessObject ProductDefinition
        {
            get
            {
                return _configurationWizardService.GetProductDefinition(_productDefinitionGraph);
            }
        }

        public ObservableCollection<GroupViewModel> RootGroups
        {
            get
            {
                // Created lazily and never replaced, so bindings keep the same collection; Reset
                // and Refresh only clear and refill it.
                return _rootGroups ?? (_rootGroups = new ObservableCollection<GroupViewModel>());
            }
        }

        public GroupViewModel SelectedGroup
        {
            get
            {
                return _selectedGroup;
            }
            set
            {
                // If the user picks the group that the current group originally pointed to as
                // next, but its next target has changed since, the selection is not taken; the
                // current group's go-next command runs instead and the setter returns without
                // raising a change.
                if (_selectedGroup != null && _selectedGroup.OriginalNextSelectableGroup == value && _selectedGroup.OriginalNextSelectableGroup != _selectedGroup.NextSelectableGroup)
                {
                    CallGoNextGroupAreaCommand(_selectedGroup);
                    return;
                }
                _selectedGroup = value;

                if (_selectedGroup != null)
                {
                    // groupToNavigateBack receives the forward target and newNewSelectableGroup
                    // the backward target; RefreshSelf gets them in that order.
                    GroupViewModel groupToNavigateBack = GetNextSelectedableGroup(_selectedGroup);
                    GroupViewModel newNewSelectableGroup = GetBackSelectedAbleGroup(_selectedGroup);

                    _selectedGroup.RefreshSelf(groupToNavigateBack, newNewSelectableGroup);
                }

                RaisePropertyChanged("SelectedGroup");
                // Both commands depend on the selected group, so their CanExecute state is raised
                // again after each change.
                RefreshCommands();
            }
        }

        private void CallGoNextGroupAreaCommand(GroupViewModel selectedGroup)
        {
            selectedGroup?.GoNextGroupAreaCommand?.Execute();
        }

        public bool ShowGoToOrderList
        {
            get
            {
                return _showGoToOrderList;
            }
            set
            {
                _showGoToOrderList = value;
                RaisePropertyChanged("ShowGoToOrderList");
            }
        }

        public ITextAppComponent TranslationManager { get; set; }
        /// <summary>
        /// Read from the product definition's "SelectionType" property; null when there is no
        /// product definition or no such property.
        /// </summary>
        public string WizzardType => ProductDefinition?.GetProperty("SelectionType")?.ToString();

        #endregion Properties

        #region Methods

        /// <summary>
        /// Uses a graph already mapped to the selected object when one exists; otherwise CheckData
        /// loads it. Commands are created only here, so outside assistant mode they stay null after
        /// Reset. Reset removes this handler first, so repeated refreshes do not stack it.
        /// </summary>
        private void AppModuleAsAssistent()
        {
            IsAssistent = true;

            var newProductGraph = ConfigurationWizardHelper.ProductDefinitionGraphMappings.GetKeyValue(_selectedBusinessObject);
            if (newProductGraph != null)
            {
                _productDefinitionGraph = newProductGraph;
            }

            CreateCommands();

            ConfigurationWizardHelper.OptionValueChanged += OnOptionValueInAssistentChanged;
        }

        /// <summary>
        /// Sets NoData to true before checking; Init sets it back to false once loading goes on.
        /// The restored flag can only become true when the graph is loaded here, so a graph taken
        /// from the assistant mapping never triggers the warning. A null graph or one without nodes
        /// returns false.
        /// </summary>
        private bool CheckData()
        {
            NoData = true;

            bool restored = false;

            if (_selectedBusinessObject == null)
            {
                _selectedBusinessObject = _configurationWizardService.GetSelectedBusinessObject();
            }

            if (_productDefinitionGraph == null)
            {
                _productDefinitionGraph = _configurationWizardService.GetProductDefinitionGraph(_selectedBusinessObject, out restored);
            }

            if (_productDefinitionGraph == null || !_productDefinitionGraph.Nodes.Any())
            {
                return false;
            }

            if (restored)
            {
                _dialogService?.ShowLocalizedMessageBox(TranslationManager,
                    RestorePreviousSelectionErrorText,
                    RestorePreviousSelectionErrorTitle,
                    string.Empty,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }

            return true;
        }

        /// <summary>
        /// False for anything that is not an IProduct; otherwise the service decides from its
        /// product type.
        /// </summary>
        private bool CheckIsSoftwareDevice()
        {
            var productInSelection = _selectedBusinessObject as IProduct;
            if (productInSelection == null)
                return false;

            var productType = productInSelection.ProductType;

            return _configurationWizardService.ShowKompaTool(productType);
        }

        public void ClearDeviceFamilyInformations()
        {
            ConfigurationWizardHelper.RemoveDeviceFamiliesProductDefinitionGraphs();
        }

        private void CreateCommands()
        {
            CreateIdentifiableCommand = new DelegateCommand(OnCreateIdentifiableCommandExecute, OnCreateIdentifiableCommandCanExecute);
            CancelCommand = new DelegateCommand(OnCancelCommandExecute);
        }

        /// <summary>
        /// The order-list link is shown only when the service exists, the wizard is neither in a
        /// dialog nor in assistant mode, and the application view state is Portal.
        /// </summary>
        private void DefineGoToOrderList()
        {
            if (_configurationWizardService == null
                || IsPartOfDialog
                || IsAssistent)
            {
                ShowGoToOrderList = false;
                return;
            }

            if (_configurationWizardService.GetApplicationViewState() != ApplicationViewStates.Portal)
            {
                ShowGoToOrderList = false;
                return;
            }

            ShowGoToOrderList = true;
        }

        /// <summary>
        /// This finds the group reached by navigating back. From the first visible and active
        /// sibling it goes back to the parent. Otherwise it goes to the deepest last visible
        /// descendant of the previous visible and active sibling.
        /// </summary>
        private GroupViewModel GetBackSelectedAbleGroup(GroupViewModel groupViewModel)
        {
            // Example: with visible, active siblings A, B, C under P, going back from B yields the
            // deepest last visible descendant of A, and going back from A yields P. A group that
            // is itself hidden or inactive is not in the list, so IndexOf gives -1 and null is
            // returned.
            if (groupViewModel?.ParentGroupViewModel == null)
                return null;

            var visibleSiblings = groupViewModel.ParentGroupViewModel.Groups
                                                .Where(item => item.Group != null && item.IsGroupVisible && item.IsGroupActiv).ToList();

            if (!visibleSiblings.Any())
                return null;

            var oldIndex = visibleSiblings.IndexOf(groupViewModel);
            if (0 > oldIndex)
                return null;

            if (oldIndex == 0)
                return groupViewModel.ParentGroupViewModel;

            var previousSibling = visibleSiblings[oldIndex - 1];
            if (previousSibling == null)
                return null;

            return GetLastChildGroup(previousSibling);
        }

        /// <summary>
        /// Depth-first search that matches on Name, because a rebuilt tree holds new view model
        /// instances; with duplicate names the first match in pre-order wins.
        /// </summary>
        private GroupViewModel GetGroupViewModel(IBusinessObject oldSelectedGroup, IEnumerable<GroupViewModel> groups)
        {
            foreach (var item in groups)
            {
                if (item.Group.Name == oldSelectedGroup.Name)
                {
                    return item;
                }
                var viewModel = GetGroupViewModel(oldSelectedGroup, item.Groups);
                if (viewModel != null)
                {
                    return viewModel;
                }
            }
            return null;
        }

        /// <summary>
        /// Follows the last visible child downward until a group has no children or no visible
        /// child; only visibility is checked here, not the active flag.
        /// </summary>
        private GroupViewModel GetLastChildGroup(GroupViewModel groupViewModel)
        {
            if (!groupViewModel.Groups.Any())
                return groupViewModel;

            var lastVisibleChild = groupViewModel.Groups.LastOrDefault(item => item.IsGroupVisible);
            if (lastVisibleChild != null)
            {
                return GetLastChildGroup(lastVisibleChild);
            }
            return groupViewModel;
        }

        private Tuple<string, string> GetLocalizedCompaToolLink()
        {
            if(_localeAppComponent == null)
                return null;
            
            var compaToolUrl = (_localeAppComponent.CurrentCulture.TwoLetterISOLanguageName == "de") ? CompaToolUrlDe : CompaToolUrlIntl;
            return new Tuple<string, string>(TextProvider.GetText(CompaToolTextId), compaToolUrl);
        }

        /// <summary>
        /// At the first level the first visible, active child wins. Otherwise the next visible,
        /// active later sibling is taken; if none exists the search climbs to the parent with
        /// firstLevel false, so the parent's children are not visited again. Example: for P with
        /// children A (child A1) and B, starting at A1 finds no child and no later sibling, climbs
        /// to A and returns B. At the root it returns null.
        /// </summary>
        private GroupViewModel GetNextSelectedableGroup(GroupViewModel groupViewModel, bool firstLevel = true)
        {
            if (firstLevel)
            {
                var firstGroup = groupViewModel.Groups.FirstOrDefault(group => group.IsGroupVisible && group.IsGroupActiv);
                if (firstGroup != null)
                    return firstGroup;
            }

            if (groupViewModel.ParentGroupViewModel == null)
                return null;

            var index = groupViewModel.ParentGroupViewModel.Groups.IndexOf(groupViewModel);

            // The last child has no later siblings, so it goes straight to the parent.
            if (index != groupViewModel.ParentGroupViewModel.Groups.Count - 1)
            {
                for (var i = index + 1; i < groupViewModel.ParentGroupViewModel.Groups.Count; i++)
                {
                    if (groupViewModel.ParentGroupViewModel.Groups[i].IsGroupVisible && groupViewModel.ParentGroupViewModel.Groups[i].IsGroupActiv)
                        return groupViewModel.ParentGroupViewModel.Groups[i];
                }
            }

            return GetNextSelectedableGroup(groupViewModel.ParentGroupViewModel, false);
        }

        /// <summary>
        /// Walks up the ancestors to the nearest group that is both active and visible; null when
        /// none is.
        /// </summary>
        private GroupViewModel GetVisibleAndActivGroupViewModel(GroupViewModel viewModel)
        {
            if (viewModel == null)
                return null;
            if (viewModel.IsGroupActiv && viewModel.IsGroupVisible)
                return viewModel;

            return GetVisibleAndActivGroupViewModel(viewModel.ParentGroupViewModel);
        }

        /// <summary>
        /// Leaves RootGroups empty when there is no product definition or start group. Otherwise a
        /// new model is built for this refresh and a single root group view model wraps the start
        /// group.
        /// </summary>
        private void Init()
        {
            NoData = false;

            if (ProductDefinition == null)
                return;

            RaisePropertyChanged("WizzardType");

            var startGroup = _configurationWizardService.GetStartGroup(_productDefinitionGraph, _selectedBusinessObject);
            if (startGroup == null)
                return;

            _configurationWizardModel = new ConfigurationWizardModel(_configurationWizardService, _productDefinitionGraph, _selectedBusinessObject, WizzardType, IsAssistent);
            RootGroups.Add(new GroupViewModel(_configurationWizardModel, startGroup, null));
        }

        /// <summary>
        /// Looks up the old group by name in the rebuilt tree, moves up to the nearest visible,
        /// active ancestor, and falls back to the first root group when nothing is found.
        /// </summary>
        private void InitSelectedGroup(IBusinessObject oldSelectedGroup)
        {
            var newSelectedGroup = oldSelectedGroup == null ? null : GetGroupViewModel(oldSelectedGroup, RootGroups);

            newSelectedGroup = GetVisibleAndActivGroupViewModel(newSelectedGroup);

            SelectedGroup = newSelectedGroup ?? RootGroups.FirstOrDefault();

            if (SelectedGroup != null)
                SelectedGroup.IsSelected = true;
        }

        /// <summary>
        /// Keeps each element list whose first element is an article, a Connection, or equal to the
        /// selected business object. Returns null when the subject is not a list of lists or
        /// nothing matched.
        /// </summary>
        public IEnumerable<IEnumerable<object>> NotificationFilter(object subject, object args)
        {
            var list = subject as IEnumerable<IEnumerable<object>>;
            if (list != null)
            {
                var newList = new List<IEnumerable<object>>();
                foreach (var graphElements in list)
                {
                    var elementList = graphElements.ToList();
                    if (elementList[0] is IArticle)
                    {
                        newList.Add(elementList);
                    }
                    if (elementList[0] is Connection)
                    {
                        newList.Add(elementList);
                    }
                    if (Equals(elementList[0], _selectedBusinessObject))
                    {
                        newList.Add(elementList);
                    }
                }
                if (newList.Count > 0)
                    return new List<IEnumerable<object>>(newList);
            }
            return null;
        }

        private void OnCancelCommandExecute()
        {
            Canceled?.Invoke();
        }

        /// <summary>
        /// For a technical compare the given ArticleValueViewModel is marked selected before the
        /// panel is disposed and cleared; an unknown type throws before the panel is touched.
        /// </summary>
        private void OnCloseAdditionalInfo(ConfigurationWizardConstants.AdditionalInfoTypes infoType, object information)
        {
            switch (infoType)
            {
                case ConfigurationWizardConstants.AdditionalInfoTypes.OptionDescription:
                    break;

                case ConfigurationWizardConstants.AdditionalInfoTypes.TechnicalCompare:
                    if (information is ArticleValueViewModel)
                    {
                        ((ArticleValueViewModel)information).IsSelected = true;
                    }
                    break;

                default:
                    throw new ConfigurationWizardException("unknown additional info type");
            }

            AdditionalInformationArea.Dispose();
            AdditionalInformationArea = null;
        }

        /// <summary>
        /// Requires a selected group with a Group and no root group in state "incomplete". When the
        /// group's "ProductType" property is not true, the command is allowed only if the group's
        /// parent is an assistant group.
        /// </summary>
        private bool OnCreateIdentifiableCommandCanExecute()
        {
            if (SelectedGroup?.Group == null)
            {
                return false;
            }

            foreach (var item in RootGroups)
            {
                if (item.GetState() == "incomplete")
                {
                    return false;
                }
            }

            if (!ConfigurationWizardHelper.PropertyBoolValue(SelectedGroup.Group, "ProductType"))
            {
                return SelectedGroup.IsParentAssistentGroup;
            }

            return true;
        }

        /// <summary>
        /// Unregistering first keeps the creation's own graph changes from reaching
        /// ObserverSubjectUpdated, and _refreshFromOuter blocks Refresh while the service writes.
        /// The assistant mappings are then cleared and Finshed is raised only in assistant mode.
        /// </summary>
        private void OnCreateIdentifiableCommandExecute()
        {
            UnregistChangedTrackingService();

            var articles = _configurationWizardService.GetArticles(_productDefinitionGraph);

            _refreshFromOuter = false;
            _configurationWizardService.CreateProductTypeWithArticles(_productDefinitionGraph, _selectedGroup.Group, articles, _selectedBusinessObject);
            _refreshFromOuter = true;

            ConfigurationWizardHelper.ProductDefinitionGraphMappings.Clear();

            WizardAsAssistentIsFinshed();
        }

        /// <summary>
        /// A null information object throws before any panel is built; the technical compare panel
        /// also receives the current wizard model.
        /// </summary>
        private void OnOpenAdditionalInfo(ConfigurationWizardConstants.AdditionalInfoTypes infoType, object information)
        {
            if (information == null)
            {
                throw new ConfigurationWizardException("No information available to display.");
            }

            switch (infoType)
            {
                case ConfigurationWizardConstants.AdditionalInfoTypes.TechnicalCompare:
                    AdditionalInformationArea = new TechnicalCompareWrapperViewModel(_configurationWizardModel, information);
                    break;

                case ConfigurationWizardConstants.AdditionalInfoTypes.OptionDescription:
                    AdditionalInformationArea = new DescriptionViewModel(information);
                    break;

                default:
                    throw new ConfigurationWizardException("unknown additional info type");
            }
        }

        /// <summary>
        /// Another device family was chosen: its cached product definition graphs no longer apply, so the wizard is built
        /// again for the selected business object.
        /// </summary>
        private void OnDeviceFamilyChanged(string newDeviceFamily)
        {
            ClearDeviceFamilyInformations();
            Refresh(_selectedBusinessObject);
        }

        /// <summary>
        /// The changed business object is not used; the whole group tree is refreshed.
        /// </summary>
        private void OnOptionValueInAssistentChanged(IBusinessObject businessObject)
        {
            RefreshByChangedTrackingManager();
        }

        /// <summary>
        /// Passing null makes CheckData ask the service for the selected business object.
        /// </summary>
        public override void Refresh()
        {
            Refresh(null);
        }

        /// <summary>
        /// The old group is captured before Reset clears the selection, so InitSelectedGroup can
        /// reselect it by name after the rebuild. Reset removes the static helper handlers first,
        /// so the subscriptions below are never added twice. When CheckData fails, the selection is
        /// cleared and no handlers are attached.
        /// </summary>
        public void Refresh(IBusinessObject selectedBusinessObject)
        {
            if (!_refreshFromOuter)
                return;

            var oldSelectedGroup = SelectedGroup?.Group;

            Reset();

            _selectedBusinessObject = selectedBusinessObject;

            RegistChangedTrackingService();

            if (_selectedBusinessObject is IProductFamily || _selectedBusinessObject is IProductType)
            {
                AppModuleAsAssistent();
            }
            else
            {
                IsAssistent = false;
                DefineGoToOrderList();
            }

            if (CheckData())
            {
                Init();
                InitSelectedGroup(oldSelectedGroup);

                ConfigurationWizardHelper.OpenAdditionalInfo += OnOpenAdditionalInfo;
                ConfigurationWizardHelper.CloseAdditionalInfo += OnCloseAdditionalInfo;
                ConfigurationWizardHelper.DeviceFamilyChanged += OnDeviceFamilyChanged;

                RaisePropertyChanged("Articles");
            }
            else
            {
                SelectedGroup = null;
            }
        }

        /// <summary>
        /// Rebuilds the first root group's children in place instead of resetting, then reselects
        /// the previous group, or the root's group when nothing was selected, and raises Articles
        /// so it is recomputed.
        /// </summary>
        private void RefreshByChangedTrackingManager()
        {
            var rootGroupViewModel = RootGroups.FirstOrDefault();
            if (rootGroupViewModel == null)
                return;
            var oldSelectedGroup = SelectedGroup != null ? SelectedGroup.Group : rootGroupViewModel.Group;

            rootGroupViewModel.FindChildren();
            rootGroupViewModel.RefreshOnlyGroup();

            if (IsAssistent)
            {
                RefreshCommands();
            }

            InitSelectedGroup(oldSelectedGroup);

            RaisePropertyChanged("Articles");
        }

        private void RefreshCommands()
        {
            CreateIdentifiableCommand?.RaiseCanExecuteChanged();
            CancelCommand?.RaiseCanExecuteChanged();
        }

        private void RegistChangedTrackingService()
        {
            _configurationWizardService.RegistOnChangedTrackingService(this, NotificationFilter);
        }

        /// <summary>
        /// Unsubscribes from the static helper events and change tracking, disposes the group tree
        /// and panel, and nulls both commands. The selected group, dialog flag and order-list flag
        /// are written through their fields, so no property change is raised for them;
        /// IsPartOfDialog therefore has to be set again after a refresh.
        /// </summary>
        public override void Reset()
        {
            ConfigurationWizardHelper.CleanHelper();
            ConfigurationWizardHelper.OptionValueChanged -= OnOptionValueInAssistentChanged;
            ConfigurationWizardHelper.OpenAdditionalInfo -= OnOpenAdditionalInfo;
            ConfigurationWizardHelper.CloseAdditionalInfo -= OnCloseAdditionalInfo;
            ConfigurationWizardHelper.DeviceFamilyChanged -= OnDeviceFamilyChanged;

            UnregistChangedTrackingService();

            foreach (var item in RootGroups)
            {
                item.Dispose();
            }

            RootGroups.Clear();
            _selectedGroup = null;
            _productDefinitionGraph = null;
            _selectedBusinessObject = null;
            _configurationWizardModel = null;
            _isPartOfDialog = false;

            AdditionalInformationArea?.Dispose();
            AdditionalInformationArea = null;

            CreateIdentifiableCommand = null;
            CancelCommand = null;

            _showGoToOrderList = false;
        }

        private void UnregistChangedTrackingService()
        {
            _configurationWizardService.UnregistOnChangedTrackingService(this);
        }

        /// <summary>
        /// Raised only in assistant mode and only when a handler is attached.
        /// </summary>
        private void WizardAsAssistentIsFinshed()
        {
            if (Finshed != null && IsAssistent)
            {
                Finshed();
            }
        }

        /// <summary>
        /// Ignored for an assistant shown in a dialog, a null sender, or before Init built a model.
        /// When the graph change did not come from an option inside the wizard, the service first
        /// syncs the selected options from the business object; the flag is cleared after the
        /// refresh so the next notification is judged anew.
        /// </summary>
        public void ObserverSubjectUpdated(object sender, object arg)
        {
            if (IsAssistent && IsPartOfDialog)
                return;

            if (sender == null)
            {
                return;
            }
            if (_configurationWizardModel == null)
            {
                return;
            }
            if (!_configurationWizardModel.GraphChangedByOption)
            {
                _configurationWizardService.UpdateSelectedOptions(_configurationWizardModel.ProductDefinitionGraph, _selectedBusinessObject);
            }
            RefreshByChangedTrackingManager();
            _configurationWizardModel.GraphChangedByOption = false;
        }

        #endregion Methods
    }
}
