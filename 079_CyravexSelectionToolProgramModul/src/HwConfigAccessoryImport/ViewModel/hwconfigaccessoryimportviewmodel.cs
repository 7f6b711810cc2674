/*
 * Backs the accessory import dialog by working out which device types imported cleanly and
 * offering a grid of accessory settings for each one. The constructor runs SetData, which imports
 * the devices into a solution graph, drops every device with import errors or rule violations, and
 * collects module article numbers for each remaining device type. Each device type that has
 * properties becomes an AccessoryChoiceViewModel, and S7_400 first has its connection technology
 * row removed or relabelled. The import command publishes the chosen settings per device type, and
 * both commands raise CloseSignal, which the owning module watches in order to dispose this
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Platform.HwConfig.Import;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Controls.PropertyGrid;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigAccessoryImport.ViewModel
{
    public class HwConfigAccessoryImportViewModel : ModuleViewModelBase
    {
        #region Public Fields

        /// <summary>
        /// The owning module's subscription filter and this view model's base constructor both use
        /// this name, so the two must match.
        /// </summary>
        public const string ApplikationModuleName = "HwConfigAccessoryImport";

        #endregion Public Fields

        #region Public Fields

        /// <summary>
        /// The CloseSignal setter raises this property name, and the owning module compares
        /// PropertyChanged names against it to know that the dialog is finished.
        /// </summary>
        public const string CloseSignalChanged = "CloseSignal";

        #endregion Public Fields

        #region Private Fields

        private readonly IMessenger _messenger;
        private readonly IProductService _productService;
        /// <summary>
        /// The devices handed in by the caller feed both the import check in SetData and the result
        /// message published on import.
        /// </summary>
        private readonly IEnumerable<HwConfigImportDevice> _hwConfigImportDevices;
        private bool _closeSignal;
        private ObservableCollection<AccessoryChoiceViewModel> _currentSettings;
        private readonly IHwConfigImportService _hwConfigImportService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IRulesEngineFactory _rulesEngineFactory;
        private readonly IRuleViolationsInformationService _ruleViolationsInformationService;
        /// <summary>
        /// SetData sets this to true, then sets it to false once any properly configured device
        /// type yields grid properties, even if that grid is later left empty.
        /// </summary>
        private bool _noDeviceTypeFound;

        #endregion Private Fields

        #region Public Constructors

        public HwConfigAccessoryImportViewModel(IMessenger messenger, IProductService productService,
            IHwConfigImportService hwConfigImportService, ILocaleAppComponent localeAppComponent,
            IRulesEngineFactory rulesEngineFactory, IRuleViolationsInformationService ruleViolationsInformationService,
            IEnumerable<HwConfigImportDevice> hwConfigImportDevices) :
            base(ApplikationModuleName, null, null)
        {
            _messenger = messenger;
            _productService = productService;
            _hwConfigImportService = hwConfigImportService;
            _localeAppComponent = localeAppComponent;
            _rulesEngineFactory = rulesEngineFactory;
            _ruleViolationsInformationService = ruleViolationsInformationService;

            // Only the device sequence is null-checked; the services are stored as given.
            ArgumentNullException.ThrowIfNull(hwConfigImportDevices, nameof(hwConfigImportDevices));
            _hwConfigImportDevices = hwConfigImportDevices;

            CreateCommands();
            // The whole import and rule check runs here, so building this view model does that
            // work before the dialog can be shown.
            SetData();
        }

        #endregion Public Constructors

        #region Public Properties

        public ObservableCollection<AccessoryChoiceViewModel> AccessoryChoices
        {
            get => _currentSettings;
            set
            {
                _currentSettings = value;
                // Visibility depends only on whether the collection is null, so an empty
                // collection still shows the grid; when Dispose assigns null, the grid collapses.
                PropertyGridVisibility = value != null ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public DelegateCommand ButtonCloseCommand { get; private set; }

        public bool CloseSignal
        {
            get => _closeSignal;
            set
            {
                _closeSignal = value;
                // The event is raised on every assignment, true or false, and the module reacts to
                // the name alone, so setting the signal to false also makes the module dispose
                // this instance.
                RaisePropertyChanged(CloseSignalChanged);
            }
        }

        public DelegateCommand ImportDevicesCommand { get; private set; }

        public bool NoDeviceTypeFound => _noDeviceTypeFound;

        public Visibility PropertyGridVisibility { get; set; }

        #endregion Public Properties

        #region Private Methods

        private void CreateCommands()
        {
            ImportDevicesCommand = new DelegateCommand(OnImportDevicesCommandExecute, OnImportDevicesCommandCanExecute);
            ButtonCloseCommand = new DelegateCommand(OnButtonCloseCommandExecute);
        }

        /// <summary>
        /// Dispose also assigns null to AccessoryChoices, which collapses the grid. GetData needs a
        /// non-null AccessoryChoices, so it must run before Dispose.
        /// </summary>
        public override void Dispose()
        {
            ImportDevicesCommand = null;
            ButtonCloseCommand = null;
            AccessoryChoices = null;
        }

        private IReadOnlyDictionary<string, IReadOnlyDictionary<string, object>> GetData()
        {
            // Maps each device type to a plain copy of its grid's key/value pairs, the shape
            // published in the import result message.
            Dictionary<string, IReadOnlyDictionary<string, object>> deviceTypeToNodePropertyDictionairy = new();
            List<AccessoryChoiceViewModel> accessoryChoices = GetAccessoriesForAllDevices();

            foreach (var device in accessoryChoices)
            {
                // Add would throw on a repeated device type. Keys stay unique because the existing
                // choices come from SetData's per-type dictionary, and new types are filtered
                // against them and made distinct.
                deviceTypeToNodePropertyDictionairy.Add(device.DeviceType,
                    device.Settings.KeyValueContainer.GetPropertyDictionary().ToDictionary(
                        kvp => kvp.Key,
                        kvp => kvp.Value));
            }

            return deviceTypeToNodePropertyDictionairy;
        }

        private List<AccessoryChoiceViewModel> GetAccessoriesForAllDevices()
        {
            // Collects the non-empty device types of the passed devices that are not yet among
            // AccessoryChoices, each once. For example, devices of types A, A and B, with A
            // already offered, yield only B.
            IEnumerable<string> allAccessoriesDeviceTypes = _hwConfigImportDevices
                .Select(hwConfigImportDevice =>
                    HwConfigImportHelper.GetDeviceTypeForHwConfigImportDevice(hwConfigImportDevice, _productService))
                .Where(deviceType =>
                    !string.IsNullOrEmpty(deviceType) &&
                    AccessoryChoices.All(accessory => accessory.DeviceType != deviceType)).Distinct();

            // Existing choices are copied into new AccessoryChoiceViewModel instances that share
            // the same Settings objects, so values edited in the grid are the ones read here.
            var settings = new
                List<AccessoryChoiceViewModel>(AccessoryChoices.Select(ac => new AccessoryChoiceViewModel(ac.DeviceType, ac.Settings)));

            foreach (string deviceType in allAccessoriesDeviceTypes.ToList())
            {
                // Types without properties are skipped. Unlike in SetData, the types added here
                // are not checked for import errors, given the S7_400 handling, or tested for
                // empty grids.
                if (HwConfigImportHelper.TryGetPropertiesForDeviceType(deviceType, _productService, out var propertyGridKeyValueContainer))
                {
                    settings.Add(new AccessoryChoiceViewModel(deviceType, propertyGridKeyValueContainer));
                }
            }

            return settings;
        }

        private void OnButtonCloseCommandExecute()
        {
            // Close raises the signal first and then publishes a cancel message that carries no
            // settings, the reverse of the import command's order.
            CloseSignal = true;
            _messenger.Publish(new HwConfigAccessoryImportCancelMessage(this));
        }

        private bool OnImportDevicesCommandCanExecute()
        {
            // Import is allowed only with at least one accessory choice.
            return AccessoryChoices != null && AccessoryChoices.Any();
        }

        private void OnImportDevicesCommandExecute()
        {
            // GetData is evaluated before CloseSignal is set, because the module disposes this
            // instance when it sees that signal, and Dispose clears the AccessoryChoices that
            // GetData reads.
            _messenger.Publish(new HwConfigAccessoryImportResultTechMessage(this,
                _hwConfigImportDevices,
                GetData()));

            CloseSignal = true;
        }

        private void SetData()
        {
            var accessoryChoices = new ObservableCollection<AccessoryChoiceViewModel>();

            // Keys are the device types of devices that imported without errors, and values are
            // the module article numbers gathered for each type.
            var deviceTypesWithMlfbList =
                GetProperlyConfiguredImportDevices(_hwConfigImportDevices.ToList());

            _noDeviceTypeFound = true;
            foreach (var deviceTypesWithMlfb in deviceTypesWithMlfbList)
            {
                // A type with no properties is skipped and leaves NoDeviceTypeFound unchanged.
                if (!HwConfigImportHelper.TryGetPropertiesForDeviceType(deviceTypesWithMlfb.Key, _productService,
                        out var propertyGridKeyValueContainer))
                {
                    continue;
                }

                // Only the S7_400 type gets the connection technology check, which uses the
                // article numbers of all its imported modules.
                if (deviceTypesWithMlfb.Key == "S7_400")
                {
                    ValidateS7400FrontPlug(propertyGridKeyValueContainer, deviceTypesWithMlfb.Value);
                }

                // A type whose grid ends up empty, for example after the S7_400 row was removed,
                // is not offered but still counts as found below.
                if (propertyGridKeyValueContainer.PropertyGridItems.Any())
                {
                    accessoryChoices.Add(new AccessoryChoiceViewModel(deviceTypesWithMlfb.Key,
                        propertyGridKeyValueContainer));
                }

                _noDeviceTypeFound = false;
            }

            // Assigned through the property so that PropertyGridVisibility becomes Visible, even
            // when no choice was added.
            AccessoryChoices = accessoryChoices;
        }

        private void ValidateS7400FrontPlug(PropertyGridKeyValueContainerNotificationObject propertyGridKeyValueContainer,
            List<string> mlfbList)
        {
            // With no ConnectionTechnology row there is nothing to remove or relabel.
            var connectionTechnology = GetConnectionTechnology(propertyGridKeyValueContainer);
            if (connectionTechnology == null)
            {
                return;
            }

            // The row is kept only when at least one module article number belongs to the
            // DigitalInput article group; if none does, or the list is empty, the row is removed.
            if (!mlfbList.Any(mlfb => _productService.IsMemberOfArticleGroup(mlfb, "DigitalInput")))
            {
                propertyGridKeyValueContainer.RemovePropertyGridItem(connectionTechnology);
                return;
            }

            SetConnectionTechnologyText(connectionTechnology);
        }

        private Dictionary<string, List<string>> GetProperlyConfiguredImportDevices(
            List<HwConfigImportDevice> hwConfigImportDevices)
        {
            // Imports with a null first argument, using property data derived from the same
            // devices and the current culture; the second out value is discarded.
            ISolutionGraph graph = _hwConfigImportService.Import(null, hwConfigImportDevices,
                HwConfigImportHelper.GetImportPropertyData(hwConfigImportDevices, _productService), _localeAppComponent.CurrentCulture, out var errorsDuringImport, out _);

            // A device is rejected if it has an entry in either the import errors or the rule
            // violations found when verifying the graph.
            var allErrors = CombineErrorsDuringImportWithErrorsInRules(graph, errorsDuringImport);

            var devices = graph.GetDevices().ToList();

            Dictionary<string, List<string>> properlyConfiguredDevices = new();

            foreach (HwConfigImportDevice device in hwConfigImportDevices)
            {
                string deviceType = HwConfigImportHelper.GetDeviceTypeForHwConfigImportDevice(device, _productService);
                // Graph devices are matched by the import name with its first character dropped,
                // plus the device type, so each DeviceName needs at least one character. For
                // example, an import name of "xPLC1" matches the graph device "PLC1".
                Device? graphDevice = devices.FirstOrDefault(
                    x => x.Name == device.DeviceName.Substring(1) && x.DeviceTypeId == deviceType);

                // Unmatched devices, and devices with any error entry, are left out of the result.
                if (graphDevice != null && !allErrors.ContainsKey(graphDevice))
                {
                    AddDeviceTypeAndMlfbsToDictionary(deviceType, properlyConfiguredDevices, device);
                }
            }

            return properlyConfiguredDevices;
        }

        private void AddDeviceTypeAndMlfbsToDictionary(string deviceType,
            Dictionary<string, List<string>> properlyConfiguredDevices, HwConfigImportDevice device)
        {
            var importDeviceModules = HwConfigImportHelper.GetModulesMlfbList(device, _productService);
            // Several devices of the same type share one entry, and their module lists are unioned
            // without repeats; for example, [A, B] followed by [B, C] gives [A, B, C].
            var importDeviceArticleIdList =
                properlyConfiguredDevices.TryGetValue(deviceType, out var deviceModules)
                    ? deviceModules.Union(importDeviceModules).ToList()
                    : importDeviceModules;

            properlyConfiguredDevices[deviceType] = importDeviceArticleIdList;
        }

        private PropertyGridItemNotificationObject? GetConnectionTechnology(
            PropertyGridKeyValueContainerNotificationObject propertyGridKeyValueContainer)
        {
            // Returns the first item whose setting name is ConnectionTechnology, or null if the
            // grid has none.
            return propertyGridKeyValueContainer.PropertyGridItems.FirstOrDefault(x =>
                x.SettingName == "ConnectionTechnology");
        }

        private void SetConnectionTechnologyText(PropertyGridItemNotificationObject connectionTechnology)
        {
            // The text component is resolved from the service locator here rather than passed in
            // through the constructor.
            var textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();
            string frontPlugText = textAppComponent.GetText("TiaPortalOpenness.AccessoryPage.S7400AccessoryRow.FrontPlug");

            // The text id gets the front plug text id and the description its text so the grid
            // label and tooltip agree.
            connectionTechnology.UpdateTextId("TiaPortalOpenness.AccessoryPage.S7400AccessoryRow.FrontPlug");

            connectionTechnology.Description = frontPlugText;
        }

        private Dictionary<Device, HashSet<string>> CombineErrorsDuringImportWithErrorsInRules(ISolutionGraph graph,
            Dictionary<Device, HashSet<string>> errorsDuringImport)
        {
            // Runs the rules engine over the imported graph to get the rule violations for each
            // device.
            var errorsAfterImport =
                HwConfigImportHelper.VerifyImportedGraph(graph, _rulesEngineFactory, _ruleViolationsInformationService);

            // Both sources are merged into one map keyed by device, and the caller uses only
            // whether a device has a key.
            return HwConfigImportHelper.MergeTwoDictionaryWithErrors(errorsDuringImport, errorsAfterImport);
        }

        #endregion Private Methods
    }
}
