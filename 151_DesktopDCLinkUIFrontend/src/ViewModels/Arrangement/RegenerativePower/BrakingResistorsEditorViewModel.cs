/*
 * Keeps an editor's braking-module columns and the shared list of selectable modules in step with
 * a controller. Initialize hooks the controller's ModuleConfigChanged event and then runs
 * ReloadPage. Both ReloadPage and the event handler rebuild in the same order: selector values,
 * then columns, then the spacing-bolts flag, which needs both. Each rebuild deinitializes and
 * disposes the old columns before making new ones. Every new column gets its own
 * BrakingModuleController and a reference back to this view model, which answers
 * GetTypeOfConstruction for it. Deinitialize unhooks the event, and Dispose releases the current
 * columns.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DCLink.UI.Backend.Arrangement.BrakingModule;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.SS_GetBrakingResistorConfigData;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RegenerativePower
{
    public class BrakingResistorsEditorViewModel : BindableBase, IViewModel, IDisposable, IBrakingModuleType
    {
        /// <summary>
        /// Built in the constructor from dependencies this class does not keep. It is the source of
        /// the module list, the possible modules and lookups by id.
        /// </summary>
        private readonly BrakingResistorsController _controller;
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly IDCLink _dcLink;
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
        private readonly IServiceBase<GetConfigurationInput, GetConfigurationResult> _getConfigurationService;
        private readonly IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> _changeConfigurationService;
        private readonly ISS_GetBrakingResistorConfigData _getBrakingModuleConfigDataService;
        private readonly ISizerLogger _logger;

        private bool _showSpacingBoltsMessage;

        /// <summary>
        /// The list is replaced as a whole on every rebuild and never changed in place, so
        /// SetProperty raises a change notification each time.
        /// </summary>
        private List<UiBrakingResistorData> _brakingResistors;
        public List<UiBrakingResistorData> BrakingResistors
        {
            get => _brakingResistors;
            set => SetProperty(ref _brakingResistors, value);
        }

        /// <summary>
        /// Pairs of module id and display text. The first entry is always the "not selected" one,
        /// with key string.Empty. This setter raises no notification, so the code raises it itself
        /// after a change.
        /// </summary>
        public List<SerializableKeyValuePair<object, string>> ModuleSelectorValues { get; set; }

        /// <summary>
        /// True when at least one column's selected module has display text other than the
        /// translated BooksizeCompact text.
        /// </summary>
        public bool ShowSpacingBoltsMessage { get => _showSpacingBoltsMessage; set => SetProperty(ref _showSpacingBoltsMessage, value); }


        public BrakingResistorsEditorViewModel(IChangeObserver changeObserver, IProject project, IDCLink dcLink,
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfigurationService,
            IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfigurationService,
            ISS_GetBrakingResistorConfigData getBrakingModuleConfigDataService, IDBAdapterForFreqConv dbAdapterForFreqConv,
            IDimSpecProviderFactory dimSpecProviderFactory, ISizerGlobalization globalization, ISizerLogger logger)
        {
            _sizerGlobalization = globalization;
            _dcLink = dcLink;
            _getConfigurationService = getConfigurationService;
            _changeConfigurationService = changeConfigurationService;
            _getBrakingModuleConfigDataService = getBrakingModuleConfigDataService;
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
            _logger = logger;
            _controller = new BrakingResistorsController(changeObserver, project, dcLink, dbAdapterForFreqConv, dimSpecProviderFactory);
            ModuleSelectorValues = new List<SerializableKeyValuePair<object, string>>();
            BrakingResistors = new List<UiBrakingResistorData>();
        }

        /// <summary>
        /// The handler is attached before the controller initializes, so a ModuleConfigChanged
        /// raised during that step already reaches OnModuleConfigChanged.
        /// </summary>
        public void Initialize()
        {
            _controller.ModuleConfigChanged += OnModuleConfigChanged;
            _controller.Initialize();
            ReloadPage();
        }

        /// <summary>
        /// Only deinitializes the columns and does not dispose them; Dispose does both. The null
        /// checks let this run on a half-built instance.
        /// </summary>
        public void Deinitialize()
        {
            if (BrakingResistors != null)
            {
                foreach (var column in BrakingResistors)
                {
                    column.Deinitialize();
                }
            }

            if (_controller != null)
            {
                _controller.ModuleConfigChanged -= OnModuleConfigChanged;
                _controller.Deinitialize();
            }
        }

        /// <summary>
        /// Rebuilds the page like ReloadPage does, but ends with a notification for
        /// ModuleSelectorValues only. BrakingResistors and ShowSpacingBoltsMessage notify through
        /// their own setters.
        /// </summary>
        private void OnModuleConfigChanged(object sender, EventArgs e)
        {
            UpdateBrakingModules(_controller.GetPossibleBrakingModules());
            UpdateBrakingModules(_controller.GetPossibleBrakingModules());
            UpdateResistors();
            UpdateSpacingBoltsMessageVisibility();
            OnPropertyChanged(nameof(ModuleSelectorValues));
        }

        /// <summary>
        /// Rebuilds every column from the controller's current braking modules. It also widens the
        /// selector list, so it must run after UpdateBrakingModules has reset that list.
        /// </summary>
        private void UpdateResistors()
        {
            // Dispose old resistors
            if (BrakingResistors != null)
            {
                foreach (var column in BrakingResistors)
                {
                    column.Deinitialize();
                    column.Dispose();
                }
            }

            var brakingResistors = _controller.BrakingModules;
            var newColumns = new List<UiBrakingResistorData>();
            // With no modules, a single placeholder column is built with a null module, so the
            // editor still shows one column to work with.
            if (brakingResistors == null || brakingResistors.Count == 0)
            {
                var brakingModuleControllerDummy = new BrakingModuleController(_dcLink, null,
                    _getConfigurationService, _changeConfigurationService, _getBrakingModuleConfigDataService,
                    _dbAdapterForFreqConv, _sizerGlobalization, _logger);
                var data = new UiBrakingResistorData(_sizerGlobalization.GetTranslatedText("ID_DcLink_RegenerativePower_BrakingModule", _sizerGlobalization.GetCurrentCulture(), true),
                    null, brakingModuleControllerDummy, this);
                newColumns.Add(data);
            }
            else
            {
                foreach (var brakingResistor in brakingResistors)
                {
                    var brakingModuleController = new BrakingModuleController(_dcLink, brakingResistor,
                        _getConfigurationService, _changeConfigurationService, _getBrakingModuleConfigDataService,
                        _dbAdapterForFreqConv, _sizerGlobalization, _logger);
                    var data = new UiBrakingResistorData(_sizerGlobalization.GetTranslatedText("ID_DcLink_RegenerativePower_BrakingModule", _sizerGlobalization.GetCurrentCulture(), true),
                        brakingResistor, brakingModuleController, this);
                    newColumns.Add(data);
                }
            }

            // Each column is initialized before its SelectedModuleId is read.
            foreach (var newColumn in newColumns)
            {
                newColumn.Initialize();
                // Add the selected braking module to the module selector if it is missing there.
                if (!ModuleSelectorValues.Any(x => x.Key.Equals(newColumn.SelectedModuleId)))
                {
                    var modSelValues = ModuleSelectorValues.ToList();
                    var brakingModuleResult = _controller.GetBrakingModuleById(newColumn.SelectedModuleId);
                    if (brakingModuleResult != null)
                    {
                        modSelValues.Add(new SerializableKeyValuePair<object, string>(brakingModuleResult.Id,
                            GetTypeOfConstructionText(brakingModuleResult.TypeOfConstruction, brakingModuleResult.Name)));
                        // A new list instance is assigned instead of changing the old one in
                        // place.
                        ModuleSelectorValues = new List<SerializableKeyValuePair<object, string>>(modSelValues);
                    }
                }
            }

            // The columns are published only after they are all initialized, as a copy of the
            // working list.
            BrakingResistors = new List<UiBrakingResistorData>(newColumns);
        }

        /// <summary>
        /// Resets the flag, then stops at the first column whose selected module's display text
        /// differs from the translated BooksizeCompact text. Matching uses the key's ToString, so
        /// it works on the string id.
        /// </summary>
        private void UpdateSpacingBoltsMessageVisibility()
        {
            ShowSpacingBoltsMessage = false;
            foreach (var uiBrakingResistorData in BrakingResistors)
            {
                if (ModuleSelectorValues.FirstOrDefault(a => a.Key.ToString() == uiBrakingResistorData.SelectedModuleId).Value != _sizerGlobalization.GetTranslatedText("ID_TypeOfConstruction_BooksizeCompact", _sizerGlobalization.GetCurrentCulture(), true))
                {
                    ShowSpacingBoltsMessage = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Makes a fresh list each call. The "not selected" entry comes first, and its display text
        /// is the untranslated id. A null argument leaves only that entry. For example, two modules
        /// give three entries.
        /// </summary>
        private void UpdateBrakingModules(IReadOnlyList<BrakingModuleData> brakingModules = null)
        {
            var moduleSelectorValues = new List<SerializableKeyValuePair<object, string>>()
            {
                new SerializableKeyValuePair<object, string>(string.Empty, "ID_NotSelected"),  // Add "Not selected" display value for modules
            };

            if (brakingModules != null)
            {
                foreach (var brakingModule in brakingModules)
                {
                    moduleSelectorValues.Add(new SerializableKeyValuePair<object, string>(brakingModule.Id, GetTypeOfConstructionText(brakingModule.TypeOfConstruction, brakingModule.Name)));
                }
            }

            ModuleSelectorValues = moduleSelectorValues;
        }

        /// <summary>
        /// Gives a module's display text from its construction type. Chassis and Masterdrives add a
        /// space and the translated module name, such as "&lt;chassis text&gt; &lt;name text&gt;".
        /// The other listed types give only the type text. Any value not listed gives an empty
        /// string.
        /// </summary>
        private string GetTypeOfConstructionText(TypeOfConstruction typeOfConstruction, string moduleNameId)
        {
            switch (typeOfConstruction)
            {
                case TypeOfConstruction.Booksize:
                    return _sizerGlobalization.GetTranslatedText("ID_TypeOfConstruction_Booksize", _sizerGlobalization.GetCurrentCulture(), true);
                case TypeOfConstruction.BooksizeCompact:
                    return _sizerGlobalization.GetTranslatedText("ID_TypeOfConstruction_BooksizeCompact", _sizerGlobalization.GetCurrentCulture(), true);
                case TypeOfConstruction.Chassis:
                    return _sizerGlobalization.GetTranslatedText("ID_TypeOfConstruction_Chassis", _sizerGlobalization.GetCurrentCulture(), true) + " " + _sizerGlobalization.GetTranslatedText(moduleNameId, _sizerGlobalization.GetCurrentCulture(), true);
                case TypeOfConstruction.Chassis_2:
                    return _sizerGlobalization.GetTranslatedText("ID_TypeOfConstruction_Chassis_2", _sizerGlobalization.GetCurrentCulture(), true);
                case TypeOfConstruction.Combi:
                    return _sizerGlobalization.GetTranslatedText("ID_TypeOfConstruction_Combi", _sizerGlobalization.GetCurrentCulture(), true);
                case TypeOfConstruction.Masterdrives:
                    return _sizerGlobalization.GetTranslatedText("ID_TypeOfConstruction_Masterdrives", _sizerGlobalization.GetCurrentCulture(), true) + " " + _sizerGlobalization.GetTranslatedText(moduleNameId, _sizerGlobalization.GetCurrentCulture(), true);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Passing string.Empty to OnPropertyChanged tells bindings that every property changed,
        /// which covers ModuleSelectorValues since its setter does not notify.
        /// </summary>
        public void ReloadPage()
        {
            UpdateBrakingModules(_controller.GetPossibleBrakingModules());
            UpdateResistors();
            UpdateSpacingBoltsMessageVisibility();

            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Works on the backing field and releases only the columns. The controller and the event
        /// subscription are left to Deinitialize.
        /// </summary>
        public void Dispose()
        {
            if (_brakingResistors != null)
            {
                foreach (var column in _brakingResistors)
                {
                    column.Deinitialize();
                    column.Dispose();
                }
            }
        }

        public TypeOfConstruction GetTypeOfConstruction(string moduleId)
        {
            // The search runs on the controller's possible modules on every call, not on
            // ModuleSelectorValues. A module that UpdateResistors appended to the selector by id
            // lookup, but that is not among the possible modules, therefore also gives Unknown.
            var module = _controller.GetPossibleBrakingModules().FirstOrDefault(x => x.Id == moduleId);
            // An id that is not among the possible modules, including the empty "not selected" id,
            // gives TypeOfConstruction.Unknown.
            return module?.TypeOfConstruction ?? TypeOfConstruction.Unknown;
        }
    }
}
