/*
 * Adds, reuses or detaches software devices in a solution graph according to a sequence of
 * meta-info records, and collects the graph elements it touches. The public Update resets the
 * shared _changedElements list and then passes each record to the private Update. The private
 * Update chooses by software device type how the device is found or created, and how its articles,
 * user selections and connections are applied. Device creation uses factories or a helper fed with
 * graph-path option values. Those values come from the device types of the linked hardware device.
 * The private helpers append to _changedElements, so they may only run inside a public Update
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.DeviceCreation;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.ServiceLocation;


namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.Software
{
    /// <summary>
    /// Keeps no per-record state between calls except _changedElements, which every public Update
    /// call replaces.
    /// </summary>
    public class SoftwareForHardwareUpdater : ISoftwareForHardwareUpdater
    {
        #region Fields

        /// <summary>
        /// Holds the devices and connections created or removed during the current public Update
        /// call. It is null until the first call, so any private helper that appends to it fails if
        /// called before then.
        /// </summary>
        private List<GraphElement> _changedElements;
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IProductService _productService;
        private readonly IConfigurationWizardService _configurationWizardService;

        #endregion

        #region Con- & Destructors

        public SoftwareForHardwareUpdater(ISolutionGraph solutionGraph, 
                                          IProductService productService,
                                          ILocaleAppComponent localeAppComponent,
                                          IDeviceFactoryService deviceFactoryService,
                                          IConfigurationWizardService configurationWizardService)
        {
            _solutionGraph = solutionGraph;
            _productService = productService;
            _localeAppComponent = localeAppComponent;
            _deviceFactoryService = deviceFactoryService;
            _configurationWizardService = configurationWizardService;
        }

        /// <summary>
        /// Yields exactly one pair, built anew on each enumeration: the key is the option value for
        /// the "F-CPUJA" path and the value is the option value for the "F-CPUNEIN" path. It is
        /// passed unchanged to both SoftwareDeviceCreationHelper entry points.
        /// </summary>
        private static IEnumerable<KeyValuePair<KeyValuePair<string, IScalarTypeDictionary<string, object>>, KeyValuePair<string, IScalarTypeDictionary<string, object>>>> NotDowngradeAbleGraphPathValues
        {
            get
            {
                var notUpgradableItem = SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("PlantConfiguration.Software.STEP7V14.STEP7V14.STEP7F-CPUAuswahl.F-CPUJA");

                var notDowngradableItem = SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("PlantConfiguration.Software.STEP7V14.STEP7V14.STEP7F-CPUAuswahl.F-CPUNEIN");

                yield return new KeyValuePair<KeyValuePair<string, IScalarTypeDictionary<string, object>>, KeyValuePair<string, IScalarTypeDictionary<string, object>>>(notUpgradableItem, notDowngradableItem);
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Links a software device to the hardware device of the record, or unlinks the two. The
        /// choice depends only on whether the record's action is Add.
        /// </summary>
        private void CreateConnectionsForSelectedDevices(SoftwareDeviceMetaInfos softwareDeviceMetaInfo, Device softwareDevice)
        {
            // A null device leaves the graph and _changedElements untouched.
            if(null == softwareDevice)
            {
                return;
            }

            // For Add, a new connection is created, recorded as changed, given the record's
            // connection type and inserted into the graph. The software device is passed before
            // the hardware device.
            if (softwareDeviceMetaInfo.Action == SoftwareDeviceMetaInfos.Actions.Add)
            {
                var connection = SolutionFactory.CreateConnection();
                _changedElements.Add(connection);
                connection.ConnectionType = softwareDeviceMetaInfo.ConnectionType;
                ConnectionHelper.Add(_solutionGraph, connection, softwareDevice, softwareDeviceMetaInfo.HardwareDevice);
                return;
            }

            // Any action other than Add removes every connection between the two devices in either
            // direction. Outgoing connections are kept only if they target the hardware device;
            // incoming ones only if they come from it.
            var connectedConnections = ConnectionHelper.GetDirectOutgoingConnections(_solutionGraph, softwareDevice).ToList();

            connectedConnections = connectedConnections.Where(conn => (Device)conn.Target == softwareDeviceMetaInfo.HardwareDevice).ToList();


            var incomingConnections = ConnectionHelper.GetDirectIncomingConnections(_solutionGraph, softwareDevice).ToList();

            incomingConnections = incomingConnections.Where(conn => (Device)conn.Source == softwareDeviceMetaInfo.HardwareDevice).ToList();


            var connectionsToRemove = new List<Connection>();

            connectionsToRemove.AddRange(connectedConnections);
            connectionsToRemove.AddRange(incomingConnections);

            // The connections are recorded as changed before they are removed from the graph, so
            // the caller still receives them.
            _changedElements.AddRange(connectionsToRemove);

            foreach (var connection in connectionsToRemove)
            {
                ConnectionHelper.Remove(_solutionGraph, connection);                                
            }            
        }

        /// <summary>
        /// Works like CreateConnectionsForSelectedDevices, except that Add goes through a device
        /// modifier from the injected factory service.
        /// </summary>
        private void CreateConnectionsForSelectedSimaticNetSoftwareDevices(SoftwareDeviceMetaInfos softwareDeviceMetaInfo, Device softwareDevice)
        {
            if(null == softwareDevice)
            {
                return;
            }

            if (softwareDeviceMetaInfo.Action == SoftwareDeviceMetaInfos.Actions.Add)
            {                
                var deviceModifier = _deviceFactoryService.GetDeviceModifier(_solutionGraph, softwareDevice);
                // The connection is created with the fixed type "SimaticNetSoftwareIpc", and user
                // selections are created after it. Unlike the other Add branch, nothing is added
                // to _changedElements here.
                deviceModifier.CreateOutgoingConnection(softwareDeviceMetaInfo.HardwareDevice, "SimaticNetSoftwareIpc");
                deviceModifier.CreateUserSelection();
                return;
            }

            // Removal matches CreateConnectionsForSelectedDevices: both directions, filtered to
            // the record's hardware device, recorded before removal.
            var connectedConnections = ConnectionHelper.GetDirectOutgoingConnections(_solutionGraph, softwareDevice).ToList();

            connectedConnections = connectedConnections.Where(conn => (Device)conn.Target == softwareDeviceMetaInfo.HardwareDevice).ToList();


            var incomingConnections = ConnectionHelper.GetDirectIncomingConnections(_solutionGraph, softwareDevice).ToList();

            incomingConnections = incomingConnections.Where(conn => (Device)conn.Source == softwareDeviceMetaInfo.HardwareDevice).ToList();


            var connectionsToRemove = new List<Connection>();

            connectionsToRemove.AddRange(connectedConnections);
            connectionsToRemove.AddRange(incomingConnections);

            _changedElements.AddRange(connectionsToRemove);

            foreach (var connection in connectionsToRemove)
            {
                ConnectionHelper.Remove(_solutionGraph, connection);
            }
        }

        /// <summary>
        /// Returns the configuration-wizard option values a new or existing software device should
        /// receive. They are derived from the single hardware device of the record.
        /// </summary>
        private IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> CreateGraphPathValues(SoftwareDeviceMetaInfos softwareDeviceMetaInfo)
        {
            // Only the first two case groups yield values. The explicit empty group and the
            // fall-through after the switch both return an empty array, so any unlisted type id
            // also gets no values.
            switch (softwareDeviceMetaInfo.SoftwareDeviceType)
            {
                
                case "STEP7V18":
                case "STEP7V13":
                {
                    // The hardware device is wrapped in a one-element list, so the Step7 helper
                    // sees at most one controller kind.
                    return GetStep7SoftwareGraphPathValues(new List<Device> {softwareDeviceMetaInfo.HardwareDevice});
                }

                case "WinCCV18":
                case "WinCCV13":
                case "WinCCUnifiedV18":
                case "WinCCUnifiedV19":
                case "WinCCUnifiedV20":
                {
                    return GetWinCcSoftwareGraphPathValues(new List<Device> {softwareDeviceMetaInfo.HardwareDevice});
                }

                case "S7_1500_Software_Controller":
                case "SiplusRic":
                case "OpenDevelopmentKit":
                case "OpenDevelopmentKitTarget":
                case "OpenDevelopmentKitTargetBundle":
                case "FieldPgM5":
                case "FieldPgM4":
                {
                    return Array.Empty<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();
                }

            }

            // Reached for every type id not matched above.
            return Array.Empty<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();
        }

        /// <summary>
        /// Builds a new software device in the given graph together with the articles the helper
        /// returns.
        /// </summary>
        private KeyValuePair<Device, IEnumerable<IArticle>> CreateSoftwareDevice(SoftwareDeviceMetaInfos softwareDeviceMetaInfo, ISolutionGraph solutionGraph)
        {
            var graphPathValues = CreateGraphPathValues(softwareDeviceMetaInfo).ToList();

            var project = softwareDeviceMetaInfo.Project;

            // The device name is derived from the project, the software type id and the current UI
            // culture. This call uses the injected graph, while the creation call below uses the
            // graph parameter; every call site passes the same graph.
            var name = BusinessCommandHelper.CreateDeviceName(_productService,
                                                              _solutionGraph,
                                                              project,
                                                              softwareDeviceMetaInfo.SoftwareDeviceType,
                                                              _localeAppComponent.CurrentCulture);

            // Receives both the type-specific option values, which may be empty, and the fixed
            // pair from NotDowngradeAbleGraphPathValues.
            return SoftwareDeviceCreationHelper.AddNewSoftwareDevice(solutionGraph, project, name, softwareDeviceMetaInfo.SoftwareDeviceType, graphPathValues, NotDowngradeAbleGraphPathValues, _productService, _configurationWizardService);
        }

        /// <summary>
        /// Reuses the record's software device if it has one; otherwise creates a new one. Only
        /// newly created devices are recorded in _changedElements.
        /// </summary>
        private Tuple<Device, List<IArticle>> GetDeviceAndArticles(SoftwareDeviceMetaInfos softwareDeviceMetaInfo, bool softwareFromCat)
        {
            if (null != softwareDeviceMetaInfo.SoftwareDevice)
            {
                // For an existing device, articles are computed only when softwareFromCat is true.
                // The private Update passes false for the software controller type and true on its
                // default path.
                return new Tuple<Device, List<IArticle>>(softwareDeviceMetaInfo.SoftwareDevice, softwareFromCat ? GetSoftwareDevice(softwareDeviceMetaInfo, _solutionGraph).ToList() : Enumerable.Empty<IArticle>().ToList());
            }

            // The new device is recorded as changed. Its articles are copied into a list so the
            // caller can enumerate them more than once.
            var deviceAndArticles = CreateSoftwareDevice(softwareDeviceMetaInfo, _solutionGraph);
            _changedElements.Add(deviceAndArticles.Key);
            return new Tuple<Device, List<IArticle>>(deviceAndArticles.Key, deviceAndArticles.Value.ToList());
        }

        /// <summary>
        /// Returns the existing device or creates a new one with the fixed type id "FieldPgM5". The
        /// article list is always empty.
        /// </summary>
        private Tuple<Device, List<IArticle>> GetFieldPgDevice(SoftwareDeviceMetaInfos softwareDeviceMetaInfo)
        {
            if(null != softwareDeviceMetaInfo.SoftwareDevice)
            {
                return new Tuple<Device, List<IArticle>>(softwareDeviceMetaInfo.SoftwareDevice, new List<IArticle>());
            }

            // The factory is resolved through the service locator here, not through the injected
            // _deviceFactoryService.
            var deviceFactory = ServiceLocator.Current.GetInstance<IDeviceFactoryService>().GetFactory("FieldPgM5", _solutionGraph);

            var name = BusinessCommandHelper.CreateDeviceName(_productService,
                                                              _solutionGraph,
                                                              softwareDeviceMetaInfo.Project,
                                                              "FieldPgM5",
                                                              _localeAppComponent.CurrentCulture);

            var device = deviceFactory.CreateDevice(softwareDeviceMetaInfo.Project, name);
            _changedElements.Add(device);
            return new Tuple<Device, List<IArticle>>(device, new List<IArticle>());
        }

        /// <summary>
        /// Returns the record's device if set. Otherwise it creates one with the fixed type id
        /// "SiplusRic" and adds the record's Mlfb as an article.
        /// </summary>
        private Device GetOrCreateSiplusRicDevice(SoftwareDeviceMetaInfos info)
        {
            if(info.SoftwareDevice != null)
            {
                return info.SoftwareDevice;
            }

            var deviceFactory = ServiceLocator.Current.GetInstance<IDeviceFactoryService>().GetFactory("SiplusRic", _solutionGraph);

            var name = BusinessCommandHelper.CreateDeviceName(_productService,
                                                              _solutionGraph,
                                                              info.Project,
                                                              "SiplusRic",
                                                              _localeAppComponent.CurrentCulture);

            var device = deviceFactory.CreateDevice(info.Project, name);
            // The article is added through the same factory instance, after CreateDevice has run.
            deviceFactory.AddArticle(info.Mlfb);
            _changedElements.Add(device);

            return device;
        }
        /// <summary>
        /// Uses the injected factory service with the fixed type id "SimaticNetSoftware". No
        /// article is added, and the article list is always empty.
        /// </summary>
        private Tuple<Device, List<IArticle>> GetSimaticNetSoftwareDevice(SoftwareDeviceMetaInfos softwareDeviceMetaInfo)
        {
            if (null != softwareDeviceMetaInfo.SoftwareDevice)
            {
                return new Tuple<Device, List<IArticle>>(softwareDeviceMetaInfo.SoftwareDevice, new List<IArticle>());
            }

            var deviceFactory = _deviceFactoryService.GetFactory("SimaticNetSoftware", _solutionGraph);

            var name = BusinessCommandHelper.CreateDeviceName(_productService,
                                                              _solutionGraph,
                                                              softwareDeviceMetaInfo.Project,
                                                              "SimaticNetSoftware",
                                                              _localeAppComponent.CurrentCulture);

            var device = deviceFactory.CreateDevice(softwareDeviceMetaInfo.Project, name);
            _changedElements.Add(device);
            return new Tuple<Device, List<IArticle>>(device, new List<IArticle>());
        }

        /// <summary>
        /// Same pattern as GetOrCreateSiplusRicDevice, with the fixed type id
        /// "BraridexRemoteConnect". The added Mlfb is not reflected in the returned empty article
        /// list.
        /// </summary>
        private Tuple<Device, List<IArticle>> GetBraridexRemoteConnectDevice(SoftwareDeviceMetaInfos softwareDeviceMetaInfo)
        {
            if (null != softwareDeviceMetaInfo.SoftwareDevice)
            {
                return new Tuple<Device, List<IArticle>>(softwareDeviceMetaInfo.SoftwareDevice, new List<IArticle>());
            }

            var deviceFactory = ServiceLocator.Current.GetInstance<IDeviceFactoryService>().GetFactory("BraridexRemoteConnect", _solutionGraph);

            var name = BusinessCommandHelper.CreateDeviceName(_productService,
                                                              _solutionGraph,
                                                              softwareDeviceMetaInfo.Project,
                                                              "BraridexRemoteConnect",
                                                              _localeAppComponent.CurrentCulture);

            var device = deviceFactory.CreateDevice(softwareDeviceMetaInfo.Project, name);

            // The record's Mlfb is added through the factory after the device has been created.
            deviceFactory.AddArticle(softwareDeviceMetaInfo.Mlfb);

            _changedElements.Add(device);
            return new Tuple<Device, List<IArticle>>(device, new List<IArticle>());
        }

        /// <summary>
        /// Computes articles for an already existing software device of the record, using the
        /// record's option values.
        /// </summary>
        private IEnumerable<IArticle> GetSoftwareDevice(SoftwareDeviceMetaInfos softwareDeviceMetaInfo, ISolutionGraph solutionGraph)
        {
            var graphPathValues = CreateGraphPathValues(softwareDeviceMetaInfo).ToList();

            // If there are no option values, the helper is not called and no articles result. This
            // covers every type id outside the two case groups.
            if (!graphPathValues.Any())
            {
                return Array.Empty<IArticle>();
            }

            return SoftwareDeviceCreationHelper.AddToExistingSoftwareDevice(solutionGraph, softwareDeviceMetaInfo.SoftwareDevice, graphPathValues, NotDowngradeAbleGraphPathValues, _productService, _configurationWizardService);
        }

        /// <summary>
        /// Collects one option value per controller kind present among the devices, plus exactly
        /// one of the two F-CPU values. For example, a single "S7_1200" device whose Failsafe
        /// property is truthy yields "Controller-1200" followed by "F-CPUJA".
        /// </summary>
        private static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetStep7SoftwareGraphPathValues(IEnumerable<Device> devices)
        {
            var deviceList = devices.ToList();
            var retValueList = new List<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();

            // The device list is materialized once, and each filter is a deferred query evaluated
            // by its Any() check below. "S7_1500" and "S7_1500_Drive_Controller" both map to the
            // same option.
            var plcs_1500 = deviceList.Where(device => (device.DeviceTypeId == "S7_1500" || device.DeviceTypeId == "S7_1500_Drive_Controller"));
            var plcs_1200 = deviceList.Where(device => device.DeviceTypeId == "S7_1200");
            var plcs_300 = deviceList.Where(device => device.DeviceTypeId == "S7_300");
            var plcs_400 = deviceList.Where(device => device.DeviceTypeId == "S7_400");
            var softwarePlcs = deviceList.Where(device => device.DeviceTypeId == "S7_1500_Software_Controller");
            // Failsafe is decided per device from its "Failsafe" property, independently of the
            // controller kind.
            var failsafes = deviceList.Where(device => device["Failsafe"].IsTruthy());

            if (plcs_1500.Any())
            {
                retValueList.Add(SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("ConfigurationWizard.Software.STEP7V13.STEP7V13.STEP7CPUTypauswahl.Controller-1500"));
            }

            if (plcs_1200.Any())
            {
                retValueList.Add(SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("ConfigurationWizard.Software.STEP7V13.STEP7V13.STEP7CPUTypauswahl.Controller-1200"));
            }

            if (plcs_300.Any())
            {
                retValueList.Add(SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("ConfigurationWizard.Software.STEP7V13.STEP7V13.STEP7CPUTypauswahl.Controller-300"));
            }

            if (plcs_400.Any())
            {
                retValueList.Add(SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("ConfigurationWizard.Software.STEP7V13.STEP7V13.STEP7CPUTypauswahl.Controller-400"));
            }

            if (softwarePlcs.Any())
            {
                retValueList.Add(SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("ConfigurationWizard.Software.STEP7V13.STEP7CPUTypauswahl.Controller-1500SW"));
            }

            // One of the two values is always added. The result is therefore never empty, even
            // when no controller kind matches.
            if (failsafes.Any())
            {
                retValueList.Add(SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("PlantConfiguration.Software.STEP7V14.STEP7V14.STEP7F-CPUAuswahl.F-CPUJA"));
            }
            else
            {
                retValueList.Add(SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("PlantConfiguration.Software.STEP7V14.STEP7V14.STEP7F-CPUAuswahl.F-CPUNEIN"));
            }

            return retValueList;
        }

        /// <summary>
        /// Collects panel-type option values for the devices, plus a fixed option that is always
        /// appended last. For example, a single "MobilePanel" device yields "ComfortPanels"
        /// followed by "ES".
        /// </summary>
        private IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetWinCcSoftwareGraphPathValues(IEnumerable<Device> devices)
        {
            var deviceList = devices.ToList();
            var retValueList = new List<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();

            var basicPanels = deviceList.Where(device => device.DeviceTypeId == "BasicPanel");
            var basicPanels2ndGen = deviceList.Where(device => device.DeviceTypeId == "BasicPanel2nd");
            var comfortPanels = deviceList.Where(device => device.DeviceTypeId == "ComfortPanel");
            var mobilePanels = deviceList.Where(device => device.DeviceTypeId == "MobilePanel");
            var mobilePanels2ndGen = deviceList.Where(device => device.DeviceTypeId == "MobilePanel2nd");
            // PC devices are recognized through the product service rather than by a fixed type
            // id.
            var pcDevices = deviceList.Where(device => _productService.IsConfigurableIpcDeviceType(device.DeviceTypeId));

            if (basicPanels.Any())
            {
                retValueList.Add(SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCHMITypen.BasicPanels"));
            }

            if (basicPanels2ndGen.Any())
            {
                retValueList.Add(SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCHMITypen.BasicPanels2ndGen"));
            }

            // Comfort panels and first-generation mobile panels share one option, so it is added
            // at most once even if both are present.
            if (comfortPanels.Any() || mobilePanels.Any())
            {
                retValueList.Add(SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCHMITypen.ComfortPanels"));
            }

            if (mobilePanels2ndGen.Any())
            {
                retValueList.Add(SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCHMITypen.MobilePanels2ndGen"));
            }

            if (pcDevices.Any())
            {
                retValueList.Add(SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("ConfigurationWizard.Software.WinCCV13.Pcscada"));
            }

            // Added unconditionally, so the list is never empty and an existing device always
            // passes the check in GetSoftwareDevice.
            retValueList.Add(SoftwareDeviceCreationHelper.CreateGraphPathValueForListOptionValue("ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCESRTOptionen.ES"));

            return retValueList;
        }

        /// <summary>
        /// Rewrites the "UserSelections" property of a software controller device. It sets the IPC
        /// association from the record's action and fills in default type and delivery type when
        /// they are missing.
        /// </summary>
        private void SetUserSelections(SoftwareDeviceMetaInfos info, Device softwareDevice)
        {
            // Existing selections are read as key/value pairs; the supplied delegate returns an
            // empty array as the fallback.
            var userSelectionItems = UserSelectionPersistenceHelper.GetUserSelections(softwareDevice, _ => Array.Empty<KeyValuePair<string, string>>(), "UserSelections").ToList();

            // Both IPC keys are stripped first, so the values written below replace the stored
            // ones instead of duplicating them.
            userSelectionItems = userSelectionItems.Where(item => item.Key != "SoftwareControllerConfigurator.MainPage.AssociateWithIpc").ToList();
            userSelectionItems = userSelectionItems.Where(item => item.Key != "SoftwareControllerConfigurator.MainPage.ExistingIpc").ToList();

            // AssociateWithIpc is stored as bool.TrueString for Add and bool.FalseString for any
            // other action. The ExistingIpc key is written only for Add, carrying the hardware
            // device id.
            var associateWithIpc = info.Action == SoftwareDeviceMetaInfos.Actions.Add ? bool.TrueString : bool.FalseString;
            userSelectionItems.Add(new KeyValuePair<string, string>("SoftwareControllerConfigurator.MainPage.AssociateWithIpc", associateWithIpc));

            if (info.Action == SoftwareDeviceMetaInfos.Actions.Add)
            {
                userSelectionItems.Add(new KeyValuePair<string, string>("SoftwareControllerConfigurator.MainPage.ExistingIpc", info.HardwareDevice.Id));
            }

            // Defaults are applied only when both keys are absent. If just one of them is stored,
            // neither is added.
            if (userSelectionItems.All(item => item.Key != "SoftwareControllerConfigurator.MainPage.Type")
                && userSelectionItems.All(item => item.Key != "SoftwareControllerConfigurator.MainPage.DeliveryType"))
            {
                // The first controller type returned for an empty filter becomes the default type,
                // and the first delivery type for that type becomes the default delivery type.
                // With an empty source, FirstOrDefault yields null for either value.
                var standardValue = SoftwareControllerConfigurationHelper.GetSoftwareControllerTypes(string.Empty, _productService).FirstOrDefault();
                userSelectionItems.Add(new KeyValuePair<string, string>("SoftwareControllerConfigurator.MainPage.Type", standardValue));
                var deliveryTypeStandardValue = SoftwareControllerConfigurationHelper.GetDeliveryTypes(standardValue, _productService).FirstOrDefault();
                userSelectionItems.Add(new KeyValuePair<string, string>("SoftwareControllerConfigurator.MainPage.DeliveryType", deliveryTypeStandardValue));
            }

            // The full list is formatted and written back, replacing the property's previous
            // contents.
            var formattedUserSelections = UserSelectionPersistenceHelper.GetFormattedUserSelections(userSelectionItems);
            UserSelectionPersistenceHelper.SetUserSelectionsProperty(softwareDevice, formattedUserSelections);
        }


        /// <summary>
        /// Handles one record and returns the software device it found or created. The five listed
        /// type ids each use their own path; every other type id takes the generic article-based
        /// path below the switch.
        /// </summary>
        private Device Update(SoftwareDeviceMetaInfos softwareDeviceMetaInfo)
        {
            switch (softwareDeviceMetaInfo.SoftwareDeviceType)
            {
                // The software controller takes no articles and no connections; only its stored
                // user selections are updated.
                case "S7_1500_Software_Controller":
                    var softwareControllerDevice = GetDeviceAndArticles(softwareDeviceMetaInfo, false);
                    SetUserSelections(softwareDeviceMetaInfo, softwareControllerDevice.Item1);
                    return softwareControllerDevice.Item1;

                // Uses its own connection logic, which creates connections through a device
                // modifier.
                case "SimaticNetSoftware":
                    var simaticNetDevice = GetSimaticNetSoftwareDevice(softwareDeviceMetaInfo);
                    CreateConnectionsForSelectedSimaticNetSoftwareDevices(softwareDeviceMetaInfo, simaticNetDevice.Item1);                    
                    return simaticNetDevice.Item1;

                case "FieldPgM5":
                    var fieldPgDevice = GetFieldPgDevice(softwareDeviceMetaInfo);
                    CreateConnectionsForSelectedDevices(softwareDeviceMetaInfo, fieldPgDevice.Item1);
                    return fieldPgDevice.Item1;

                case "BraridexRemoteConnect":
                    var deviceAndArticles = GetBraridexRemoteConnectDevice(softwareDeviceMetaInfo);
                    CreateConnectionsForSelectedDevices(softwareDeviceMetaInfo, deviceAndArticles.Item1);
                    return deviceAndArticles.Item1;
                
                case "SiplusRic":
                    var device = GetOrCreateSiplusRicDevice(softwareDeviceMetaInfo);
                    CreateConnectionsForSelectedDevices(softwareDeviceMetaInfo, device);
                    return device;
            }

            // Generic path: for an existing device, articles are derived from the option values;
            // for a new device, the creation helper returns them.
            var deviceAndArticlesOv = GetDeviceAndArticles(softwareDeviceMetaInfo, true);
            var articles = deviceAndArticlesOv.Item2;

            var newDevice = deviceAndArticlesOv.Item1;
            // Articles are updated by Mlfb even when the list is empty.
            UpdateArticlesHelper.UpdateArticles(_solutionGraph, _productService, newDevice, articles.Select(article => article.Mlfb));
            
            // Connections are handled after the articles, using the same Add-or-remove rule as the
            // specific paths.
            CreateConnectionsForSelectedDevices(softwareDeviceMetaInfo, newDevice);

            return newDevice;
        }

        /// <summary>
        /// Processes the records in order and returns every graph element created or removed during
        /// this call.
        /// </summary>
        public IEnumerable<GraphElement> Update(IEnumerable<SoftwareDeviceMetaInfos> metaInfos)
        {
            // A fresh list each call means the result covers only this call's changes. The private
            // helpers depend on this list being set.
            _changedElements = new List<GraphElement>();

            var newDevices = new List<Device>();

            foreach (var metaInfo in metaInfos)
            {
                newDevices.Add(Update(metaInfo));

                // A combined record triggers a second Update after the first one. That second
                // Update uses the device just returned as its hardware device.
                if (metaInfo is SoftwareAndHardwareDevicesMetaInfos)
                {
                    var softwareAndHardwareDevicesMetaInfos = metaInfo as SoftwareAndHardwareDevicesMetaInfos;

                    // Last() is the device returned by the Update call just above, because
                    // newDevices is appended once per Update.
                    var newHardwareDevice = newDevices.Last();

                    // The derived record carries the combined record's project and action, its
                    // NewHardwareDeviceType as software type, a null software device and the
                    // dedicated connection type. With a null software device, the type's creation
                    // path always creates a new device.
                    var metaInf = new SoftwareDeviceMetaInfos(softwareAndHardwareDevicesMetaInfos.Project, newHardwareDevice, softwareAndHardwareDevicesMetaInfos.NewHardwareDeviceType, null, softwareAndHardwareDevicesMetaInfos.Action, softwareAndHardwareDevicesMetaInfos.ConnectionTypeSoftwareDeviceToNewHardwareDevice);
                    newDevices.Add(Update(metaInf));
                }
            }

            // Returns the field itself; the next public Update call replaces the field but leaves
            // this list as it is.
            return _changedElements;
        }

        #endregion
    }
}
