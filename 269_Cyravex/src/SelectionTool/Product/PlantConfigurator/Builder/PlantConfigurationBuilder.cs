/*
 * Turns a set of plant units, each a name, a multiplier and main modules with their accessories,
 * into a new device in the solution graph whose configurator model is filled from product data.
 * Callers add units with AddUnit and set the width limit with SetMaxDeviceWidth before calling
 * CreateDevice. CreateDevice builds a configurator core for the new device and, inside one
 * transaction, sets the system page and, when units exist, the central module rows, the decentral
 * unit rows and the interface module page. Equal modules are merged into one row whose counts are
 * scaled by how often they occur. Every article property is read through _productService by order
 * number.
 */
using Cyravex.Base;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.DeviceCreation;
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Windows.Prism.Popup;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Builder
{
    /// <summary>
    /// Holds state across calls: units accumulate in _units and are never removed, so a second
    /// CreateDevice on the same instance also writes the units added for the first one.
    /// </summary>
    public class PlantConfigurationBuilder : IPlantConfigurationBuilder
    {
        private readonly IAccessoryTypeService _accessoryTypeService;
        /// <summary>
        /// Passed to the ServiceWrapper and the configurator core in CreateCore, while
        /// _changeTrackingService further down goes to the PlantConfigurationFactory.
        /// </summary>
        private readonly IChangeTrackingService _changeTracking;
        private readonly ICommercialService _commercialService;
        private readonly IConfigurationWizardService _configurationWizardService;
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IGroupService _groupService;
        private readonly IIpcService _ipcService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IMlfbSearchService _mlfbSearchService;
        private readonly IProductApplicationService _productApplicationService;
        private readonly IProductService _productService;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IStatisticsService _statisticsService;
        private readonly ITextAppComponent _textComponent;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IAppSettings _appSettings;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly IMessenger _messenger;
        /// <summary>
        /// Kept in insertion order. Decentral units are matched by index to unit rows and interface
        /// module pairs, so this order decides which row each unit fills.
        /// </summary>
        private readonly List<PlantConfigurationUnit> _units = new List<PlantConfigurationUnit>();
        private readonly ISolutionGraph _solutionGraph;
        private readonly ICatalogInfosService _catalogInfosService;
        private readonly IChangeTrackingService _changeTrackingService;
        /// <summary>
        /// Null until CreateCore runs and replaced on every CreateDevice. The UpdateCount calls
        /// that resize module lists use it, so they must run after CreateCore.
        /// </summary>
        private PlantConfigurationFactory _factory;
        /// <summary>
        /// Zero until SetMaxDeviceWidth is called; SetValuesForSystemPage writes it, capped at
        /// 2000, as the maximum system width.
        /// </summary>
        private int _width;

        public PlantConfigurationBuilder(IProductService productService,
            IUserSelectionService userSelectionService, IChangeTrackingService changeTracking,
            ITextAppComponent textComponent, ILocaleAppComponent localeAppComponent,
            IAccessoryTypeService accessoryTypeService, IConfigurationWizardService configurationWizardService,
            IMlfbSearchService mlfbSearchService, IIpcService ipcService, IStatisticsService statisticsService,
            ICommercialService commercialService, IInfoWaitingPopUpService waitingPopUpService,
            IDialogService dialogService, IPopupService popupService, IGroupService groupService,
            IProductApplicationService productApplicationService, IStateMachineClientBusiness stateMachineClientBusiness,
            IDeviceFactoryService deviceFactoryService, IAppSettings appSettings,
            ITechnicalCompareService technicalCompareService, IMessenger messenger, ISolutionGraph solutionGraph,
            ICatalogInfosService catalogInfosService, IChangeTrackingService changeTrackingService)
        {
            _productService = productService;
            _userSelectionService = userSelectionService;
            _changeTracking = changeTracking;
            _textComponent = textComponent;
            _localeAppComponent = localeAppComponent;
            _accessoryTypeService = accessoryTypeService;
            _configurationWizardService = configurationWizardService;
            _mlfbSearchService = mlfbSearchService;
            _ipcService = ipcService;
            _statisticsService = statisticsService;
            _commercialService = commercialService;
            _waitingPopUpService = waitingPopUpService;
            _dialogService = dialogService;
            _popupService = popupService;
            _groupService = groupService;
            _productApplicationService = productApplicationService;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _deviceFactoryService = deviceFactoryService;
            _appSettings = appSettings;
            _technicalCompareService = technicalCompareService;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _catalogInfosService = catalogInfosService;
            _changeTrackingService = changeTrackingService;
        }

        /// <summary>
        /// The caller fills the returned unit's modules afterwards. Names are not checked, so two
        /// units may share a name, and count is stored without validation.
        /// </summary>
        public IPlantConfigurationUnit AddUnit(string name, int count)
        {
            PlantConfigurationUnit unit = new PlantConfigurationUnit(name, count);
            _units.Add(unit);

            return unit;
        }

        /// <summary>
        /// True as soon as one order number is a fail-safe article; an empty list gives false.
        /// </summary>
        private bool CheckFailSafe(IEnumerable<string> mlfbs)
        {
            return mlfbs.Any(IsFailSafe);
        }

        /// <summary>
        /// Counts, across all modules of the unit, the accessories whose Einspeisung property reads
        /// "Mit". An accessory that appears twice is counted twice.
        /// </summary>
        private int CountLoadGroups(PlantConfigurationUnit unit)
        {
            return unit.Modules.SelectMany(module => module.Accessories).Count(IsBaseUnitWithInfeed);
        }

        /// <summary>
        /// Maps each order number offered in the central module list to the scope and type under
        /// which it is offered. SetValuesForControlModules then uses the map to set a row's scope
        /// and type from its order number.
        /// </summary>
        private Dictionary<string, Tuple<string, string>> CreateControlModuleTypeDictionary(
            UserSelectionConfiguratorCore core)
        {
            Dictionary<string, Tuple<string, string>> result = new Dictionary<string, Tuple<string, string>>();
            UserSelectionConfiguratorList controlModulesList = StructureHelper.GetCentralModulesList(core.Model);
            InsertModuleValues(core, controlModulesList, result);

            return result;
        }

        /// <summary>
        /// Binds a persistence manager to the new device and stores a fresh
        /// PlantConfigurationFactory in _factory. That factory is passed to the core as two
        /// separate constructor arguments.
        /// </summary>
        private UserSelectionConfiguratorCore CreateCore(ISolutionGraph solutionGraph, Device device)
        {
            IUserSelectionPersistenceManager persistenceManager = 
                UserSelectionPersistenceManager.CreateManagerWithPersistence(device, _userSelectionService);
            ServiceWrapper serviceWrapper = new ServiceWrapper(_productService, _textComponent, _localeAppComponent,
                solutionGraph, _accessoryTypeService, _configurationWizardService,
                _mlfbSearchService, _ipcService, _statisticsService,
                _groupService, _productApplicationService,
                _stateMachineClientBusiness, _userSelectionService, 
                _changeTracking, _commercialService, _waitingPopUpService, 
                _dialogService, _popupService, _deviceFactoryService);
            AsiConfiguratorHost asiConfiguratorHost = new AsiConfiguratorHost(new CompositionToProjectMapping());
            _factory = new PlantConfigurationFactory(serviceWrapper, asiConfiguratorHost, _dialogService, _popupService, 
                _appSettings, _textComponent, _commercialService, _technicalCompareService, _messenger, _solutionGraph,_stateMachineClientBusiness,
                _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService,
                _changeTrackingService, _waitingPopUpService, _deviceFactoryService);

            return new UserSelectionConfiguratorCore(persistenceManager, _changeTracking,
                _factory, _factory, _textComponent, _commercialService,
                _waitingPopUpService, _localeAppComponent, _dialogService,
                _userSelectionService, ignoreLoadAssert: false);
        }

        public void CreateDevice(ISolutionGraph solutionGraph, Project parentProject, string name)
        {
            // Only main module order numbers are collected, without accessories, and each number
            // is kept once across all units.
            List<string> usedMlfbs = _units.SelectMany(unit => unit.Modules).Select(module => module.Mlfb).Distinct().ToList();
            string communicationType = GetCommunicationType(usedMlfbs);
            bool isFailsafe = CheckFailSafe(usedMlfbs);
            // The device is added to the project in the graph before a configurator core is
            // created for it.
            Device device = SolutionFactory.CreateDevice(name, "PlantConfiguration");
            ProjectHelper.AddDevice(solutionGraph, parentProject, device);
            UserSelectionConfiguratorCore core = CreateCore(solutionGraph, device);
            // All option writes below happen between OpenTransaction and CloseTransaction. There
            // is no try/finally, so an exception thrown by a setter propagates before
            // CloseTransaction runs.
            core.OpenTransaction();
            SetValuesForSystemPage(core, communicationType, isFailsafe);

            // With no units only the system page is written. Control and both periphery options
            // then fall back to their "No…" values, the communication type is Profinet and
            // fail-safe is false.
            if (_units.Any())
            {
                SetValuesForControlModules(core);
                SetValuesForDecentralModulesInside(core);
                SetCpuImPageValue(core);
            }

            core.CloseTransaction();
        }

        /// <summary>
        /// Works like CreateControlModuleTypeDictionary, but reads the module list of one decentral
        /// unit row.
        /// </summary>
        private Dictionary<string, Tuple<string, string>> CreateModuleTypeDictionary(
            UserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement unit)
        {
            Dictionary<string, Tuple<string, string>> result = new Dictionary<string, Tuple<string, string>>();
            UserSelectionConfiguratorList moduleRowList = StructureHelper.GetUnitModulesList(core.Model, unit);
            InsertModuleValues(core, moduleRowList, result);

            return result;
        }

        /// <summary>
        /// A missing property counts as false instead of being converted.
        /// </summary>
        private bool GetBooleanProperty(string mlfb, string key)
        {
            ValueWithUnit sValue = _productService.GetPropertyValueById(mlfb, key);

            if (sValue.IsNull)
            {
                return false;
            }

            return sValue.AsBool();
        }

        /// <summary>
        /// Heads are the CPUs and interface modules. All() over an empty list is true, so without
        /// heads both flags are true and Profinet is returned. Example: head A supports both
        /// networks and head B only Profibus; supportsProfinet is false and supportsProfibus true,
        /// giving Profibus. If A supports only Profinet and B only Profibus, both flags are false
        /// and the fallback is Profinet.
        /// </summary>
        private string GetCommunicationType(IEnumerable<string> mlfbs)
        {
            List<string> heads = mlfbs.Where(mlfb => IsCpu(mlfb) || IsInterfaceModule(mlfb)).ToList();
            bool supportsProfibus = heads.All(head => SupportsNetworkType(head, "Profibus"));
            bool supportsProfinet = heads.All(head => SupportsNetworkType(head, "Profinet"));

            if (supportsProfinet)
            {
                return "PlantConfigurator.System.Profinet";
            }
            if (supportsProfibus)
            {
                return "PlantConfigurator.System.Profibus";
            }

            return "PlantConfigurator.System.Profinet";
        }

        /// <summary>
        /// Looks at the accessories of every unit, not only control or inside units, so one
        /// screw-contact front connector anywhere sets "ScrewContacts". The same value goes to both
        /// the central and the decentral front connector option.
        /// </summary>
        private string GetFrontConnectorValue()
        {
            if (_units.SelectMany(unit => unit.Modules.SelectMany(module => module.Accessories))
                .Any(IsFrontConnectorScrewContact))
            {
                return "ScrewContacts";
            }

            return "Push-In";
        }

        /// <summary>
        /// Takes the largest per-unit load group count and caps it at 5. With no units,
        /// DefaultIfEmpty supplies 0. Example: units with 2 and 7 infeed base units give max 7,
        /// written as 5.
        /// </summary>
        private int GetMinLoadGroups()
        {
            IEnumerable<int> loadgroupPerUnit = _units.Select(CountLoadGroups);

            return Math.Min(5,
                loadgroupPerUnit.DefaultIfEmpty().Max());
        }

        /// <summary>
        /// A missing property counts as 0 signals, so the counts computed from it become 0 as well.
        /// </summary>
        private int GetSignalCount(string mlfb, string key)
        {
            ValueWithUnit sValue = _productService.GetPropertyValueById(mlfb, key);

            if (sValue.IsNull)
            {
                return 0;
            }

            return sValue.AsInt();
        }

        /// <summary>
        /// Uses the first ordered child of the list as a template row and throws if the list has no
        /// rows. For every scope and every type it assigns the template row's option values and
        /// then reads the MLFB option's available values. The row is left on the last scope and
        /// type tried, and later code overwrites the row values.
        /// </summary>
        private static void InsertModuleValues(UserSelectionConfiguratorCore core,
            UserSelectionConfiguratorList moduleRowList, Dictionary<string, Tuple<string, string>> moduleTypeDictionary)
        {
            UserSelectionConfiguratorListElement moduleTemplateRow =
                UserSelectionConfiguratorListHelper.GetOrderedChildren(core.Model, moduleRowList).First();
            UserSelectionConfiguratorOptionalString possibleScopes =
                StructureHelper.GetModuleScopeOption(core.Model, moduleTemplateRow);
            UserSelectionConfiguratorOptionalString possibleControlModuleTypes =
                StructureHelper.GetModuleTypeOption(core.Model, moduleTemplateRow);
            UserSelectionConfiguratorOptionalString possibleMlfbs =
                StructureHelper.GetMlfbOption(core.Model, moduleTemplateRow);

            foreach (string scope in possibleScopes.AvailableValues)
            {
                possibleScopes.Value = scope;
                foreach (string type in possibleControlModuleTypes.AvailableValues)
                {
                    possibleControlModuleTypes.Value = type;
                    foreach (string mlfb in possibleMlfbs.AvailableValues)
                    {
                        // The first scope/type pair under which an order number appears wins, and
                        // later pairs for the same number are ignored.
                        if (!moduleTypeDictionary.ContainsKey(mlfb))
                        {
                            moduleTypeDictionary.Add(mlfb, Tuple.Create(scope, type));
                        }
                    }
                }
            }
        }

        private bool IsBaseUnit(string mlfb)
        {
            return _productService.IsMemberOfArticleGroup(mlfb, "BaseUnit");
        }

        /// <summary>
        /// Exact, case-sensitive string comparison against the property's string form.
        /// </summary>
        private bool IsBaseUnitWithInfeed(string mlfb)
        {
            return _productService.GetPropertyValueById(mlfb, "Einspeisung").AsString() ==
                   "Mit";
        }

        private bool IsCpu(string mlfb)
        {
            return _productService.IsMemberOfArticleGroup(mlfb, "Cpu");
        }

        private bool IsFailSafe(string mlfb)
        {
            return _productService.GetArticlePropertyValue(mlfb, "IsFailsafe").AsBool();
        }

        private bool IsFrontConnectorScrewContact(string mlfb)
        {
            return _productService.IsMemberOfArticleGroup(mlfb, "FrontConnectorScrewContacts");
        }

        private bool IsInterfaceModule(string mlfb)
        {
            return _productService.IsMemberOfArticleGroup(mlfb, "Interfacemodule");
        }

        /// <summary>
        /// Used by LambdaComparer for grouping. Modules are equal only with the same order number
        /// and the same accessories in the same order, so [A, B] and [B, A] fall into different
        /// groups.
        /// </summary>
        private bool ModulesAreEqual(MainModule lhs, MainModule rhs)
        {
            return lhs.Mlfb == rhs.Mlfb && lhs.Accessories.SequenceEqual(rhs.Accessories);
        }

        /// <summary>
        /// Reads its settings from the first accessory that is a base unit, and leaves the row
        /// unchanged if there is none. Each option is written only when visible, and only with a
        /// value the option offers.
        /// </summary>
        private void SetAccessoriesForEt200Sp(UserSelectionConfiguratorListElement moduleRow, IGraph model,
            IEnumerable<string> accessories)
        {
            string mlfbBaseUnit = accessories.FirstOrDefault(IsBaseUnit);

            if (mlfbBaseUnit is null)
            {
                return;
            }

            UserSelectionConfiguratorOptionalBool temperatureOption =
                StructureHelper.GetTemperatureOption(model, moduleRow);
            bool temperatureCapture = GetBooleanProperty(mlfbBaseUnit, "TemperatureCapture");

            if (temperatureOption.Visible)
            {
                temperatureOption.Value = temperatureCapture;
            }

            UserSelectionConfiguratorOptionalString connectionTypeOption =
                StructureHelper.GetConnectionTypeOption(model, moduleRow);
            bool auxTerminal = GetBooleanProperty(mlfbBaseUnit, "AuxTerminal");

            if (!connectionTypeOption.Visible)
            {
                return;
            }

            // When the option offers the Aux Yes/No pair, the aux terminal flag maps directly onto
            // it. Otherwise a base unit with aux terminal prefers 4-wire over 3-wire, and one
            // without prefers 2-wire over 1-wire. If neither value of the pair is offered, the
            // option keeps its current value.
            if (connectionTypeOption.AvailableValues.Contains("PlantConfigurator.Aux.Yes"))
            {
                connectionTypeOption.Value = auxTerminal ? "PlantConfigurator.Aux.Yes" : "PlantConfigurator.Aux.No";
            }
            else if (auxTerminal)
            {
                if (connectionTypeOption.AvailableValues.Contains("PlantConfigurator.ConnectionTypes.ConnectionType4Wire"))
                {
                    connectionTypeOption.Value = "PlantConfigurator.ConnectionTypes.ConnectionType4Wire";
                }
                else if (connectionTypeOption.AvailableValues.Contains("PlantConfigurator.ConnectionTypes.ConnectionType3Wire"))
                {
                    connectionTypeOption.Value = "PlantConfigurator.ConnectionTypes.ConnectionType3Wire";
                }
            }
            else
            {
                if (connectionTypeOption.AvailableValues.Contains("PlantConfigurator.ConnectionTypes.ConnectionType2Wire"))
                {
                    connectionTypeOption.Value = "PlantConfigurator.ConnectionTypes.ConnectionType2Wire";
                }
                else if (connectionTypeOption.AvailableValues.Contains("PlantConfigurator.ConnectionTypes.ConnectionType1Wire"))
                {
                    connectionTypeOption.Value = "PlantConfigurator.ConnectionTypes.ConnectionType1Wire";
                }
            }
        }

        /// <summary>
        /// Runs after SetValuesForDecentralModulesInside, which created the unit rows. Unit i is
        /// paired with unitImPairs[i] by index, so there must be at least as many pairs as inside
        /// units. Equal interface modules is switched off first.
        /// </summary>
        private void SetCpuImPageValue(UserSelectionConfiguratorCore core)
        {
            StructureHelper.GetEqualImsInsideOption(core.Model).Value = false;
            List<PlantConfigurationUnit> units = _units
                .Where(unit => ConstantLists.System.AvailablePeripheryInside.Contains(unit.GetDeviceType(_productService))).ToList();
            List<UnitImPair> unitImPairs = StructureHelper.GetUnitImPairsInside(core.Model).ToList();

            for (int i = 0; i < units.Count; i++)
            {
                PlantConfigurationUnit unit = units[i];
                UserSelectionConfiguratorListElement imInSide = unitImPairs[i].Im;
                UserSelectionConfiguratorOptionalString possibleMlfbs = StructureHelper.GetImMlfbOption(core.Model, imInSide);
                // Picks the unit's first main module whose order number is offered as an interface
                // module for this pair. Units without such a module are skipped.
                MainModule module = unit.Modules.FirstOrDefault(module => possibleMlfbs.AvailableValues.Contains(module.Mlfb));

                if (module is null)
                {
                    continue;
                }

                possibleMlfbs.Value = module.Mlfb;
                UserSelectionConfiguratorOptionalString possibleMemoryCardMlfbs = StructureHelper.GetPeripheryMemoryCardMlfbOption(core.Model, imInSide);

                if (!possibleMemoryCardMlfbs.Visible)
                {
                    continue;
                }

                // Intersect keeps the order of the available values, so the first offered memory
                // card that is also among the module's accessories is chosen.
                string memoryCardMlfb = possibleMemoryCardMlfbs.AvailableValues.Intersect(module.Accessories).FirstOrDefault();

                if (memoryCardMlfb is null)
                {
                    continue;
                }

                possibleMemoryCardMlfbs.Value = memoryCardMlfb;
            }
        }

        /// <summary>
        /// The front connector value is written only when the central modules option is visible.
        /// </summary>
        private void SetFrontConnectorControl(UserSelectionConfiguratorCore core)
        {
            UserSelectionConfiguratorOptionalString frontConnectorOption =
                StructureHelper.GetCentralModulesFrontPlugOption(core.Model);

            if (!frontConnectorOption.Visible)
            {
                return;
            }

            string value = GetFrontConnectorValue();
            frontConnectorOption.Value = value;
        }

        /// <summary>
        /// Same rule as SetFrontConnectorControl, for the decentral inside modules option.
        /// </summary>
        private void SetFrontConnectorInside(UserSelectionConfiguratorCore core)
        {
            UserSelectionConfiguratorOptionalString frontConnectorOption =
                StructureHelper.GetDecentralInsideModulesFrontPlugOption(core.Model);

            if (!frontConnectorOption.Visible)
            {
                return;
            }

            string value = GetFrontConnectorValue();
            frontConnectorOption.Value = value;
        }

        /// <summary>
        /// Only stored here and applied when CreateDevice writes the system page.
        /// </summary>
        public void SetMaxDeviceWidth(int width)
        {
            _width = width;
        }

        /// <summary>
        /// The capped load group count is written only when the option for "DecentralModules" is
        /// visible.
        /// </summary>
        private void SetMinLoadGroups(UserSelectionConfiguratorCore core)
        {
            UserSelectionConfiguratorOptionalInt minLoadGroupsOption =
                StructureHelper.GetMinLoadGroupsOption(core.Model,
                    "DecentralModules");

            if (!minLoadGroupsOption.Visible)
            {
                return;
            }

            int minLoadGroups = GetMinLoadGroups();
            minLoadGroupsOption.Value = minLoadGroups;
        }

        /// <summary>
        /// For module types without signal mapping, the row count is simply the number of equal
        /// modules.
        /// </summary>
        private static void SetOtherModulesCountOption(UserSelectionConfiguratorCore core,
            UserSelectionConfiguratorListElement moduleRow, int moduleCount)
        {
            UserSelectionConfiguratorOptionalInt countOption = StructureHelper.GetCountOption(core.Model, moduleRow);
            countOption.Value = moduleCount;
        }

        /// <summary>
        /// Types in the signal map need an entry in the mixed signal map too, or the second lookup
        /// throws. Example: 3 equal modules with 16 signals and 0 mixed give a count of 48.
        /// </summary>
        private void SetSignalCount(UserSelectionConfiguratorCore core, string moduleType, string mlfb,
            UserSelectionConfiguratorListElement moduleRow, int moduleCount)
        {
            if (DatabaseMappings.ModuleTypeSignalCountPropertyMapping.ContainsKey(moduleType))
            {
                string signalCountKey = DatabaseMappings.ModuleTypeSignalCountPropertyMapping[moduleType];
                string mixedSignalCountKey = DatabaseMappings.ModuleTypeMixedSignalCountPropertyMapping[moduleType];
                int numberInputs = GetSignalCount(mlfb, signalCountKey) +
                                   GetSignalCount(mlfb, mixedSignalCountKey);

                UserSelectionConfiguratorOptionalInt countOption =
                    StructureHelper.GetCountOption(core.Model, moduleRow);
                countOption.Value = moduleCount * numberInputs;
            }
            else if (DatabaseMappings.ModuleTypeMixedSignalCountPropertyMapping.ContainsKey(moduleType))
            {
                string inputCountKey = DatabaseMappings.MixedModuleTypeInputCountPropertyMapping[moduleType];
                string outputCountKey = DatabaseMappings.MixedModuleTypeOutputCountPropertyMapping[moduleType];
                string mixedSignalCountKey = DatabaseMappings.ModuleTypeMixedSignalCountPropertyMapping[moduleType];
                
                int numberInputs = GetSignalCount(mlfb, inputCountKey) +
                                   GetSignalCount(mlfb, mixedSignalCountKey);
                int numberOutputs = GetSignalCount(mlfb, outputCountKey);
                
                UserSelectionConfiguratorOptionalInt countOption =
                    StructureHelper.GetCountOption(core.Model, moduleRow);
                UserSelectionConfiguratorOptionalInt count2Option =
                    StructureHelper.GetCount2Option(core.Model, moduleRow);
                
                countOption.Value = moduleCount * numberInputs;
                count2Option.Value = moduleCount * numberOutputs;
            }
            else
            {
                SetOtherModulesCountOption(core, moduleRow, moduleCount);
            }
        }

        /// <summary>
        /// Control units are those whose device type is in AvailableControls, and their modules
        /// fill the central module list.
        /// </summary>
        private void SetValuesForControlModules(UserSelectionConfiguratorCore core)
        {
            SetFrontConnectorControl(core);
            List<PlantConfigurationUnit> controlUnit = _units.Where(unit =>
                ConstantLists.System.AvailableControls.Contains(unit.GetDeviceType(_productService))).ToList();
            LambdaComparer<MainModule> comparer = new LambdaComparer<MainModule>(ModulesAreEqual);
            SetValuesForControlModules(core, controlUnit, comparer);
        }

        /// <summary>
        /// Modules from all control units are pooled and grouped with the comparer. GroupBy keeps
        /// the order of first appearance, and each group becomes one row. The type map is built
        /// from the list's first row before UpdateCount resizes the list to the number of groups.
        /// Every grouped order number must be in that map, or the lookup throws.
        /// </summary>
        private void SetValuesForControlModules(UserSelectionConfiguratorCore core,
            IEnumerable<PlantConfigurationUnit> controlUnit, LambdaComparer<MainModule> comparer)
        {
            List<IGrouping<MainModule, MainModule>> modules = controlUnit.SelectMany(unit => unit.Modules)
                .GroupBy(module => module, comparer).ToList();
            Dictionary<string, Tuple<string, string>> moduleTypeDictionary = CreateControlModuleTypeDictionary(core);
            UserSelectionConfiguratorList centralModuleList = StructureHelper.GetCentralModulesList(core.Model);
            int moduleCount = modules.Count;
            UserSelectionConfiguratorListHelper.UpdateCount(core.Model, centralModuleList, moduleCount, _factory);
            var orderedChildren = UserSelectionConfiguratorListHelper.GetOrderedChildren(core.Model, centralModuleList).ToList();

            for (int i = 0; i < moduleCount; i++)
            {
                UserSelectionConfiguratorListElement moduleRow = orderedChildren[i];
                string mlfb = modules[i].Key.Mlfb;
                string scope = moduleTypeDictionary[mlfb].Item1;
                // Scope, then type, then order number is the same order InsertModuleValues used,
                // so the number is written under the scope and type it was recorded with.
                StructureHelper.GetModuleScopeOption(core.Model, moduleRow).Value = scope;
                string type = moduleTypeDictionary[mlfb].Item2;
                StructureHelper.GetModuleTypeOption(core.Model, moduleRow).Value = type;
                StructureHelper.GetMlfbOption(core.Model, moduleRow).Value = mlfb;
                SetSignalCount(core, type, mlfb, moduleRow, modules[i].Count());
            }
        }

        /// <summary>
        /// Decentral units are those whose device type is in AvailablePeripheryInside. The unit
        /// list is only grown, never shrunk, and row i of the ordered children receives decentral
        /// unit i.
        /// </summary>
        private void SetValuesForDecentralModulesInside(UserSelectionConfiguratorCore core)
        {
            SetMinLoadGroups(core);
            SetFrontConnectorInside(core);
            UserSelectionConfiguratorList unitList = StructureHelper.GetUnitsList(core.Model);
            List<PlantConfigurationUnit> decentralUnits = _units.Where(unit =>
                ConstantLists.System.AvailablePeripheryInside.Contains(unit.GetDeviceType(_productService))).ToList();

            while (unitList.Count < decentralUnits.Count)
            {
                core.AddNewListElement(unitList);
            }

            List<UserSelectionConfiguratorListElement> unitRows = UserSelectionConfiguratorListHelper.GetOrderedChildren(core.Model, unitList).ToList();
            LambdaComparer<MainModule> comparer = new LambdaComparer<MainModule>(ModulesAreEqual);

            for (int i = 0; i < decentralUnits.Count; i++)
            {
                PlantConfigurationUnit unit = decentralUnits[i];
                UserSelectionConfiguratorListElement unitModel = unitRows[i];
                SetValuesForUnitModules(core, unit, unitModel, comparer);
            }
        }

        /// <summary>
        /// Each of the three system options takes the first of its available values that matches a
        /// unit device type. The option's own value order decides when several match, and a fixed
        /// "No…" value is used when none match.
        /// </summary>
        private void SetValuesForSystemPage(IUserSelectionConfiguratorCore core, string networkType, bool isFailsafe)
        {
            List<string> unitDeviceTypes = _units.Select(u => u.GetDeviceType(_productService)).ToList();
            UserSelectionConfiguratorOptionalString controlModuleOption = StructureHelper.GetControlOption(core.Model);
            string controlType = controlModuleOption.AvailableValues.FirstOrDefault(dt => unitDeviceTypes.Contains(dt));
            controlModuleOption.Value = controlType ?? "PlantConfigurator.System.NoControl";

            UserSelectionConfiguratorOptionalString peripheryInsideOption =
                StructureHelper.GetPeripheryInsideOption(core.Model);

            string insideType = peripheryInsideOption.AvailableValues.FirstOrDefault(dt => unitDeviceTypes.Contains(dt));
            peripheryInsideOption.Value = insideType ?? "PlantConfigurator.System.NoPeriphery";

            UserSelectionConfiguratorOptionalString peripheryOutsideOption =
                StructureHelper.GetPeripheryOutsideOption(core.Model);

            string outsideType = peripheryOutsideOption.AvailableValues.FirstOrDefault(dt => unitDeviceTypes.Contains(dt));
            peripheryOutsideOption.Value = outsideType ?? "PlantConfigurator.System.NoPeripheryOutside";

            StructureHelper.GetCommunicationOption(core.Model).Value = networkType;
            StructureHelper.GetFailsafeOption(core.Model).Value = isFailsafe;
            // Caps the stored width: 2500 becomes 2000, 800 stays 800, and an unset width gives 0.
            StructureHelper.GetSystemMaxWidthOption(core.Model).Value = Math.Min(2000, _width);
        }

        /// <summary>
        /// Groups only within this unit and writes the unit's name and multiplier. Module rows are
        /// then filled like the central ones, plus base unit settings taken from the group key's
        /// accessories. All modules in a group have the same accessories.
        /// </summary>
        private void SetValuesForUnitModules(UserSelectionConfiguratorCore core, PlantConfigurationUnit unit,
            UserSelectionConfiguratorListElement unitModel, LambdaComparer<MainModule> comparer)
        {
            List<IGrouping<MainModule, MainModule>> modules =
                unit.Modules.GroupBy(module => module, comparer).ToList();
            Dictionary<string, Tuple<string, string>> moduleTypeDictionary = CreateModuleTypeDictionary(core, unitModel);
            StructureHelper.GetUnitNameOption(core.Model, unitModel).Value = unit.Name;
            StructureHelper.GetUnitFactorOption(core.Model, unitModel).Value = unit.Count;
            UserSelectionConfiguratorList moduleList = StructureHelper.GetUnitModulesList(core.Model, unitModel);
            int moduleCount = modules.Count;
            UserSelectionConfiguratorListHelper.UpdateCount(core.Model, moduleList, moduleCount, _factory);
            var orderedChildren = UserSelectionConfiguratorListHelper.GetOrderedChildren(core.Model, moduleList).ToList();

            for (int i = 0; i < moduleCount; i++)
            {
                UserSelectionConfiguratorListElement moduleRow = orderedChildren[i];
                string mlfb = modules[i].Key.Mlfb;
                string scope = moduleTypeDictionary[mlfb].Item1;
                StructureHelper.GetModuleScopeOption(core.Model, moduleRow).Value = scope;
                string type = moduleTypeDictionary[mlfb].Item2;
                StructureHelper.GetModuleTypeOption(core.Model, moduleRow).Value = type;
                StructureHelper.GetMlfbOption(core.Model, moduleRow).Value = mlfb;
                SetSignalCount(core, type, mlfb, moduleRow, modules[i].Count());
                SetAccessoriesForEt200Sp(moduleRow, core.Model, modules[i].Key.Accessories);
            }
        }

        /// <summary>
        /// True if any network interface with ports of the article reports exactly this network
        /// type string.
        /// </summary>
        private bool SupportsNetworkType(string mlfb, string networkType)
        {
            var networkInterfaceWithPorts = _productService.GetNetworkInterfacesWithNetworkPorts(mlfb);

            return networkInterfaceWithPorts.Any(pair => pair.Key.NetworkType == networkType);
        }
    }
}
