/*
 * Builds the rows of a terminal-module editor from a TerminalModuleGroupController and sends the
 * user's edits back to it. Initialize starts the controller, subscribes to
 * TerminalModulesHaveChanged and builds the rows. Deinitialize undoes these steps. Every rebuild
 * throws away all row view models and creates new ones, so per-row handlers are detached before
 * clearing and attached again after filling. Row edits, deletions and additions go to the
 * controller, and the shown rows change only when UpdateTerminalModules runs again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Desktop.CE.UI.Backend.ControlUnitControllers.TerminalModules;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Shared.CE.DomainModel.TerminalModules;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TerminalModules
{
    public class TerminalModuleGroupViewModel : BindableBase, IViewModel
    {
        /// <summary>
        /// Holds the module data; this class only mirrors it as rows and forwards user actions to
        /// it.
        /// </summary>
        private readonly TerminalModuleGroupController _controller;
        private bool _isHeaderVisible;

        public TerminalModuleGroupViewModel(
            IControlUnitAdapter controlUnitAdapter, IChangeObserver changeObserver,
            IDBAdapterForControlElectronics dbAdapter, ISizerGlobalization globalization,
            IDateTimeProvider dateTimeProvider, IReadOnlyControlElectronicsGroup controlElectronicsGroupAdapter,
            IControlElectronicsAdapter ceAdapter)
        {
            _controller = new TerminalModuleGroupController(
                changeObserver, controlUnitAdapter, dbAdapter, globalization, dateTimeProvider,
                controlElectronicsGroupAdapter, ceAdapter);
            this.TerminalModules = new ObservableCollection<TerminalModuleViewModel>();
            // Add is enabled by CanTerminalModuleBeAdded; the row count changes only in
            // UpdateTerminalModules, so that method raises CanExecuteChanged.
            AddTerminalModuleCommand = new DelegateCommand(AddTerminalModule, CanTerminalModuleBeAdded);
        }

        public ICommand AddTerminalModuleCommand { get; set; }
        public ObservableCollection<TerminalModuleViewModel> TerminalModules { get; set; }

        public bool IsHeaderVisible
        {
            get => _isHeaderVisible;
            set => SetProperty(ref _isHeaderVisible, value);
        }

        public void Initialize()
        {
            _controller.Initialize();
            // Subscribing after the controller's Initialize and then building once means the rows
            // show the controller's state at once, not only after its first change event.
            _controller.TerminalModulesHaveChanged += OnTerminalModulesHaveChanged;
            UpdateTerminalModules();
        }

        public void Deinitialize()
        {
            _controller.Deinitialize();
            _controller.TerminalModulesHaveChanged -= OnTerminalModulesHaveChanged;
            UnregisterFromTerminalModules();
        }

        private void OnTerminalModulesHaveChanged(object sender, EventArgs e)
        {
            UpdateTerminalModules();
        }

        private void UpdateTerminalModules()
        {
            // Old row view models are dropped below; detaching first stops them from still
            // forwarding ModuleChanged to the controller.
            UnregisterFromTerminalModules();
            this.TerminalModules.Clear();

            var i = 0;
            // When any module is a TM54F, the other rows may not offer TM54F as a choice; e.g.
            // with one TM54F and one other module, the other row gets false and the TM54F row true
            // for optionsCanContainTm54f.
            bool containsTm54F = _controller.TerminalModules.Any(x => x.TerminalModuleType.Equals(Shared.Common.DomainModel.Commons.Enums.TerminalModule.TM54F));
            // Rows follow creation time, and the index given to each row is its position in this
            // order, starting at 0.
            var orderedModules = _controller.TerminalModules.OrderBy(x => x.CreationTime);
            var supportedModules = _controller.GetSupportedTerminalModules().ToList();

            foreach (TerminalModuleContainer container in orderedModules)
            {
                // onlyTm54FIsAvailable is true just for a TM54F row while the controller holds
                // exactly 17 modules. The type list joins the row's own type to the supported
                // ones, so a row whose type is unsupported (IsSupported false) still lists its
                // current type.
                var tmViewModel = new TerminalModuleViewModel(
                    container, OnTerminalModuleDeletionRequested, i++,
                    !containsTm54F || container.TerminalModuleType == Shared.Common.DomainModel.Commons.Enums.TerminalModule.TM54F,
                    containsTm54F && container.TerminalModuleType == Shared.Common.DomainModel.Commons.Enums.TerminalModule.TM54F && _controller.TerminalModules.Count == 17,
                    supportedModules.Contains(container.TerminalModuleType),
                    supportedModules.Union(new List<Shared.Common.DomainModel.Commons.Enums.TerminalModule> { container.TerminalModuleType }));
                this.TerminalModules.Add(tmViewModel);
            }

            // Raised for the property itself as well, after the collection was cleared and filled
            // again.
            this.OnPropertyChanged("TerminalModules");
            (this.AddTerminalModuleCommand as DelegateCommand)?.RaiseCanExecuteChanged();
            RegisterForTerminalModules();
            // Hides the header when the group has no modules.
            IsHeaderVisible = this.TerminalModules.Any();
        }

        private void RegisterForTerminalModules()
        {
            foreach (TerminalModuleViewModel tmViewModel in this.TerminalModules)
                tmViewModel.ModuleChanged += OnTerminalModuleChanged;
        }

        private void UnregisterFromTerminalModules()
        {
            foreach (TerminalModuleViewModel tmViewModel in this.TerminalModules)
                tmViewModel.ModuleChanged -= OnTerminalModuleChanged;
        }

        private void OnTerminalModuleChanged(object sender, TerminalModuleContainer module)
        {
            // Forwards id, type, name and performance level; the order number on the container is
            // not passed on.
            if (sender is TerminalModuleViewModel)
                _controller.ChangeModule(module.Id, module.TerminalModuleType, module.Name, module.PerformanceLevel);
        }

        private void OnTerminalModuleDeletionRequested(string index)
        {
            // The string comes from the row's DeleteCommand parameter and is passed on unchanged.
            _controller.RemoveTerminalModule(index);
        }

        private bool CanTerminalModuleBeAdded()
        {
            // Counts the rows shown, so once a rebuild yields 16 or more modules the Add command
            // is disabled.
            return this.TerminalModules.Count < 16;
        }

        private void AddTerminalModule()
        {
            // No row is added here; the list changes only when UpdateTerminalModules runs again.
            _controller.AddNewTerminalModule();
        }
    }
}
