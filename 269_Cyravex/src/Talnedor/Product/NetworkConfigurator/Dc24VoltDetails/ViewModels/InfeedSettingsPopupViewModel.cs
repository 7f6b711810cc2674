/*
 * Edits the 24 V DC infeed settings of one device in a popup. It works on a private clone of the
 * solution graph, checks every change to that clone with a rules engine, and writes back only the
 * properties that differ from the original graph. The constructor clones the graph, finds the
 * cloned device, builds the engine and subscribes to clone changes; Init then builds one column
 * per plugged module and computes the current sums. A change to a module property reruns the sums,
 * and a change to the graph reruns the rules, which can block the apply command. Apply sends one
 * update command and then closes the popup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Rules;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.Tracking;
using Cyravex.Business;
using Cyravex.Business.Configuration;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.DeviceCreation;
using Cyravex.Collections.Concurrent;
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.ServiceLocation;
using Cyravex.Shared;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels
{
    class InfeedSettingsPopupViewModel
        : BasePopupViewModel
    {
        /// <summary>
        /// The device's counterpart inside _localGraph, found by id. All edits, rule checks and
        /// sums use it, never the caller's device.
        /// </summary>
        readonly Device _clonedDevice;
        readonly ConfiguratorCore _configuratorCore;

        DetailsProvider _detailsProvider;
        IRulesEngine _engine;
        ISolutionGraph _localGraph;

        /// <summary>
        /// Set on every rules run from the first Error violation; it is the only CanExecute
        /// condition of ApplyChangesCommand.
        /// </summary>
        bool _hasError;

        /// <summary>
        /// Re-entrancy guard for Update. Init also holds it true while building columns so that
        /// each new column does not trigger a sum pass.
        /// </summary>
        bool _updating;
        /// <summary>
        /// Set while the rules run, so graph changes made by the rules themselves do not start a
        /// nested run.
        /// </summary>
        bool _rulesEngineRunning;

        string _ruleText;

        public InfeedSettingsPopupViewModel(ConfiguratorCore configuratorCore, Device device)
        {
            _configuratorCore = configuratorCore;
            // The CanExecute lambda is only re-queried when OnLocalGraphChanged calls
            // RaiseCanExecuteChanged.
            ApplyChangesCommand = new DelegateCommand(OnApplyChangesCommandExecute, () => !_hasError);
            // Must come before the device lookup, the engine creation and the subscription,
            // because all three read _localGraph.
            CloneSolutionGraph();

            _clonedDevice = _localGraph.GetIdentifiable<Device>(device.Id);
            CreateRulesEngine();
            // Subscribed only after _engine exists, since the handler fires rules on it.
            _localGraph.ObjectChanged += OnLocalGraphChanged;

            Init();
        }

        public ObservableCollection<ICircuit> Circuits { get; } = new ObservableCollection<ICircuit>();
        public ObservableCollection<IColumn> Columns { get; } = new ObservableCollection<IColumn>();
        public DelegateCommand ApplyChangesCommand { get; }
        IDc24VoltCalculationService Dc24VoltCalculationService => _configuratorCore.Dc24VoltCalculationService;

        public DetailsProvider DetailsProvider
        {
            get => _detailsProvider;
            set
            {
                // Reference comparison, so assigning the same provider raises no notification.
                if (_detailsProvider == value) return;

                _detailsProvider = value;
                RaisePropertyChanged(nameof(DetailsProvider));
            }
        }

        public string RuleText
        {
            get => _ruleText;
            private set
            {
                if (value == _ruleText)
                {
                    return;
                }

                _ruleText = value;
                RaisePropertyChanged(nameof(RuleText));
            }
        }

        /// <summary>
        /// Each column's property changes are routed to Update. Init unregisters this handler
        /// before it drops the columns.
        /// </summary>
        void AddModule(Module module, IModuleColumnFactory moduleColumnFactory)
        {
            var viewModel = moduleColumnFactory.Create(module, _clonedDevice, _localGraph);

            viewModel.RegisterPropertyChangedHandler(OnModulePropertyChanged);

            Columns.Add(viewModel);
        }

        void ApplyChanges()
        {
            var command = new UpdatePropertiesBusinessObjectsCommand();
            // Compares every module column with its article in the original graph. Separators are
            // skipped by the type filter.
            var changedProperties =
                Columns.OfType<ModuleColumnBase>()
                    .SelectMany(GetAllChangedProperties)
                    .ToList();
            
            // Returns without executing a command when nothing changed.
            if (!changedProperties.Any())
            {
                return;
            }

            // A null value marks a property to remove and any other value an update. Both are
            // deferred queries over the materialised list.
            command.UpdateBusinessObjectsProperties = changedProperties.Where(p => p.PropertyValue != null);
            command.PropertiesToRemove = changedProperties.Where(p => p.PropertyValue == null);

            command.Execute(null);
        }

        void CloneSolutionGraph()
        {
            IGraph graph = new SolutionGraphFactory().CreateGraph();
            // Set on the new graph before the original is copied into it.
            graph.RaiseAggregatesObjectChanged = true;

            new GraphFactory().CloneGraph(_configuratorCore.SolutionGraph, graph);
            _localGraph = (ISolutionGraph)graph;
        }

        void CreateModuleViewModels()
        {
            var first = true;
            // Racks are walked in the order this call returns them, so columns appear in that
            // order.
            var racks = _clonedDevice.GetArticlesUnplugged<Rack>(_localGraph);

            var factory = new DefaultModuleColumnFactory(_configuratorCore.ProductService,
                _configuratorCore.Dc24VoltCalculationService,
                _configuratorCore.LocaleAppComponent);

            var twoPhaseModuleColumnFactory = new TwoPhaseModuleColumnFactory(_configuratorCore.ProductService,
                _configuratorCore.Dc24VoltCalculationService,
                _configuratorCore.LocaleAppComponent);

            foreach (var rack in racks)
            {
                if (!first)
                {
                    // A 30-wide separator goes between racks, never before the first one.
                    Columns.Add(new SeparatorViewModel(30));
                }

                var hasSlotDistance = HasSlotDistance(rack);
                var first1 = true;

                foreach (var module in rack.GetPluggedModules(_localGraph))
                {
                    // Inside a rack, a 15-wide separator goes between modules only when the rack
                    // has a positive SlotDistance. For example, racks A (slot distance 2, modules
                    // a1 and a2) and B (no distance, modules b1 and b2) give a1, sep15, a2, sep30,
                    // b1, b2.
                    if (!first1 && hasSlotDistance)
                    {
                        Columns.Add(new SeparatorViewModel(15));
                    }
                    
                    IModuleColumnFactory currentFactory = IsTwoPhaseModule(module) ? twoPhaseModuleColumnFactory : factory;

                    AddModule(module, currentFactory);
                    first1 = false;
                }

                first = false;
            }
        }
        bool IsTwoPhaseModule(Module module)
        {
          // A module counts as two-phase when its Mlfb belongs to either device type; such modules
          // get TwoPhaseModuleColumn-style columns from the other factory.
          return _configuratorCore.ProductService.IsMemberOfDeviceType(module.Mlfb, "ET200_AL") 
                 || _configuratorCore.ProductService.IsMemberOfDeviceType(module.Mlfb, "ET200_ECOPN");
        }

        void CreateRulesEngine()
        {
            var rulesEngineFactory = ServiceLocator.Current.GetInstance<IRulesEngineFactory>();

            // Only the cloned graph and a new TransactionNotificationService are supplied; every
            // other argument is null.
            _engine = rulesEngineFactory.Construct(_localGraph,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                new TransactionNotificationService(),
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null);
        }

        IEnumerable<UpdateBusinessObjectProperty> GetAllChangedProperties(ModuleColumnBase moduleColumn)
        {
            // The lookup uses the original graph, so changes are computed against, and applied to,
            // the real article rather than its clone.
            var originalArticle = _configuratorCore.SolutionGraph.GetIdentifiable<Article>(moduleColumn.Module.Id);

            return moduleColumn.GetChangedProperties(originalArticle)
                .Select(p => new UpdateBusinessObjectProperty(originalArticle, p.Key, p.Value));
        }

        NetworkInterface GetNetworkInterface(Article article, string dc24VoltType)
        {
            // Returns null when no interface matches, which UpdateSums treats as "not a 1L
            // infeed".
            return article.GetNetworkInterfaces(_localGraph).FirstOrDefault(ni => HasDc24VoltType(ni, dc24VoltType));
        }

        static bool HasDc24VoltType(NetworkInterface networkInterface, string dc24VoltType)
        {
            if (networkInterface.NetworkType != "Dc24Volt")
            {
                return false;
            }

            // A missing or non-string property gives null, which matches neither type name used
            // here.
            return networkInterface.GetProperty("Dc24VoltInterfaceType")
                as string == dc24VoltType;
        }

        static bool HasSlotDistance(Rack rack)
        {
            var v = rack.GetProperty("SlotDistance");
            if (v == null)
            {
                return false;
            }

            // For example, 0 or a negative value gives false, so no separators are added inside
            // that rack.
            return Convert.ToDouble(v) > 0;
        }

        void Init()
        {
            // Handlers are removed before clearing so discarded columns can no longer trigger
            // Update.
            foreach (var moduleColumn in Columns.OfType<IModuleColumn>())
            {
                moduleColumn.UnregisterPropertyChangedHandler(OnModulePropertyChanged);
            }
            Columns.Clear();
           
            _updating = true;
            CreateModuleViewModels();
            _updating = false;
            // Called after the guard is cleared, so the sums are computed once over the complete
            // column set.
            Update();
            // Runs last so the details layout sees the finished columns.
            InitDetailsControlData();
        }

        void InitDetailsControlData()
        {
            var detailsLayout = Specific.DetailsLayout.For(_localGraph, _clonedDevice, Columns.OfType<ModuleColumnBase>());
            Circuits.Clear();
            Circuits.AddRange(detailsLayout.GetCircuits());
            DetailsProvider = new DetailsProvider(detailsLayout);
        }

        void OnApplyChangesCommandExecute()
        {
            ApplyChanges();
            CloseCommand.Execute();
        }

        void OnLocalGraphChanged(object sender, ObjectChangedEventArgs e)
        {
            if (_rulesEngineRunning)
            {
                return;
            }

            _rulesEngineRunning = true;
            // The device is asserted and the groups are fired in three stages: initial,
            // device-specific, final. RetractAll then clears the facts so the next change starts
            // fresh.
            _engine.Assert(_clonedDevice);
            var initialRulesGroups = _engine.Groups.Where(g => g.Name ==  "Cyravex.SelectionTool.Business.Rules.GeneralInitial");
            var finalRulesGroups = _engine.Groups.Where(g => g.Name == "Cyravex.SelectionTool.Business.Rules.GeneralFinal");

            // Groups whose predicate accepts the device, minus the two general groups, so those do
            // not fire twice.
            var rulesGroups = _engine.Groups.Where(g => g.MemberPredicate.Execute(_clonedDevice))
                .Where(g => g.Name != "Cyravex.SelectionTool.Business.Rules.GeneralInitial" &&
                            g.Name != "Cyravex.SelectionTool.Business.Rules.GeneralFinal");
            
            _engine.FireAllRules(initialRulesGroups, rulesGroups, finalRulesGroups);
            _engine.RetractAll();

            // Only the first Error violation is shown; violations of other rule types never block
            // applying.
            var error = _engine.ConstraintViolations.FirstOrDefault(cv => cv.RuleType ==  "Error");
            _hasError = error != null;
            RuleText = _hasError ? _configuratorCore.RuleViolationService.GetRuleDescriptionText(error) : string.Empty;

            ApplyChangesCommand.RaiseCanExecuteChanged();
            // The flag is already cleared when DetailsProvider is notified.
            _rulesEngineRunning = false;

            DetailsProvider?.RaiseNetworksChanged();
        }

        void OnModulePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Update();
        }

        protected override void UnregistEvents()
        {
            // Detaches from the clone so it no longer drives this view model.
            _localGraph.ObjectChanged -= OnLocalGraphChanged;
        }
        
        void Update()
        {
            if (_updating)
            {
                return;
            }

            _updating = true;
            UpdateSums();
            _updating = false;
        }

        void UpdateSums()
        {
            // The first column supplied by 1L, or null when there is none.
            var moduleColumnWithL1 = Columns.OfType<ModuleColumnBase>().FirstOrDefault(m => m.IsSuppliedBy1L);

            foreach (var moduleColumn in Columns.OfType<ModuleColumnBase>())
            {
                // A column whose module has a Dc24Volt1L interface shows that interface's
                // consumption from the calculation service. Otherwise, the designated 1L-supplied
                // column shows the sum of CurrentOwn over all columns: own currents of 1, 2 and
                // 0.5 give 3.5. Columns matching neither case keep their previous ShowSumOwn and
                // SumOwn.
                var i = GetNetworkInterface(moduleColumn.Module, "Dc24Volt1L");
                if (null != i)
                {
                    moduleColumn.ShowSumOwn = true;
                    moduleColumn.SumOwn = Dc24VoltCalculationService.GetCurrentConsumption(_localGraph, i);
                }
                else if (moduleColumnWithL1 != null && moduleColumn == moduleColumnWithL1)
                {
                     moduleColumn.ShowSumOwn = true;
                     moduleColumn.SumOwn = Columns.OfType<ModuleColumnBase>().Sum(m => m.CurrentOwn);
                }

                // Plain columns refresh one modified-load sum and two-phase columns refresh both
                // phase sums; other column types refresh nothing.
                switch (moduleColumn)
                {
                    case ModuleColumn moduleColumnViewModel:
                        moduleColumnViewModel.ModifiedLoadCurrentSum.Refresh();
                        break;
                    case TwoPhaseModuleColumn twoPhaseModuleColumnViewModel:
                        twoPhaseModuleColumnViewModel.ModifiedLoadCurrent1LSumViewModel.Refresh();
                        twoPhaseModuleColumnViewModel.ModifiedLoadCurrent2LSumViewModel.Refresh();
                        break;
                }
            }

            // Raised once, after every column has been updated.
            DetailsProvider?.RaiseCellDataChanged();
        }
    }
}
