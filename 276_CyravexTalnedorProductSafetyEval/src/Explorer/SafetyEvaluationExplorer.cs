/*
 * Keeps the safety-evaluation tree (Root) of areas, functions and groups in step with the device
 * graph, tracks the current selection, and handles file export and import of that tree. Root is
 * loaded lazily from the graph through Persistence and registered with the saver and both
 * violation updaters. Graph change notifications reload the tree and refresh violations.
 * Transaction callbacks prune groups whose articles were removed or whose safety values changed.
 * Every edit goes through Updated, which saves before raising OnUpdated. The _saving flag marks
 * the explorer's own saves so that the resulting change notifications do not reload the tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer
{
    internal class SafetyEvaluationExplorer : ISafetyEvaluationExplorer, IChangeTrackingListener
    {
        /// <summary>
        /// A set, so registering the same listener twice adds nothing. The order in which listeners
        /// are notified is not defined.
        /// </summary>
        private readonly HashSet<ISelectionListener> _listeners = new HashSet<ISelectionListener>();
        private readonly SafetyValuesService _safetyValuesService;
        private readonly ITransactionNotification _transactionNotification;
        private readonly IFileExchange _fileExchange;
        private readonly IPersistentStorageContainer _storage;
        private Root _root;
        /// <summary>
        /// Set only around the explorer's own saves. OnChange checks it so that a settings change
        /// raised while this explorer is saving does not reload and replace Root.
        /// </summary>
        private bool _saving;
        /// <summary>
        /// When false, OnChange still refreshes the normal violations but skips the auto-removal
        /// violation update.
        /// </summary>
        public bool TrackAutoRemoveChanges { get; set; } = true;
        private ModelBase _selected;
        /// <summary>
        /// Identifies the persistent storage slot that holds the last exported or imported exchange
        /// JSON and the imported file name.
        /// </summary>
        private static readonly Guid StorageGuid = new Guid("DA187E81-9B40-4E08-8463-926367A3F83E");
        private PluginModule _module;
        private readonly IViolationsUpdater _violationsUpdater;
        private readonly IAutoChangesViolationUpdater _autoViolationsUpdater;
        private readonly IPluginPopupService _popupService;
        private readonly ITranslatorFactory _translatorFactory;
        private readonly ISafetyAreaWizard _safetyAreaWizard;
        public ISafetyFunctionWizard SafetyFunctionWizard;
        private readonly IPluginSaver _pluginSaver;
        private readonly IReadOnlyGraph _graph;
        private const string SafexpertSaveData = "SafexpertSaveData";
        /// <summary>
        /// Storage key for the imported file name without extension, which later exports offer as
        /// their default name.
        /// </summary>
        private const string SafeexpertFileName = "SafeexpertFileName";

        /// <summary>
        /// The constructor performs no load. A null root leaves loading to the first read of Root.
        /// </summary>
        public SafetyEvaluationExplorer(
            IChangeTracker changeTracker,
            ITransactionNotification transactionNotification,
            IFileExchange fileExchange,
            IPersistentStorageContainer storage,
            VdmaCollection vdmaCollection,
            ISafetyAreaWizard safetyAreaWizard,
            ISafetyFunctionWizard safetyFunctionWizard,
            IPluginSaver pluginSaver,
            IViolationsUpdater violationsUpdater,
            IPluginPopupService popupService,
            ITranslatorFactory translatorFactory,
            Root root,
            IReadOnlyGraph graph,
           IAutoChangesViolationUpdater autoViolationsUpdater)
        {
            _transactionNotification = transactionNotification;
            _fileExchange = fileExchange;
            _storage = storage;
            // Subscribes to graph changes (OnChange) and to transactions
            // (RemoveInvalidatedArticles). Both can fire as soon as the constructor finishes, so
            // both handlers tolerate an unloaded tree.
            changeTracker.RegisterListener(this);
            _transactionNotification.Register(RemoveInvalidatedArticles);
            // Must be assigned before the SafetyValuesService below, which reads the
            // VdmaCollection property rather than the parameter.
            VdmaCollection = vdmaCollection;
            _safetyAreaWizard = safetyAreaWizard;
            SafetyFunctionWizard = safetyFunctionWizard;
            _pluginSaver = pluginSaver;
            _graph = graph;
            _autoViolationsUpdater = autoViolationsUpdater;
            _safetyValuesService = new SafetyValuesService(VdmaCollection, _graph);
            _violationsUpdater = violationsUpdater;
            _popupService = popupService;
            _translatorFactory = translatorFactory;
            _root = root;
        }

        public Root Root
        {
            // Reading Root while it is null triggers Load. Code that must not force a load, such
            // as the transaction handlers, tests _root instead.
            get
            {
                if (_root == null)
                {
                    Load();
                }

                return _root;
            }
            private set => _root = value;
        }
        public IVdmaCollection VdmaCollection { get; }

        /// <summary>
        /// The new area gets a fresh Guid and is added to Root. Updated then saves it and notifies
        /// observers before the caller selects it.
        /// </summary>
        private Area CreateArea(NewSafetyAreaDialogViewModel viewModel)
        {
            var area = new Area
            {
                Name = viewModel.SafetyAreaName,
                Standard = viewModel.Standard,
                Description = viewModel.Description,
                Id = Guid.NewGuid()
            };
            Root.Areas.Add(area);
            Updated();

            return area;
        }

        /// <summary>
        /// Yields the article once for each matching property change, so an article whose detection
        /// and reaction both changed appears twice.
        /// </summary>
        private static IEnumerable<IReadOnlyArticle> ArticlesWithChangedSafetyValuesIn(GraphChangeSet graphChangeSet)
        {
            return graphChangeSet.ArticleChanges
                .Where(x => x.PropertyName == "SafetyEvaluation.SafetyValues.Detection"
                            || x.PropertyName == "SafetyEvaluation.SafetyValues.Evaluation"
                            || x.PropertyName == "SafetyEvaluation.SafetyValues.Reaction")
                .Select(a => a.Article);
        }

        public event EventHandler OnLoaded;

        public void Load()
        {
            // The current _root, possibly null, is handed to LoadRoot along with the graph. The
            // result is then registered with both violation updaters and the saver so that they
            // act on the fresh tree.
            Root = new Persistence().LoadRoot(_graph, _safetyValuesService, _root);
            _violationsUpdater.Register(Root);
            _autoViolationsUpdater.Register(Root);
            _pluginSaver.Register(Root);
            OnLoaded?.Invoke(this, EventArgs.Empty);

            // Restores the previous selection by Id in the reloaded tree. _selected is cleared
            // first so that a new selection can be recorded.
            if (_selected != null)
            {
                var selected = _selected.Id;
                _selected = null; // Need to clear _selected to force refresh
                Root.Accept(new SelectionVisitor(this, selected));
            }
            // If the Id was not found, or nothing was selected, the first area is selected. With
            // no areas this notifies listeners with null.
            if (_selected == null)
            {
                Select(Root.Areas.FirstOrDefault());
            }
        }

        /// <summary>
        /// Works on the graph it is given rather than the explorer's own graph. Without persisted
        /// settings it does nothing. Otherwise it loads a temporary tree, removes invalid groups
        /// and saves. Setting Root to null at the end makes the next read of Root reload from the
        /// explorer's graph. Unlike Load, it does not register with the violation updaters or raise
        /// OnLoaded.
        /// </summary>
        public void Repair(IGraph graph, IVdmaCollection vdmaCollection, IAutoChangesViolationUpdater autoChangesViolationUpdater, SafetyModuleAdapter safetyModule, IPersistence persistence = null)
        {
            if (persistence == null)
            {
                persistence = new Persistence();
            }
            
            if (!persistence.HasSafetyEvaluationSettings(graph))
            {
                return;
            }
            var svs = new SafetyValuesService(VdmaCollection, graph);
            Root = persistence.LoadRoot(graph, svs, _root);
            _pluginSaver.Register(Root);
            RemoveInvalidGroups(graph, autoChangesViolationUpdater, safetyModule);
            Root = null;
        }

        public event EventHandler OnUpdated;

        /// <summary>
        /// Clears keyboard focus before changing the selection, so pending TextBox edits are
        /// committed against the old selection. The other Select overloads follow the same pattern.
        /// </summary>
        public void Select(Area area)
        {
            ClearFocus();
            _selected = area;
            foreach (var listener in _listeners)
            {
                listener.OnSelected(area);
            }
        }

        /// <summary>
        /// The area is created and selected only when the wizard reports that the user confirmed
        /// it.
        /// </summary>
        public void StartSafetyAreaWizard()
        {
            var viewModel = _safetyAreaWizard.GetNewSafetyArea();
            if (viewModel.ShouldCreateSafetyArea)
            {
                var area = CreateArea(viewModel);
                Select(area);
            }
        }

        public void Select(Group group)
        {
            ClearFocus();
            _selected = group;
            foreach (var listener in _listeners)
            {
                listener.OnSelected(group);
            }
        }
        
        public void Select(Function function)
        {
            ClearFocus();
            _selected = function;
            foreach (var listener in _listeners)
            {
                listener.OnSelected(function);
            }
        }

        /// <summary>
        /// A null Function means the wizard was cancelled. The function is added to the area held
        /// in the wizard's result, which the user may have changed, not directly to the area
        /// argument.
        /// </summary>
        public void StartFunctionWizard(Area area)
        {
            var viewModel = SafetyFunctionWizard.GetNewSafetyFunction(Root, area);
            var function = viewModel.Function;
            if (function == null)
            {
                return;
            }
            viewModel.Area.Area.Functions.Add(function);
            Updated();
            Select(function);
        }

        /// <summary>
        /// Same pattern as the other Select overloads, for two-channel groups.
        /// </summary>
        public void Select(TwoChannelGroup group)
        {
            ClearFocus();
            _selected = group;
            foreach (var listener in _listeners)
            {
                listener.OnSelected(group);
            }
        }

        public void Register(ISelectionListener listener)
        {
            _listeners.Add(listener);
        }

        public void Unregister(ISelectionListener listener)
        {
            _listeners.Remove(listener);
        }

        /// <summary>
        /// Saves first, so OnUpdated handlers already see the persisted state.
        /// </summary>
        public void Updated()
        {
            Save();
            OnUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The flag is raised around the save so that the change notification it causes does not
        /// reload Root.
        /// </summary>
        public void Save()
        {
            _saving = true;
            _pluginSaver.Save();
            _saving = false;
        }

        /// <summary>
        /// Opens the export dialog modally and returns the Result its view model holds after
        /// ShowModal returns.
        /// </summary>
        public bool ShowSafexpertExport()
        {
            var viewModel = new SafexpertExportDialogViewModel(this, _popupService, _translatorFactory);
            var popupDefinition = new PopupDefinition()
            {
                Content = viewModel,
                HeaderButtons = PopupHeaderButtons.Close,
                Buttons = PopupFooterButtons.None,
                TitleTextId = "SafetyEvaluation.Start.ExportSafexpert",
                CloseCommand = viewModel.CloseCommand,
                CustomCommands =
                {
                    viewModel.ExportCommandDefinition
                }
            };
            _popupService.ShowModal(popupDefinition);

            return viewModel.Result;
        }

        /// <summary>
        /// Builds the exchange file from the selected areas and functions. Values kept from the
        /// previous export or import are merged in before the file is written. If the stored JSON
        /// cannot be merged, an error is shown, the stored entries are dropped and false is
        /// returned.
        /// </summary>
        public bool SafexpertExport(IEnumerable<Area> areasToExport, IEnumerable<Function> functionsToExport)
        {
            var safetyEvaluationExchangeFile = new Export(_graph, Root, areasToExport, functionsToExport).CreateSafetyEvaluationExchangeFile();
            var storage = _storage.GetStorage(StorageGuid);
            var oldData = storage.TryGetValue(SafexpertSaveData, out string data) ? data : null;
            if (!SetExchangeFileValues(oldData, safetyEvaluationExchangeFile, storage))
            {
                return false;
            }

            var result = safetyEvaluationExchangeFile.ToJson();
            var bytes = Encoding.UTF8.GetBytes(result);
            // The default file name is the name of the last imported file, if there is one.
            // Otherwise it is the first project's name, which is null when there are no projects.
            storage.TryGetValue(SafeexpertFileName, out string savedFileName);
            var saveFileResult = _fileExchange.SaveFile(
                new[]
                {
                    SafexpertExchangeFileFilter()
                },
                null,
                string.IsNullOrWhiteSpace(savedFileName)
                    ? safetyEvaluationExchangeFile.Projects.FirstOrDefault()?.Name
                    : savedFileName,
                bytes);

            // The JSON is stored only after a successful save, so the next export carries these
            // values forward.
            if (saveFileResult.Success)
            {
                storage.SetValue(SafexpertSaveData, result);
            }

            return saveFileResult.Success;
        }

        /// <summary>
        /// Returns true when there is no stored JSON, or when the merge succeeds. Any failure while
        /// parsing or merging is logged and reported, and both storage keys are removed so the next
        /// export starts fresh.
        /// </summary>
        public bool SetExchangeFileValues(string savedJson, SafetyEvaluationExchangeFile exchangeFile,
            IPersistentStorage persistentStorage)
        {
            if (savedJson != null)
            {
                try
                {
                    UpdateExchangeFileValues(SafetyEvaluationExchangeFile.FromJson(savedJson), exchangeFile);
                }
                catch (Exception e)
                {
                    GLog.Error(this, e);
                    ShowSafexpertExportError();
                    persistentStorage.Remove(SafexpertSaveData);
                    persistentStorage.Remove(SafeexpertFileName);
                    return false;
                }
            }
            else
            {
                return true;
            }

            return true;
        }

        /// <summary>
        /// Saved hazard zones and measures are flattened across all projects, so a match by Id may
        /// come from any saved project. Items without a saved counterpart keep their freshly
        /// exported values.
        /// </summary>
        public static void UpdateExchangeFileValues(SafetyEvaluationExchangeFile savedExchangeFile,
            SafetyEvaluationExchangeFile exchangeFile)
        {
            var savedHazardZones =
                savedExchangeFile.Projects.SelectMany(
                    x =>
                        x.HazardZones).ToList();
            var savedMeasures = savedHazardZones.SelectMany(
                x =>
                    x.Measures).ToList();

            foreach (var project in exchangeFile.Projects)
            {
                UpdateProjectValues(project, savedExchangeFile.Projects);

                foreach (var hazardZone in project.HazardZones)
                {
                    UpdateHazardZoneValues(hazardZone, savedHazardZones);

                    foreach (var measure in hazardZone.Measures)
                    {
                        UpdateMeasureValues(measure, savedMeasures);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false if file selection is cancelled or reading fails. The raw JSON and the file
        /// name (for example "Line" from "Line.setia") are stored before the dialog opens, so they
        /// stay stored even if the import dialog is then closed without importing.
        /// </summary>
        public bool ShowSafexpertImport()
        {
            var filters = SafexpertImportFileFilters();
            var result = _fileExchange.OpenFile(filters, null);
            if (!result.Success)
            {
                return false;
            }

            Root newRoot;
            try
            {
                // Disposing the reader also closes the stream returned by OpenFile. A parse error
                // thrown by Import.FromJson skips both storage writes.
                using (var sr = new StreamReader(result.Stream))
                {
                    var json = sr.ReadToEnd();
                    newRoot = Import.FromJson(json, _safetyValuesService);
                    var storage = _storage.GetStorage(StorageGuid);
                    storage.SetValue(SafexpertSaveData, json);
                    storage.SetValue(SafeexpertFileName, Path.GetFileNameWithoutExtension(result.FileName));
                }
            }
            catch (Exception e)
            {
                ShowSafexpertImportError(e);
                return false;
            }

            var viewModel = new SafexpertImportDialogViewModel(this, _popupService, _translatorFactory, newRoot);
            var popupDefinition = new PopupDefinition()
            {
                Content = viewModel,
                HeaderButtons = PopupHeaderButtons.Close,
                Buttons = PopupFooterButtons.None,
                TitleTextId = "SafetyEvaluation.Start.ImportSafexpert",
                CloseCommand = viewModel.CloseCommand,
                CustomCommands =
                {
                    viewModel.ImportCommandDefinition
                }
            };

            _popupService.ShowModal(popupDefinition);

            return viewModel.Result;
        }

        /// <summary>
        /// Does nothing until RegisterModule has supplied a module that implements
        /// IModuleViolationsViewer.
        /// </summary>
        public void ShowViolations()
        {
            (_module as IModuleViolationsViewer)?.ShowViolations();
        }

        /// <summary>
        /// Matches by Id and takes the first match if Ids repeat. Hazard, LifeCycle and
        /// MachineLimits are always overwritten from the saved measure. A reached level is taken
        /// from the saved measure only when the new one is null, so a freshly computed level wins.
        /// Revision always comes from the saved measure, and only when both level objects exist.
        /// </summary>
        private static void UpdateMeasureValues(Measure measure, IEnumerable<Measure> savedMeasures)
        {
            var savedMeasure = savedMeasures.FirstOrDefault(x => x.Id == measure.Id);

            if (savedMeasure == null)
            {
                return;
            }

            measure.Hazard = savedMeasure.Hazard;
            measure.LifeCycle = savedMeasure.LifeCycle;
            measure.MachineLimits = savedMeasure.MachineLimits;

            if (measure.SafetyIntegrityLevel != null && savedMeasure.SafetyIntegrityLevel != null)
            {
                measure.SafetyIntegrityLevel.ReachedLevel ??= savedMeasure.SafetyIntegrityLevel.ReachedLevel;
                measure.SafetyIntegrityLevel.Revision = savedMeasure.SafetyIntegrityLevel.Revision;
            }

            if (measure.PerformanceLevel != null && savedMeasure.PerformanceLevel != null)
            {
                measure.PerformanceLevel.ReachedLevel ??= savedMeasure.PerformanceLevel.ReachedLevel;
                measure.PerformanceLevel.Revision = savedMeasure.PerformanceLevel.Revision;
            }
        }

        /// <summary>
        /// Only the name and description are carried over. Measures are matched separately by the
        /// caller.
        /// </summary>
        private static void UpdateHazardZoneValues(HazardZone hazardZone, IEnumerable<HazardZone> savedHazardZones)
        {
            var savedHazardZone = savedHazardZones.FirstOrDefault(x => x.Id == hazardZone.Id);

            if (savedHazardZone == null)
            {
                return;
            }

            hazardZone.Description = savedHazardZone.Description;
            hazardZone.Name = savedHazardZone.Name;
        }

        /// <summary>
        /// Carries over the descriptive and history fields, so an export keeps the project metadata
        /// from the previous file instead of regenerating it.
        /// </summary>
        private static void UpdateProjectValues(Project project, IEnumerable<Project> savedProjects)
        {
            var savedProject = savedProjects.FirstOrDefault(x => x.Id == project.Id);

            if (savedProject == null)
            {
                return;
            }

            project.Description = savedProject.Description;
            project.LastChanged = savedProject.LastChanged;
            project.Name = savedProject.Name;
            project.LastChangedBy = savedProject.LastChangedBy;
            project.ProjectHistory = savedProject.ProjectHistory;
            project.ProjectNumber = savedProject.ProjectNumber;
        }

        private static ExtensionFilter SafexpertExchangeFileFilter()
        {
            var filterText = new ProgramText("SafetyEvaluation.Safexpert.SafexpertExchangeFileFilter", "Safety Evaluation");
            return new ExtensionFilter(filterText.Text, new[] { "setia" });
        }

        /// <summary>
        /// Offers the exchange-file extension first and an all-files fallback second.
        /// </summary>
        private static IEnumerable<ExtensionFilter> SafexpertImportFileFilters()
        {
            yield return SafexpertExchangeFileFilter();
            var filterText = new ProgramText("FileChooser.AllFiles");
            yield return new ExtensionFilter(filterText.Text, new[] { "*" });
        }

        /// <summary>
        /// Logs the exception, then shows a generic error box. The exception text is not displayed
        /// to the user.
        /// </summary>
        private void ShowSafexpertImportError(Exception e)
        {
            GLog.Error(this, e);
            var title = new ProgramText("SafetyEvaluation.Safexpert.ImportErrorTitle");
            var message = new ProgramText("SafetyEvaluation.Safexpert.ImportErrorMessage");
            _popupService.ShowMessageBox(new MessageBoxDefinition
            {
                Icon = MessageBoxIcons.Error,
                Title = title.Text,
                Message = message.Text,
                FooterButtons = MessageBoxFooterButtons.Ok,
            });
        }

        private void ShowSafexpertExportError()
        {
            var title = _translatorFactory.ForText("SafetyEvaluation.Safexpert.ExportErrorTitle");
            var message = _translatorFactory.ForText("SafetyEvaluation.Safexpert.ExportErrorMessage");
            _popupService.ShowMessageBox(new MessageBoxDefinition
            {
                Icon = MessageBoxIcons.Error,
                Title = title.Text,
                Message = message.Text,
                FooterButtons = MessageBoxFooterButtons.Ok,
            });
        }

        /// <summary>
        /// Reloads only for settings changes that did not come from this explorer's own save.
        /// Violations are refreshed for any settings change, including self-caused ones, and for
        /// any change to device safety values.
        /// </summary>
        void IChangeTrackingListener.OnChange(GraphChangeSet changes)
        {
            if (!_saving)
            {
                if (changes.GroupChanges.Any(g => g.PropertyName == "SafetyEvaluationSettings"))
                {
                    Load();
                }
            }

            if (!HasSafetyEvaluationChange(changes) && !HasOtherDeviceSafetyValuesChange(changes))
            {
                return;
            }

            _violationsUpdater.Update();

            if (!TrackAutoRemoveChanges)
            {
                return;
            }

            _autoViolationsUpdater.Update();
        }
        /// <summary>
        /// The module is passed to both updaters and kept for ShowViolations.
        /// </summary>
        public void RegisterModule(PluginModule module)
        {
            _module = module;
            _violationsUpdater.Register(_module);
            _autoViolationsUpdater.Register(_module);
        }

        /// <summary>
        /// Runs for each transaction. It skips work when the tree was never loaded, checking _root
        /// to avoid forcing a load. It also skips when no article was removed or changed. Otherwise
        /// every function drops groups that are no longer allowed. Only the dropped items that are
        /// Group instances are reported, and the result is saved inside the running transaction.
        /// </summary>
        private void RemoveInvalidatedArticles(IGraph graph, GraphChangeSet graphChangeSet)
        {
            if (_root == null)
            {
                return;
            }

            var removedArticles = graphChangeSet.RemovedArticles;
            var changedArticles = graphChangeSet.ArticleChanges;

            if (!removedArticles.Any() && !changedArticles.Any())
            {
                return;
            }

            var safeties = ArticlesWithChangedSafetyValuesIn(graphChangeSet).ToList();
            var changedAr = removedArticles.Select(r => r.Article).ToList();
            var functions = Root.Areas.SelectMany(x => x.Functions);
            var changes = new List<AutoRemoveChange>();

            foreach (var function in functions)
            {
                var notAdded = function.RemoveNonAllowed(safeties, changedAr).ToList();
                changes.AddRange(notAdded
                    .OfType<Group>()
                    .Select(x => new AutoRemoveChange(){ArticleName = x.Name, OrderNumber = x.Mlfb, Id =  x.ArticleId, SubsystemType = x.SubsystemType.ToString(), FunctionId = function.Id }).ToList());
            }

            // The report and the save happen even when the list is empty, as long as some article
            // changed.
            _autoViolationsUpdater.Report(changes);
            _saving = true;
            _pluginSaver.SaveInActiveTransaction(graph);
            _saving = false;
            OnUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unlike RemoveInvalidatedArticles, this registers Root and the module with the given
        /// updater and reports only when something was removed. It still saves and raises OnUpdated
        /// either way.
        /// </summary>
        private void RemoveInvalidGroups(IGraph graph,
            IAutoChangesViolationUpdater autoChangesViolationUpdater,
            SafetyModuleAdapter safetyModule)
        {
            if (_root == null)
            {
                return;
            }

            var changes = new List<AutoRemoveChange>();
            var functions = Root.Areas.SelectMany(x => x.Functions);
            foreach (var function in functions)
            {
                // The change Id here is the group's own Id as a string, whereas
                // RemoveInvalidatedArticles uses the group's ArticleId.
                changes.AddRange(function.RemoveInvalid().Select(g=>new AutoRemoveChange{ArticleName = g.Name, OrderNumber = g.Mlfb, Id = g.Id.ToString(), SubsystemType = g.SubsystemType.ToString(), FunctionId = function.Id }));
            }

            if (changes.Count > 0)
            {
                autoChangesViolationUpdater.Register(Root);
                autoChangesViolationUpdater.Register(safetyModule);
                autoChangesViolationUpdater.Report(changes);
            }
            _saving = true;
            _pluginSaver.SaveInActiveTransaction(graph);
            _saving = false;
            OnUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// WPF's Keyboard can only be used on an STA thread, so on any other thread this returns
        /// without touching focus.
        /// </summary>
        public void ClearFocus()
        {
            const ApartmentState staState = ApartmentState.STA;
            if (Thread.CurrentThread.GetApartmentState() != staState)
            {
                return;
            }
            var focus = Keyboard.FocusedElement;
            Keyboard.ClearFocus();
            // Clearing keyboard focus does not necessarily change logical focus, so LostFocus is
            // raised by hand. This lets a TextBox binding that updates on lost focus push its text
            // before the selection changes.
            if (focus is TextBox)
            {
                focus.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.UIElement.LostFocusEvent));
            }
        }

        private static bool HasSafetyEvaluationChange(GraphChangeSet changes)
        {
            return changes.GroupChanges.Any(g => g.PropertyName == "SafetyEvaluationSettings");
        }

        /// <summary>
        /// Uses the same three property names as ArticlesWithChangedSafetyValuesIn. Both must be
        /// changed together to keep violation refreshes and group pruning consistent.
        /// </summary>
        private static bool HasOtherDeviceSafetyValuesChange(GraphChangeSet changes)
        {
            var propertyNames = new[]
            {
                "SafetyEvaluation.SafetyValues.Detection",
                "SafetyEvaluation.SafetyValues.Evaluation",
                "SafetyEvaluation.SafetyValues.Reaction"
            };
            return changes.ArticleChanges.Any(a => propertyNames.Contains(a.PropertyName));
        }
    }
}
