/*
 * Represents one terminal module as an editable row: name, type and performance level, with type
 * and performance held as UI text ids and offered in drop-down lists. The constructor fills the
 * lists and selections by writing backing fields, so nothing is reported while building. After
 * that, each real change to name, type or performance builds a new TerminalModuleContainer from
 * the current selections and raises ModuleChanged; the row keeps no other record of the edit.
 * Deletion is delegated to a callback given by the owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Desktop.CE.Infrastructure.Globalization;
using Desktop.Common.UI.Controls.SizerTable;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.CE.DomainModel.TerminalModules;
using Shared.CE.DomainServices.TerminalModules;
using Shared.CE.Infrastructure.Globalization;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TerminalModules
{
    public class TerminalModuleViewModel : BindableBase, ISizerIndexableComposition
    {
        #region Fields

        /// <summary>
        /// Kept only to copy into every container raised by AttributeChanged.
        /// </summary>
        private readonly string _orderNumber;
        /// <summary>
        /// Supplied by the owner; it decides which types appear in AvailableTypes.
        /// </summary>
        private readonly IEnumerable<TerminalModule> _supportedTerminalModules;
        private string _name;
        private string _selectedType;
        private string _selectedPerformance;
        private bool _isSupported;

        private TerminalModuleEnumMapper _terminalModuleEnumMapper;
        /// <summary>
        /// Its TerminalModuleType is set once in the constructor from the module's starting type.
        /// </summary>
        private TerminalModulePerformanceEnumMapper _performanceEnumMapper;

        #endregion

        public TerminalModuleViewModel(TerminalModuleContainer module, Action<string> deleteCommandCallback, int index, bool optionsCanContainTm54f, bool onlyTm54FIsAvailable, bool isSupported, IEnumerable<TerminalModule> supportedTerminalModules)
        {
            this.Index = index;
            this.Id = module.Id;
            _name = module.Name;
            _orderNumber = module.OrderNumber;
            this.DeleteCommand = new DelegateCommand<string>(deleteCommandCallback);
            _terminalModuleEnumMapper = new TerminalModuleEnumMapper();
            _performanceEnumMapper = new TerminalModulePerformanceEnumMapper { TerminalModuleType = module.TerminalModuleType.ToString() };
            _supportedTerminalModules = supportedTerminalModules;

            // Set through the property, so a change notification is raised, unlike the fields set
            // by the two methods below.
            this.IsSupported = isSupported;
            InitializeAvailableTypesList(module.TerminalModuleType, optionsCanContainTm54f, onlyTm54FIsAvailable);
            InitializePerformancesList(module.TerminalModuleType, module.PerformanceLevel);
        }

        public string Id { get; }
        public int Index { get; set; }
        public string Name
        {
            get => _name;
            set
            {
                // Blank or whitespace names are ignored and the old name stays; the first name,
                // taken from the module, is not checked this way.
                if (string.IsNullOrWhiteSpace(value)) return;
                // SetProperty returns false for an equal value, so setting the same name, type or
                // performance again does not raise ModuleChanged.
                if (this.SetProperty(ref _name, value))
                    this.AttributeChanged();
            }
        }
        public ICommand DeleteCommand { get; }
        public BindingList<string> AvailableTypes { get; private set; }
        public string SelectedType
        {
            get => _selectedType;
            set
            {
                if (this.SetProperty(ref _selectedType, value))
                    this.AttributeChanged();
            }
        }
        public BindingList<string> AvailablePerformances { get; private set; }
        public string SelectedPerformance
        {
            get => _selectedPerformance;
            set
            {
                if (this.SetProperty(ref _selectedPerformance, value))
                    this.AttributeChanged();
            }
        }

        public bool IsSupported
        {
            get => _isSupported;
            set => SetProperty(ref _isSupported, value);
        }

        public event EventHandler<TerminalModuleContainer> ModuleChanged;

        private void AttributeChanged()
        {
            // Builds a full container from the current row state, not just the changed value.
            // Performance is null for TM54F rows, and then High is sent; type and performance are
            // turned back from UI text ids into enums by the mappers.
            var changedModule = new TerminalModuleContainer
            {
                Id = this.Id,
                Name = this.Name,
                OrderNumber = _orderNumber,
                PerformanceLevel = this.SelectedPerformance == null ? PerformanceLevel.High : _performanceEnumMapper.GetEnumFromUITextId(this.SelectedPerformance),
                TerminalModuleType = _terminalModuleEnumMapper.GetEnumFromUITextId(this.SelectedType)
            };
            // The sender is this row; the group view model forwards the change only when the
            // sender is a TerminalModuleViewModel.
            this.ModuleChanged?.Invoke(this, changedModule);
        }

        private void InitializeAvailableTypesList(Shared.Common.DomainModel.Commons.Enums.TerminalModule selectedType, bool optionsCanContainTm54f, bool onlyTm54FIsAvailable)
        {
            // An empty, mutable list that the branches below fill.
            var types = Enumerable.Empty<string>().ToList();

            // With onlyTm54FIsAvailable set and TM54F supported, the list holds just TM54F, so the
            // type cannot be switched.
            if (_supportedTerminalModules.Contains(TerminalModule.TM54F) && onlyTm54FIsAvailable)
            {
                types.Add(_terminalModuleEnumMapper.GetUITextIdFromEnum(TerminalModule.TM54F));
            }
            else
            {
                var supportedTypes = _supportedTerminalModules.ToList();
                // Sorted on a copy, so the owner's sequence is left untouched.
                supportedTypes.Sort(new TerminalModuleComparer());

                foreach (var type in supportedTypes)
                    types.Add(_terminalModuleEnumMapper.GetUITextIdFromEnum(type));

                // Removing a text that is not in the list does nothing, so this also covers the
                // case where TM54F is not supported.
                if (!optionsCanContainTm54f)
                    types.Remove(_terminalModuleEnumMapper.GetUITextIdFromEnum(TerminalModule.TM54F));
            }

            this.AvailableTypes = new BindingList<string>(types);
            // Written to the field, not the property, so no ModuleChanged is raised during
            // construction.
            _selectedType = _terminalModuleEnumMapper.GetUITextIdFromEnum(selectedType);
        }

        private void InitializePerformancesList(TerminalModule selectedType, PerformanceLevel selectedPerformance)
        {
            // TM54F has no performance levels, so the list and selection stay
            // null and the UI has nothing to choose from.
            if (selectedType == TerminalModule.TM54F)
            {
                this.AvailablePerformances = null;
                _selectedPerformance = null;
                return;
            }

            // Every level the mapper knows is offered; the selection is written to the field for
            // the same reason as the type.
            this.AvailablePerformances = new BindingList<string>(_performanceEnumMapper.GetAllUITextId());
            _selectedPerformance = _performanceEnumMapper.GetUITextIdFromEnum(selectedPerformance);
        }
    }
}
