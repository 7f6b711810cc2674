/*
 * Drives the option pages and the result page of a migration wizard for one device type, on top of
 * a shared rules engine. The constructor wires commands, subscribes to each device's migrate flag,
 * and sets the enabled state, label and icon. Refresh rebuilds the CPU comparison list and inserts
 * option-group, Profibus and source-device facts into the engine. The pages are the engine's
 * option groups followed by one result page. Edits on the active option group re-fire option
 * rules, while entering the result page fires all rules under a waiting popup. Reset takes this
 * type's devices out of the engine, and Dispose drops the migrate-flag subscriptions.
 */
#region using

using C1.WPF.DataGrid;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.ComponentModel;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Product.MigrationWizard.Core;
using Cyravex.SelectionTool.Product.MigrationWizard.Helper;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dialogs = Cyravex.Base.Windows.Prism.Dialogs;
using static Cyravex.SelectionTool.Product.MigrationWizard.Core.MigrationWizardConstants;

#endregion using

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels
{
    #region public class DeviceTypeViewModel

    /// <summary>
    /// One instance per device type. It owns the page list and the tab list for that type and
    /// tracks which page is active.
    /// </summary>
    public class DeviceTypeViewModel : MigrationAreaViewModelBase
    {
        #region constructor

        /// <summary>
        /// Every device in devices must have an entry in the model's MigratableDevices, because the
        /// subscription and enabled-flag steps look each one up with First, which throws when no
        /// entry matches.
        /// </summary>
        public DeviceTypeViewModel(string deviceTypeId,
                                   IEnumerable<Device> devices,
                                   RulesEngine migrationRulesEngine,
                                   MigrationWizardModel migrationWizardModel,
                                   IDialogService dialogService,
                                   IPopupService popupService)
        {
            DeviceTypeId = deviceTypeId;

            _devices = devices;
            _migrationEngine = migrationRulesEngine;
            _migrationWizardModel = migrationWizardModel;

            // These two fields are static, so each construction overwrites the services that every
            // instance's info command uses.
            _dialogService = dialogService;
            _popupService = popupService;

            RegistCommands();

            // The subscription must exist before RefreshEnabledFlag so that later changes to a
            // device's MigrateDevice flag keep IsEnabled current.
            RegisterMigratableStatusChanged();

            RefreshEnabledFlag();

            Label = _migrationWizardModel.ProductService.GetIdText(DeviceTypeId, _migrationWizardModel.LocaleAppComponent.CurrentCulture);

            // The icon choice rests only on the device family name being exactly "Controller"; any
            // other family, including one with different casing, gets the decentral icon.
            var isCentralModule = _migrationWizardModel.ProductService.GetDeviceFamily(DeviceTypeId).Name == "Controller";
            Icon = isCentralModule ? "CentralModules.png" : "DecentralModules.png";

        }

        #endregion constructor

        #region properties

        /// <summary>
        /// Holds either an OptionGroup or the MigrationResultViewModel, and is null until the first
        /// engine refresh.
        /// </summary>
        private object _activeMigrationPage;
        public object ActiveMigrationPage
        {
            get
            {
                return _activeMigrationPage;
            }
            set
            {
                // There is no equality guard, so assigning the current page again repeats the
                // refresh, the notification and the publish, and on the result page that means a
                // full rule run.
                _activeMigrationPage = value;

                // This runs before the change notification, so listeners see the page only after a
                // result page has fired its rules and the page has refreshed itself.
                RefreshActiveMigrationPage();

                RaisePropertyChanged(nameof(ActiveMigrationPage));

                MigrationWizardModel.PublishActiveMigrationPageChanged(_activeMigrationPage);
            }
        }

        /// <summary>
        /// The mlfbs of the devices of that type for comparison
        /// </summary>
        public IEnumerable<string> CpuMlfbsForComparison { get; set; }

        public string DeviceTypeId { get; }

        /// <summary>
        /// The data object for the migration tabs.
        /// </summary>

        private IList<MigrationPageTabViewModel> _migrationPageTabs;
        public IList<MigrationPageTabViewModel> MigrationPageTabs
        {
            get
            {
                return _migrationPageTabs;
            }
            set
            {
                // Comparison uses Equals. A new list object always counts as a change, even when
                // its tabs are the same.
                if (Equals(value, _migrationPageTabs))
                {
                    return;
                }
                _migrationPageTabs = value;
                RaisePropertyChanged(nameof(MigrationPageTabs));
            }
        }

        /// <summary>
        /// A plain accessor over the field. It returns null after Dispose.
        /// </summary>
        private MigrationWizardModel MigrationWizardModel
        {
            get
            {
                return _migrationWizardModel;
            }
        }

        public string PagePositionLabel
        {
            get
            {
                return String.Empty;
            }
        }

        private MigrationPageTabViewModel _selectedPageTab;
        /// <summary>
        /// Setting a tab moves the active page through SwitchMigrationPage. Setting null only
        /// clears the selection and leaves the active page as it is.
        /// </summary>
        public MigrationPageTabViewModel SelectedPageTab
        {
            get
            {
                return _selectedPageTab;
            }
            set
            {
                if (Equals(value, _selectedPageTab))
                {
                    return;
                }
                _selectedPageTab = value;
                // A null check is needed because RefreshMigrationPageTabs assigns FirstOrDefault,
                // which is null when no tab matches the active page.
                if (_selectedPageTab != null)
                {
                    SwitchMigrationPage(_selectedPageTab);
                }
                RaisePropertyChanged(nameof(SelectedPageTab));
            }
        }

        /// <summary>
        /// The Command to show the information on a device type
        /// </summary>
        public DelegateCommand<string> ShowInfoCommand { get; set; }

        /// <summary>
        /// The Command for the access to tech cpu data
        /// </summary>
        public DelegateCommand<Option> ShowTechnicalCompareCommand { get; private set; }

        /// <summary>
        /// The command to handle clicks on the migration tabs.
        /// </summary>
        public DelegateCommand<MigrationPageTabViewModel> SwitchMigrationPageCommand { get; set; }

        public Cyravex.Base.Text.ITextAppComponent TextAppComponent
        {
            get
            {
                return _migrationWizardModel.TextAppComponent;
            }
        }

        /// <summary>
        /// The Title of the view and tabs.
        /// </summary>
        public string TitleString
        {
            get
            {
                // The culture comes from the service locator, while the constructor's Label uses
                // the model's locale component. With no active page, the options text is used.
                var culture = ServiceLocator.Current.GetInstance<Cyravex.Base.Locale.ILocaleAppComponent>().CurrentCulture;
                return (IsOnSummaryPage()
                    ? TextAppComponent.GetText("Migration.Summary.MigrationCandidates")
                    : TextAppComponent.GetText("Migration.DeviceType.MigrationOptions")) + " " + _migrationWizardModel.ProductService.GetIdText(DeviceTypeId, culture);
            }
        }

        /// <summary>
        /// The devices of this type that are handled here. Candidate filtering and the migrate-flag
        /// lookups use this set.
        /// </summary>
        private IEnumerable<Device> _devices;
        private RulesEngine _migrationEngine;
        /// <summary>
        /// The result of adding the selected devices to the engine. Reset uses it to remove them
        /// and then sets it back to null.
        /// </summary>
        private MigrationSourceFact _migrationSourceFact;
        /// <summary>
        /// Option-group objects in engine order with the result view model last. Tabs and the
        /// page-direction index are both derived from this list.
        /// </summary>
        private IList<object> _migrationPages;
        /// <summary>
        /// Created once on the first engine refresh and kept through Reset, so later refreshes
        /// re-insert the same fact instead of creating a new one.
        /// </summary>
        private OptionGroupsFact _optionGroupFact;
        private MigrationWizardModel _migrationWizardModel;
        private MigrationResultViewModel _resultViewModel;

        #endregion properties

        #region public methods

        /// <summary>
        /// The migrate-flag handlers are removed first, because that lookup still needs
        /// _migrationWizardModel, which is cleared below.
        /// </summary>
        public override void Dispose()
        {
            UnregisterMigratableStatusChanged();

            _devices = null;
            _migrationEngine = null;
            _migrationSourceFact = null;
            _migrationPages = null;
            _optionGroupFact = null;
            _activeMigrationPage = null;
            _migrationWizardModel = null;

            base.Dispose();
        }

        /// <summary>
        /// True only when the active page is the result view model. TitleString uses this to pick
        /// its prefix.
        /// </summary>
        public bool IsOnSummaryPage()
        {
            return ActiveMigrationPage is MigrationResultViewModel;
        }

        #endregion public methods

        #region public override methods

        /// <summary>
        /// After the null-engine guard, the order matters: the CPU list is built from the solution
        /// graph, then the facts are inserted and rules may fire.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            // Without an engine, only a warning is logged, and the pages, tabs and CPU list stay
            // as they were.
            if (_migrationEngine == null)
            {
                GLog.Warning(this, new MigrationWizardException("A device can not be migrated. The migration engine is null."));
                return;
            }

            RefreshListOfCpusForTechnicalCompare();

            RefreshMigrationEngine();

            RefreshCommands();
        }

        #endregion public override methods

        #region private methods

        /// <summary>
        /// Builds the page list from scratch and rebuilds the tabs. It needs _optionGroupFact to be
        /// set and _devices to be non-null.
        /// </summary>
        private void CreateMigrationPages()
        {
            _migrationPages = new List<object>();
            _optionGroupFact.OptionGroups.ForEach(_migrationPages.Add);

            // The result page gets the devices that are Identifiable. A new result view model is
            // created only here, and later page-list rebuilds reuse it.
            _resultViewModel = new MigrationResultViewModel(_migrationEngine, _migrationWizardModel, _devices.OfType<Identifiable>().ToArray());

            _migrationPages.Add(_resultViewModel);
            
            RefreshMigrationPageTabs();

        }

        /// <summary>
        /// Tab titles come from a text key made of the device type id and the group's Sort value,
        /// for example "Migration.DeviceSelector.Options.X.2" for Sort 2.
        /// </summary>
        private MigrationPageTabViewModel CreateMigrationPageTabViewModel(OptionGroup optionGroup)
        {
            string titleKey = $"Migration.DeviceSelector.Options.{DeviceTypeId}.{optionGroup.Sort}";
            string title = TextAppComponent.GetText(titleKey);

            // A lookup that returns empty text or the key itself counts as missing, and the tab
            // falls back to a numbered default title.
            if (!String.IsNullOrEmpty(title) && title != titleKey)
            {
                return new MigrationPageTabViewModel(titleKey, title, optionGroup);
            }
            else
            {
                string defaultTitle = TextAppComponent.GetText("Migration.DeviceSelector.Options");
                // Sort is shifted by one for display, so Sort 0 gives a title such as "<default
                // text> 1".
                var page = optionGroup.Sort + 1;
                string defaultTitleWithNumber = $"{defaultTitle} {page}";


                return new MigrationPageTabViewModel(defaultTitleWithNumber, optionGroup);
            }
        }

        private bool ExistsMigrationCandidateForDeviceType()
        {
            return MigrationCandidatesForDeviceType().Any();
        }

        /// <summary>
        /// Executes the rule-set for the current device in order to calcualte the possible migration
        /// </summary>
        private void FireAllRulesForDeviceType(FireRulesTypes rulesType)
        {
            // The ObjectChanged handler is detached while rules run, so option changes made by the
            // rules do not start another run from inside this one.
            UnregisterObjectChangedEvent();
            // Wall-clock start time, used only for the duration written to the info log.
            var begin = DateTime.Now;

            //Rules need to be fired from scratch every time.
            ResetRulesEngineForDeviceType();

            // Rule exceptions are logged as warnings and swallowed, so pages and tabs are still
            // refreshed from whatever state the engine reached.
            try
            {
                MigrationRuleHelper.FireAllRules(_migrationEngine, rulesType);
            }
            catch (Exception ex)
            {
                GLog.Warning("Exception thrown during rule execution: " + ex.Message, this);
            }

            GLog.Info(this, "Migration performed in " + DateTime.Now.Subtract(begin).TotalMilliseconds + "ms");

            // Re-attaches to the page that is active now. The subscription is only made when that
            // page is an OptionGroup.
            RegisterObjectChangedEvent();

            // The rules may have produced different option groups, so the page list and tabs are
            // checked again after every run.
            RefreshMigrationPages();

            RefreshCommands();

            // Raises only the notification, not the setter, so the active page is not refreshed
            // again and no second rule run starts.
            RaisePropertyChanged("ActiveMigrationPage");

            MigrationRuleHelper.DumpFactsAndGlobals(_migrationEngine);
        }

        private void HandleMigrateStatusChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the MigrateDevice property matters here. Other property changes on a
            // MigratableDevice are ignored.
            if (e.PropertyName == nameof(MigratableDevice.MigrateDevice))
            {
                RefreshEnabledFlag();
            }
        }

        /// <summary>
        /// generation of migration candidates for the current device according to rules
        /// </summary>
        /// <returns>migration candidates</returns>
        private IEnumerable<MigrationCandidate> MigrationCandidatesForDeviceType()
        {
            // The engine's candidates are read once into a list. The filter below is deferred, so
            // it is evaluated each time the result is enumerated.
            var candidates = _migrationEngine.GetMigrationCandidates().ToList();

            if (!candidates.Any())
            {
                return Enumerable.Empty<MigrationCandidate>();
            }

            // Keeps only candidates whose Source is one of this type's devices. Devices of other
            // types share the same engine.
            return candidates.Where(candidate => _devices.Contains(candidate.Source));
        }

        /// <summary>
        /// Fires on any change in the active option group and re-runs the option rules only. The
        /// full rule set runs only on entering the result page.
        /// </summary>
        private void OnActiveMigrationPagePropertiesChanged(object sender, ObjectChangedEventArgs e)
        {
            FireAllRulesForDeviceType(FireRulesTypes.OptionsOnly);
        }

        /// <summary>
        /// Static, so it reaches the dialog and popup services through the static fields set by the
        /// most recent constructor call. Empty or null ids are ignored.
        /// </summary>
        private static void OnShowInfoCommandExecute(string deviceTypeId)
        {
            if (string.IsNullOrEmpty(deviceTypeId))
                return;

            InformationHelper.ShowDeviceTypePopup(deviceTypeId, _dialogService, _popupService);
        }

        private bool OnSwitchMigrationPageCommandCanExecute(MigrationPageTabViewModel migrationPageTabViewModel)
        {
            return true;
        }

        /// <summary>
        /// The command path switches the page directly and does not change the tabs' IsSelected
        /// flags. The SelectedPageTab path updates those flags.
        /// </summary>
        private void OnSwitchMigrationPageCommandExecute(MigrationPageTabViewModel migrationPageTabViewModel)
        {
            if (ActiveMigrationPage == migrationPageTabViewModel.MigrationArea)
            {
                return;
            }

            SwitchToMigrationPage(migrationPageTabViewModel.MigrationArea);
        }

        /// <summary>
        /// refresh of active migration page actions depending on page type - result or option page
        /// </summary>
        private void RefreshActiveMigrationPage()
        {
            // The result page first gets a full rule run, then its own Refresh. Option-group pages
            // are refreshed only if they derive from ViewModelBase.
            if (_activeMigrationPage is MigrationResultViewModel)
            {
                RefreshResultViewPage();
            }
            (_activeMigrationPage as ViewModelBase)?.Refresh();
        }

        private void RefreshCommands()
        {
        }

        /// <summary>
        /// refresh the <see cref="ViewModelBase.IsEnabled"/> flag depending on the migratable state of its child devices
        /// </summary>
        private void RefreshEnabledFlag()
        {
            // True if at least one device of this type has a MigratableDevices entry with
            // MigrateDevice set. An empty device set therefore disables the view.
            var hasMigratableDevices = _devices.Any(localDevice => _migrationWizardModel.MigratableDevices.Any(dev => dev.Device == localDevice && dev.MigrateDevice));

            IsEnabled = hasMigratableDevices;
        }

        /// <summary>
        /// Generate a list of all CPU's of this type for the drop down for comparing
        /// </summary>
        private void RefreshListOfCpusForTechnicalCompare()
        {
            //The CPUs form the solution graph
            var cpuMlfbsFromSolutionGraph = _devices
                .SelectMany(dev => _migrationWizardModel.SolutionGraph.GetArticles(dev))
                .Where(art => _migrationWizardModel.ProductService.IsMemberOfArticleGroup(art.Mlfb, "Cpu"))
                .Select(art => art.Mlfb).ToList();
            //All the other CPU's
            //don't add siplus so that all S7-300 are excluded
            var cpuMlfbs = _migrationWizardModel.ProductService.GetArticlesForDeviceType("S7_1500")
                .Where(mlfb => _migrationWizardModel.ProductService.IsMemberOfArticleGroup(mlfb, "Cpu"))
                .Where(mlfb => !_migrationWizardModel.ProductService.IsMemberOfArticleGroup(mlfb, "Siplus"))
                .OrderBy(mlfb => mlfb);
            //all combined
            CpuMlfbsForComparison = cpuMlfbsFromSolutionGraph.Concat(cpuMlfbs);
        }

        /// <summary>
        /// The first call creates the option-group fact, builds the pages, activates the first page
        /// and builds the tabs. Later calls only re-insert the kept fact.
        /// </summary>
        private void RefreshMigrationEngine()
        {
            if (_optionGroupFact == null)
            {
                _optionGroupFact = _migrationEngine.CreateOptionGroupsFact();
                RefreshMigrationPages();

                // No page is active yet, so the index starts at -1 and the Next offset selects the
                // page at that offset. If there are no option groups, that is the result page, and
                // its setter runs all rules.
                SwitchActiveMigrationPage(PageDirection.Next);

                RefreshMigrationPageTabs();
            }
            else
            {
                _migrationEngine.InsertFactIntoRulesEngine(_optionGroupFact);
            }

            // The fact carries the inverse of KeepProfibus, so it is true when Profibus is not to
            // be kept.
            _migrationEngine.InsertFactIntoRulesEngine(new ProfibusToProfinetFact(!_migrationWizardModel.KeepProfibus));

            //migrate all devices of the wizard model are devices from localized solution graph
            var devicesToMigrate = _devices.Where(dev => _migrationWizardModel.MigratableDevices.First(device => device.Device == dev).MigrateDevice).ToList();

            // Only devices whose MigrateDevice flag is set are added. The returned fact is kept
            // for Reset.
            _migrationSourceFact = _migrationEngine.AddDevicesToMigrationEngine(devicesToMigrate);

            // Option rules are fired only when the engine has no candidate yet for this type's
            // devices. Existing candidates are left until an option changes or the result page is
            // opened.
            if (!ExistsMigrationCandidateForDeviceType())
            {
                FireAllRulesForDeviceType(FireRulesTypes.OptionsOnly);
            }
        }

        /// <summary>
        /// Refreshes the migration pages according to the current option groups.
        /// </summary>
        private void RefreshMigrationPages()
        {
            // A null or empty list means the pages were never built, so everything is built
            // afresh, tabs included.
            if (_migrationPages == null || !_migrationPages.Any())
            {
                CreateMigrationPages();
                return;
            }

            // The expected list has the same shape as CreateMigrationPages: the current option
            // groups followed by the existing result view model.
            var pagesFromCurrentOptionGroups = new List<object>();
            _optionGroupFact.OptionGroups.ForEach(pagesFromCurrentOptionGroups.Add);
            pagesFromCurrentOptionGroups.Add(_resultViewModel);

            //new OptionGroups then recreate the pages
            if (_migrationPages.Where((t, i) => t != pagesFromCurrentOptionGroups[i]).Any())
            {
                // A difference is found by reference comparison at each index of the existing
                // list. When one is found, the list is replaced and the tabs are rebuilt.
                _migrationPages = pagesFromCurrentOptionGroups;
                RefreshMigrationPageTabs();
            }
        }

        /// <summary>
        /// Refreshes the migration page tabs according to the current option groups.
        /// </summary>
        private void RefreshMigrationPageTabs()
        {
            // Only OptionGroup entries become option tabs. The result view model gets its own tab,
            // appended last.
            IEnumerable<MigrationPageTabViewModel> migrationPageTabs = _migrationPages.OfType<OptionGroup>().Select(CreateMigrationPageTabViewModel);

            var migrationResultsTitle = TextAppComponent.GetText("Migration.DeviceSelector.Results");

            // A new list is assigned each time, so the MigrationPageTabs setter always raises its
            // change notification here.
            MigrationPageTabs = migrationPageTabs.Concat(new MigrationPageTabViewModel(migrationResultsTitle, _resultViewModel)).ToList();

            if (ActiveMigrationPage != null)
            {
                // Tabs are recreated as new objects, so the selection mark has to be reapplied to
                // whichever tab shows the active page.
                MigrationPageTabs.Where(pg => pg.MigrationArea == ActiveMigrationPage).ForEach(pg => pg.IsSelected = true);
            }
            // The matching tab's area is already the active page, so SwitchMigrationPage returns
            // early and no page switch or rule run happens.
            SelectedPageTab = MigrationPageTabs.FirstOrDefault(mpt => mpt.MigrationArea == ActiveMigrationPage);
        }

        private void RefreshResultViewPage()
        {
            // A missing waiting-popup service stops the refresh with an exception before any rules
            // fire.
            var infoWaitingPopUpService = ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>() ?? throw new NullReferenceException("No IInfoWaitingPopUpService");
            infoWaitingPopUpService.StartWaitingPopUp(TextAppComponent.GetText("Migration.MigrationStart.Title"), TextAppComponent.GetText("Migration.MigrationStart.Text"), null, null);
            // All rules run, not just the option rules, so the result page reflects the complete
            // migration.
            FireAllRulesForDeviceType(FireRulesTypes.All);
            infoWaitingPopUpService.StopWaitingPopUp();
        }

        /// <summary>
        /// Called once by the constructor. Each call replaces all three command objects.
        /// </summary>
        public void RegistCommands()
        {
            SwitchMigrationPageCommand = new DelegateCommand<MigrationPageTabViewModel>(OnSwitchMigrationPageCommandExecute, OnSwitchMigrationPageCommandCanExecute);

            // The option passed in and the current CPU list go to the wizard model, which carries
            // out the comparison.
            ShowTechnicalCompareCommand = new DelegateCommand<Option>(
                param =>
                {
                    _migrationWizardModel.RequestTechnicalCompare(CpuMlfbsForComparison, param);
                });

            ShowInfoCommand = new DelegateCommand<string>(OnShowInfoCommandExecute,
                                                          param =>
                                                          {
                                                              return true;
                                                          });
        }

        private void RegisterMigratableStatusChanged()
        {
            // Uses First on every device, so a device without a MigratableDevices entry throws
            // here.
            _devices.ForEach(localDevice => _migrationWizardModel.MigratableDevices.First(mg => mg.Device == localDevice).PropertyChanged += HandleMigrateStatusChanged);
        }

        /// <summary>
        /// Only OptionGroup pages raise ObjectChanged. The result page never triggers rule runs
        /// through this path.
        /// </summary>
        private void RegisterObjectChangedEvent()
        {
            if (ActiveMigrationPage is OptionGroup)
            {
                ((OptionGroup)ActiveMigrationPage).ObjectChanged += OnActiveMigrationPagePropertiesChanged;
            }
        }

        public override void Reset()
        {
            base.Reset();
            // The option-group fact is passed in but not cleared here, so the next
            // RefreshMigrationEngine re-inserts it instead of creating a new one.
            MigrationRuleHelper.RemoveDevicesFromMigration(_migrationEngine, _migrationSourceFact, _optionGroupFact);

            // Cleared so a new source fact is taken on the next engine refresh.
            _migrationSourceFact = null;
        }

        /// <summary>
        /// resetting pages occurring to the change of migration options for the current device
        /// </summary>
        private void ResetRulesEngineForDeviceType()
        {
            //unlock potential migration option constraint violations
            _migrationEngine.ResetMigrationStatusConstraintViolations();

            //reset InfoManager elements of affected article
            InfoManager infoMngr = _migrationEngine.GetInfoManager();
            // Candidates are read before any facts are retracted, so InfoManager entries are
            // cleared for the devices in each current candidate's solution graph.
            var generatedSolutionDevices = MigrationCandidatesForDeviceType()
                .SelectMany(mc => mc.SolutionGraph.GetIdentifiables<Device>());
            infoMngr?.ResetForDevices(generatedSolutionDevices);

            // Every fact is retracted except option groups, migration sources, the Profibus
            // choice, migrated solution graphs and any OptionRulePassedFact<T>. This lets the next
            // run start from these inputs only.
            var removableFacts = _migrationEngine.Facts.Where(fact =>
                   !(fact is OptionGroupsFact)
                && !(fact is MigrationSourceFact)
                && !(fact is ProfibusToProfinetFact)
                && !(fact is MigratedSolutionGraphFact)
                && !(fact.GetType().IsGenericType && fact.GetType().GetGenericTypeDefinition() == typeof(OptionRulePassedFact<>))).ToList();
            // Logs how many facts will be removed and how many will stay.
            GLog.Info(this, $"Preparing MigrationRulesEngine run: {removableFacts.Count()} facts removed, {_migrationEngine.Facts.Count() - removableFacts.Count()} retained.");
            //reset specific functional facts that do not correspond with value chain logic
            removableFacts.ForEach(x => _migrationEngine.Retract(x));

            MigrationRuleHelper.DumpFactsAndGlobals(_migrationEngine);
        }

        /// <summary>
        /// Handles the transition from one migration page to another. 
        /// Sets the new active migration page depending on the transition specified via <see cref="PageDirection"/>
        /// </summary>
        /// <param name="pageDirection"><see cref="PageDirection.Next"/> or <see cref="PageDirection.Back"/></param>
        private void SwitchActiveMigrationPage(PageDirection pageDirection)
        {
            // -1 means no active page. Combined with Next it selects the first page, and combined
            // with Back it is rejected below.
            int indexOfCurrentPage = -1;
            if (ActiveMigrationPage != null)
            {
                UnregisterObjectChangedEvent();
                // IndexOf finds the active page by equality in the current list. A page no longer
                // in the list also gives -1.
                indexOfCurrentPage = _migrationPages.IndexOf(ActiveMigrationPage);
            }
            if (indexOfCurrentPage == -1 && pageDirection == PageDirection.Back)
            {
                GLog.Warning(this, new MigrationWizardException(
                    "Invalid combination of indexOfCurrentPage = -1 and PageDirection.Back"));
                return;
            }

            // The enum's integer value is added to the current index as an offset. ElementAt
            // throws if the result falls outside the page list.
            ActiveMigrationPage = _migrationPages.ElementAt(indexOfCurrentPage + (int)pageDirection);

            RegisterObjectChangedEvent();
        }

        /// <summary>
        /// The tab-selection path. It clears every tab's IsSelected flag, marks the chosen tab,
        /// then switches the page.
        /// </summary>
        private void SwitchMigrationPage(MigrationPageTabViewModel migrationPageTabViewModel)
        {
            if (ActiveMigrationPage == migrationPageTabViewModel.MigrationArea)
            {
                return;
            }

            MigrationPageTabs.ForEach(pt => pt.IsSelected = false);
            migrationPageTabViewModel.IsSelected = true;

            SwitchToMigrationPage(migrationPageTabViewModel.MigrationArea);
        }

        /// <summary>
        /// The ObjectChanged handler must come off the old page before the setter runs, because the
        /// setter can fire rules. It is attached to the new page afterwards.
        /// </summary>
        private void SwitchToMigrationPage(object newPage)
        {
            if (ActiveMigrationPage != null)
            {
                UnregisterObjectChangedEvent();
            }

            ActiveMigrationPage = newPage;

            RegisterObjectChangedEvent();
        }

        private void UnregisterMigratableStatusChanged()
        {
            // Mirrors the registration, using the same First lookup. It must run while _devices
            // and _migrationWizardModel are still set.
            _devices.ForEach(localDevice => _migrationWizardModel.MigratableDevices.First(mg => mg.Device == localDevice).PropertyChanged -= HandleMigrateStatusChanged);
        }

        private void UnregisterObjectChangedEvent()
        {
            if (ActiveMigrationPage is OptionGroup)
            {
                ((OptionGroup)ActiveMigrationPage).ObjectChanged -= OnActiveMigrationPagePropertiesChanged;
            }
        }

        /// <summary>
        /// Static fields shared by all instances, so they are readable from the static info
        /// handler. Every construction replaces them.
        /// </summary>
        private static Dialogs.IDialogService _dialogService;
        private static IPopupService _popupService;

        #endregion private methods
    }

    #endregion public class DeviceTypeViewModel
}
