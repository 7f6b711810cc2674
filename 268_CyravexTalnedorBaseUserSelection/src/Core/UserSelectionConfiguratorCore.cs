/*
 * Builds a selection graph from the factory at construction, restores saved choices into it, runs
 * the processor's rules over it, and warns the user when the restore did not come through
 * unchanged. After that, each change raised by a business object in the graph reruns the processor
 * for that object. It then saves the selection with the articles the processor returned and raises
 * ModelChanged, unless an open transaction holds the save and notification back until
 * CloseTransaction. Change records from the change tracking service about the model, projects or
 * the persisted identifiable lead to a project notice, a removal notice or a refresh of the graph.
 * Prices come from the commercial service and are cached by article number under a lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.Prism.ViewModels;
using BasePopupViewModel = Cyravex.Windows.Prism.Popup.BasePopupViewModel;
using PopupCloseStates = Cyravex.Windows.Prism.Popup.PopupCloseStates;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core
{
    /// <summary>
    /// Implements IObserver so the change tracking manager can call ObserverSubjectUpdated with the
    /// records that NotificationFilter lets through.
    /// </summary>
    public class UserSelectionConfiguratorCore : IUserSelectionConfiguratorCore, IObserver
    {
        #region Constants

        /// <summary>
        /// Key names looked for in the replaced key/value pairs of collection change events during
        /// the post-load check in OnProcessorAfterLoad.
        /// </summary>
        private const string ValuePropertyName = "Value";
        private const string CountPropertyName = "Count";

        #endregion Constants

        #region Fields

        private readonly IChangeTrackingService _changeTrackingService;
        /// <summary>
        /// Price cache keyed by article number. OnPricesLoaded fills it when an asynchronous
        /// request completes, and GetPrice and RequestPrices read it, each under a lock on this
        /// dictionary.
        /// </summary>
        private readonly Dictionary<string, CommercialData> _commercialDatas;

        private readonly ICommercialService _commercialService;

        private readonly IDialogService _dialogService;
        private readonly IUserSelectionConfiguratorFactory _factory;
        /// <summary>
        /// When true, OnProcessorAfterLoad ignores every change, so the restore warning then
        /// depends only on whether Load found its option.
        /// </summary>
        private readonly bool _ignoreLoadAssert;
        private readonly IModelInitializer _modelInitializer;
        private readonly IUserSelectionPersistenceManager _persistenceManager;

        private readonly UserSelectionConfiguratorProcessor _processor;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        /// <summary>
        /// Articles returned by the most recent processor run, passed to the persistence manager on
        /// save; OpenTransaction sets it to null so CloseTransaction can tell whether any run
        /// happened inside the transaction.
        /// </summary>
        private IEnumerable<Tuple<string, int>> _articlesOfLastProcessorRun;

        /// <summary>
        /// Stays true during the load pass unless the processor replaced an existing Value or Count
        /// on some object, meaning the saved selection did not survive the rules unchanged.
        /// </summary>
        private bool _processorAfterLoadClean;
        /// <summary>
        /// While true, RunProcessor skips saving and raising ModelChanged; CloseTransaction does
        /// both once.
        /// </summary>
        private bool _transactionOpen;

        #endregion Fields

        #region Constructors

        public UserSelectionConfiguratorCore(IUserSelectionPersistenceManager persistenceManager,
            IChangeTrackingService changeTrackingService, IUserSelectionConfiguratorFactory factory,
            IModelInitializer modelInitializer, ITextAppComponent textAppComponent, ICommercialService commercialService,
            IInfoWaitingPopUpService waitingPopUpService, ILocaleAppComponent localeAppComponent,
            IDialogService dialogService, IUserSelectionService userSelectionService, bool ignoreLoadAssert = false)
        {
            _commercialDatas = new Dictionary<string, CommercialData>();

            _factory = factory;
            _modelInitializer = modelInitializer;
            // The processor must exist before LoadModel runs at the end of the constructor,
            // because loading executes all of its rules.
            _processor = new UserSelectionConfiguratorProcessor(_factory.TriggeredActions, _factory.ArticleActions);
            TextAppComponent = textAppComponent;

            _persistenceManager = persistenceManager;

            _commercialService = commercialService;
            if (_commercialService != null)
            {
                // Unsubscribed again in Reset.
                _commercialService.MallConnectionChanged += OnMallConnectionChanged;
            }

            _waitingPopUpService = waitingPopUpService;
            LocaleAppComponent = localeAppComponent;
            _ignoreLoadAssert = ignoreLoadAssert;
            _changeTrackingService = changeTrackingService;

            _dialogService = dialogService;
            // Attached with a filter, so only records passed by NotificationFilter reach
            // ObserverSubjectUpdated; Reset detaches.
            _changeTrackingService?.Manager.Attach(this, NotificationFilter);

            UserSelectionService = userSelectionService;

            // Done last, because LoadModel uses the persistence manager, processor, text component
            // and dialog service assigned above.
            Model = LoadModel();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// False when no commercial service was given.
        /// </summary>
        public bool CanGetPrices => _commercialService?.IsSignedInToMall() ?? false;

        public ILocaleAppComponent LocaleAppComponent { get; }
        public IGraph Model { get; }
        public IUserSelectionService UserSelectionService { get; }
        public IModelInitializer ModelInitializer => _modelInitializer;
        public ITextAppComponent TextAppComponent { get; }

        #endregion Properties

        #region Events

        public event Action AvailableProjectsChanged;
        public event Action CurrentIdentifiableRemoved;
        public event Action CurrentIdentifiableUpdated;
        public event Action<BaseEditAreaViewModel> EditAreaChanged;

        public event Action ModelChanged;
        public event Action<BasePopupViewModel, Action<BasePopupViewModel, PopupCloseStates>> OpenPopupRequested;

        public event Action PricesUpdated;

        public event Action PricesVisibilityChanged;
        public event Action<IEnumerable<string>, Action<string>> TechnicalCompareRequested;

        #endregion Events

        #region Methods

        public UserSelectionConfiguratorListElement AddNewListElement(UserSelectionConfiguratorList list)
        {
            UserSelectionConfiguratorListElement element = null;
            // The element is created inside the callback so its insertion happens while the model
            // change handler is detached; the processor then runs with the list as the changed
            // object.
            RunProcessor(list.Yield(),
                () => { element = UserSelectionConfiguratorListHelper.AddNewListElement(Model, list, _modelInitializer); });
            return element;
        }

        public void CloseEditArea()
        {
            EditAreaChanged?.Invoke(null);
        }

        public void CloseTransaction()
        {
            // Calls must pair with OpenTransaction; closing without an open transaction throws.
            if (!_transactionOpen)
            {
                throw new UserSelectionConfiguratorException("There is no open Transaction.");
            }

            _transactionOpen = false;

            // Null means no processor run happened since OpenTransaction, so nothing is saved or
            // announced.
            if (_articlesOfLastProcessorRun != null)
            {
                SaveUserSelection();
                RaiseModelChanged();
            }
        }

        public ListElementViewModel CreateNewListElementViewModel(
            UserSelectionConfiguratorListElement listElementModel)
        {
            return _modelInitializer.CreateNewListElementViewModel(this, listElementModel);
        }

        private bool CurrentIdentifiableExists()
        {
            // Without a persisted identifiable there is nothing to look up, so it counts as not
            // existing.
            if (_persistenceManager.Identifiable == null)
            {
                return false;
            }

            return UserSelectionService.Exists(_persistenceManager.Identifiable);
        }

        public IEnumerable<UserSelectionConfiguratorListElement> GetChildren(UserSelectionConfiguratorList list)
        {
            return UserSelectionConfiguratorListHelper.GetOrderedChildren(Model, list);
        }

        public UserSelectionConfiguratorBusinessObject? GetCompositionChild(UserSelectionConfiguratorComposition composition, string name)
        {
            return UserSelectionConfiguratorHelper.GetChild(Model, composition, name);
        }

        public Device? GetCurrentDevice()
        {
            return _persistenceManager.Identifiable as Device;
        }

        public UserSelectionConfiguratorComposition? GetPage(string name)
        {
            var root = UserSelectionConfiguratorHelper.GetRoot(Model);
            return UserSelectionConfiguratorHelper.GetChild(Model, root, name) as UserSelectionConfiguratorComposition;
        }

        public UserSelectionConfiguratorList GetParentList(UserSelectionConfiguratorListElement listElement)
        {
            return UserSelectionConfiguratorListHelper.GetParentList(Model, listElement);
        }

        public CommercialData? GetPrice(string articleNumber)
        {
            if (string.IsNullOrEmpty(articleNumber))
            {
                return null;
            }

            // Locked because OnPricesLoaded writes this cache when an asynchronous price request
            // completes.
            lock (_commercialDatas)
            {
                return _commercialDatas.ContainsKey(articleNumber) ? _commercialDatas[articleNumber] : null;
            }
        }

        private void InitializeModel(IGraph model)
        {
            // Restores saved selections into the new graph; a false result means the saved option
            // was not found, which later triggers the warning.
            var foundOption = _persistenceManager.Load(model, _modelInitializer);

            // Set before the full run so that OnProcessorAfterLoad can clear it if a rule
            // overwrites a restored value.
            _processorAfterLoadClean = true;
            var hasSavedSelections = _persistenceManager.HasSavedSelections();
            if (hasSavedSelections)
            {
                // Only watched when there are saved selections, since a fresh graph holds no
                // restored values the rules could overwrite.
                model.ObjectChanged += OnProcessorAfterLoad;
            }

            // Full run over every business object in the graph, skipping actions that run only on
            // user change.
            _processor.ExecuteAll(model);

            if (hasSavedSelections)
            {
                model.ObjectChanged -= OnProcessorAfterLoad;
            }

            // Articles are computed after the rules settle, so persistence records the articles of
            // the restored state.
            var articles = _processor.GetArticles(model);
            _persistenceManager.SetMlfbsFromLoad(model, articles);

            // For example, a saved Value that a rule replaced with another value clears the clean
            // flag, and the warning shows even though Load found its option.
            if (!foundOption ||!_processorAfterLoadClean)
            {
                var message = TextAppComponent.GetText("UserSelectionConfigurator.RestoreIncomplete.Text");
                var title = TextAppComponent.GetText("UserSelectionConfigurator.RestoreIncomplete.Title");
                _dialogService?.ShowMessageBox(message, title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        bool IsObservedObject(IEnumerable<object> recordedObjects)
        {
            // Only the first object of each record decides: it must be the model itself, any
            // project, or the business object persisted as the current identifiable.
            var first = recordedObjects.First();

            return first == Model || //model
                   first is Project || //project
                   _persistenceManager.Identifiable == first as IBusinessObject; // selected identifiable
        }

        IGraph LoadModel()
        {
            // InitializeModel fills and processes the graph before OnModelChanged is attached, so
            // load-time changes do not each trigger a processor run and save.
            var model = _factory.CreateRootGraph();
            InitializeModel(model);
            model.ObjectChanged += OnModelChanged;
            RaiseModelChanged();
            return model;
        }

        IEnumerable<IEnumerable<object>>? NotificationFilter(object subject, object args)
        {
            // Model is still null while the constructor is loading, so records arriving then are
            // dropped.
            if (Model is null || subject is not IEnumerable<IEnumerable<object>> subjectElements)
            {
                return null;
            }

            return subjectElements.Where(IsObservedObject);
        }

        public void ObserverSubjectUpdated(object sender, object arg)
        {
            if (sender is not IEnumerable<IEnumerable<object>> subjectElements)
            {
                return;
            }

            // Takes the first object of each record, the same object NotificationFilter tests.
            var recordedObjects = subjectElements.Select(recordedObject => recordedObject.ToList()[0]).ToList();

            // Project changes are reported even when the current identifiable is not among the
            // records.
            if (recordedObjects.Any(element => element is Project))
            {
                RaiseAvailableProjectsChanged();
            }

            // Stops here unless at least one record concerns the current identifiable.
            if (recordedObjects.All(first => _persistenceManager.Identifiable != first as IBusinessObject))
            {
                return;
            }

            // A change that deleted the identifiable is reported as a removal instead of
            // refreshing the graph from it.
            if (!CurrentIdentifiableExists())
            {
                RaiseCurrentIdentifiableRemoved();
                return;
            }

            // Otherwise the graph is refreshed from the changed identifiable, and listeners are
            // told afterwards.
            UpdateModel();

            RaiseCurrentIdentifiableUpdated();
        }

        private void OnMallConnectionChanged()
        {
            PricesVisibilityChanged?.Invoke();
        }

        private void OnModelChanged(object sender, ObjectChangedEventArgs args)
        {
            // Changes from other kinds of graph node do not trigger the rules.
            if (sender is not UserSelectionConfiguratorBusinessObject)
            {
                return;
            }

            // The sender is passed as the single changed object; the empty callback means nothing
            // is edited before the processor runs.
            var changedObjects = Enumerable.Repeat(sender as UserSelectionConfiguratorBusinessObject, 1);
            RunProcessor(changedObjects, () => { });
        }

        private void OnPricesLoaded(IEnumerable<CommercialData> commercialDatas)
        {
            if (commercialDatas is null)
            {
                return;
            }

            lock (_commercialDatas)
            {
                // Entries with a positive price are cached, and so are entries flagged as not
                // found, so RequestPrices does not ask for them again; found entries with a price
                // of zero or less are skipped and stay requestable.
                foreach (var data in commercialDatas.Where(data => data.Price > 0 || !data.PriceFound))
                {
                    _commercialDatas[data.Mlfb] = data;
                }
            }

            PricesUpdated?.Invoke();
        }

        private void OnProcessorAfterLoad(object? sender, ObjectChangedEventArgs e)
        {
            if (_ignoreLoadAssert)
            {
                return;
            }

            if (!_processorAfterLoadClean)
            {
                return;
            }

            // Only replacements matter: a key added for the first time does not count, only a
            // Replace whose old and new items both carry the key.
            if (e.Action != ObjectChangedAction.CollectionChanged || e.NotifyCollectionChangedEventArgs is null)
            {
                return;
            }

            var args = e.NotifyCollectionChangedEventArgs;

            if (args.Action != NotifyCollectionChangedAction.Replace)
            {
                return;
            }

            if (args.NewItems is null || args.OldItems is null)
            {
                return;
            }
            
            var id = ((UserSelectionConfiguratorBusinessObject)sender).TreeId;

            var oldItems = args.OldItems.OfType<KeyValuePair<string, object>>().ToList();
            var newItems = args.NewItems.OfType<KeyValuePair<string, object>>().ToList();

            // A Value key present in both old and new items means a restored Value was overwritten
            // by a rule.
            if (newItems.Any(k => k.Key == ValuePropertyName))
            {
                if (oldItems.Any(k => k.Key == ValuePropertyName))
                {
                    _processorAfterLoadClean = false;
                }
            }

            // Same check for the Count key, which covers list sizes changed by a rule.
            if (newItems.Any(k => k.Key == CountPropertyName))
            {
                if (oldItems.Any(k => k.Key == CountPropertyName))
                {
                    _processorAfterLoadClean = false;
                }
            }
        }

        public void OpenPopup(BasePopupViewModel popup, Action<BasePopupViewModel, PopupCloseStates> onPopupClosed)
        {
            OpenPopupRequested?.Invoke(popup, onPopupClosed);
        }

        public void OpenTransaction()
        {
            // Transactions cannot nest; opening a second one throws.
            if (_transactionOpen)
            {
                throw new UserSelectionConfiguratorException("Transaction is already open.");
            }

            _transactionOpen = true;
            // Cleared so that CloseTransaction saves only if a processor run happens inside this
            // transaction.
            _articlesOfLastProcessorRun = null;
        }

        private void RaiseAvailableProjectsChanged()
        {
            AvailableProjectsChanged?.Invoke();
        }

        private void RaiseCurrentIdentifiableRemoved()
        {
            CurrentIdentifiableRemoved?.Invoke();
        }

        private void RaiseCurrentIdentifiableUpdated()
        {
            CurrentIdentifiableUpdated?.Invoke();
        }

        private void RaiseModelChanged()
        {
            ModelChanged?.Invoke();
        }

        private void RemoveListElement(UserSelectionConfiguratorListElement element,
            UserSelectionConfiguratorList list)
        {
            // Measured before removal. With a default count of 2 and a list Count of 2, 2 >= 2
            // holds, so an element is added back after removing and the count stays 2. With a
            // Count of 3 no element is added back and the list drops to 2.
            var needsReplacement = _modelInitializer.GetDefaultElementCount() >= list.Count;

            UserSelectionConfiguratorListHelper.RemoveListElement(Model, list, element);
            if (needsReplacement)
            {
                UserSelectionConfiguratorListHelper.AddNewListElement(Model, list, _modelInitializer);
            }
        }

        public void RemoveListElement(UserSelectionConfiguratorListElement element)
        {
            var list = UserSelectionConfiguratorListHelper.GetParentList(Model, element);
            // Removal and any replacement happen inside the callback, unobserved, and the
            // processor then runs for the parent list.
            RunProcessor(list.Yield(), () => RemoveListElement(element, list));
        }

        public void RequestPrices(IEnumerable<string> articleNumbers)
        {
            // Without a mall sign-in nothing is requested.
            if (!CanGetPrices)
            {
                return;
            }
            IEnumerable<string> mlfbsToRequest;
            lock (_commercialDatas)
            {
                // Empty numbers and numbers already cached are skipped; ToList fixes the result
                // while the lock is still held.
                mlfbsToRequest = articleNumbers.Where(mlfb => !string.IsNullOrEmpty(mlfb)).Except(_commercialDatas.Keys).ToList();
            }

            if (!mlfbsToRequest.Any())
            {
                return;
            }

            // The reply arrives through OnPricesLoaded, which fills the cache and raises
            // PricesUpdated.
            _commercialService.GetCommercialDataAsync(mlfbsToRequest, OnPricesLoaded);
        }

        public void RequestTechnicalCompare(IEnumerable<string> mlfbsToCompare, Action<string> articleSelectedAction)
        {
            TechnicalCompareRequested?.Invoke(mlfbsToCompare, articleSelectedAction);
        }

        public virtual void Reset()
        {
            // Undoes the subscriptions made in the constructor and in LoadModel: mall connection,
            // change tracking and model changes.
            if (_commercialService != null)
            {
                _commercialService.MallConnectionChanged -= OnMallConnectionChanged;
            }

            _changeTrackingService?.Manager.Detach(this);

            if (Model != null)
            {
                Model.ObjectChanged -= OnModelChanged;
            }
        }

        private void RunProcessor(IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions,
            Action actionBeforeProcessor)
        {
            // Detached so that edits made by the callback and by the rules do not reenter this
            // method through OnModelChanged.
            Model.ObjectChanged -= OnModelChanged;
            actionBeforeProcessor.Invoke();
            // Rules run with the given objects as the changed set; the returned articles are kept
            // for the next save.
            _articlesOfLastProcessorRun = _processor.ModelChanged(Model, changedOptions);
            Model.ObjectChanged += OnModelChanged;
            // Inside a transaction the save and ModelChanged wait for CloseTransaction.
            if (!_transactionOpen)
            {
                SaveUserSelection();
                RaiseModelChanged();
            }
        }

        private void SaveUserSelection()
        {
            _persistenceManager.Save(Model, _articlesOfLastProcessorRun);
        }

        public void ShowEditArea(BaseEditAreaViewModel editAreaViewModel)
        {
            EditAreaChanged?.Invoke(editAreaViewModel);
        }

        public void StartWaitingPopup(string titleId, string textId)
        {
            _waitingPopUpService?.StartWaitingPopUp(titleId, textId, TextAppComponent);
        }

        public void StopWaitingPopup()
        {
            _waitingPopUpService?.StopWaitingPopUp();
        }

        public void UpdateListCount(UserSelectionConfiguratorList list, int count)
        {
            // The count change happens with the handler detached, so it neither runs the processor
            // nor saves.
            Model.ObjectChanged -= OnModelChanged;
            UserSelectionConfiguratorListHelper.UpdateCount(Model, list, count, _modelInitializer);
            Model.ObjectChanged += OnModelChanged;
        }

        private void UpdateModel()
        {
            Model.ObjectChanged -= OnModelChanged;
            // Rules rerun only if the update actually changed the graph, and ModelChanged is
            // raised only in that case; nothing is saved here.
            var changed = _persistenceManager.Update(Model, _modelInitializer);
            if (changed)
            {
                _processor.ExecuteAll(Model);
            }

            Model.ObjectChanged += OnModelChanged;
            if (changed)
            {
                RaiseModelChanged();
            }
        }

        #endregion Methods
    }
}
