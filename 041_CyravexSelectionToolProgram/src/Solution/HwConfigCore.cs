/*
 * Backs the hardware-configuration export and accessory import commands of a selection tool that
 * works on a solution graph. For export, OnHwConfigExportCanExecute gates the command.
 * GetDeviceAndNetwork then finds the target device or network from the argument, the business
 * selection state or a remembered identifiable, and validates it through
 * GetCanExportHwConfigError. ExecuteExport asks the engineering-system question through
 * CheckEngineeringSystem, calls the export service and raises a foreign-product dialog; the answer
 * reaches the export call through a messenger subscription and a field that is cleared afterwards.
 * For import, OnAccessoryImportResult builds a subgraph, merges it into the main graph inside a
 * change-tracking transaction, fires rules and commits or rolls back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.Prism.SelectionTool.Models;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.Rule;
using Cyravex.SelectionTool.Platform.HwConfig;
using Cyravex.SelectionTool.Platform.HwConfig.Export;
using Cyravex.SelectionTool.Platform.HwConfig.Import;
using Cyravex.Text;
using Cyravex.Transaction;
using DeviceExtensions = Cyravex.Business.SelectionTool.Model.Extensions.DeviceExtensions;
using NetworkHelper = Cyravex.Business.SelectionTool.Model.Network.NetworkHelper;
using Network = Cyravex.Business.SelectionTool.Model.Network.Network;
using NetworkInterface = Cyravex.Business.SelectionTool.Model.Network.NetworkInterface;

namespace Cyravex.SelectionTool.Program.Solution
{
    /// <summary>
    /// Keeps per-operation state in three mutable fields, so one export or import affects the next
    /// only through the file name, the engineering-system answer and the remembered target.
    /// </summary>
    public class HwConfigCore
    {
        /// <summary>
        /// Its manager wraps the import merge in a transaction named Import.Accessory, which is
        /// committed only after rules fire successfully.
        /// </summary>
        private readonly IChangeTrackingService _changeTracking;
        private readonly IDialogService _dialogService;
        private readonly ISolutionGraph _graph;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IMessenger _messenger;
        private readonly IProductService _productService;
        /// <summary>
        /// Its ConstraintViolations list is read to block export of a device or master that has
        /// Error-type violations.
        /// </summary>
        private readonly IRulesEngine _rulesEngine;
        private readonly ISolutionGraphAppComponent _solutionGraphAppComponent;
        /// <summary>
        /// Used during import to verify the imported subgraph on its own, separately from
        /// _rulesEngine.
        /// </summary>
        private readonly IRulesEngineFactory _rulesEngineFactory;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IStatisticsService _statisticsService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IHwConfigImportService _hwConfigImportService;
        private readonly IAppAssemblyService _appAssemblyService;
        private readonly IHwConfigExportService _hwConfigExportService;
        private readonly IRuleViolationsInformationService _ruleViolationsInformationService;

        /// <summary>
        /// Set to the device's name when a supported device enters the device branch of
        /// GetCanExportHwConfigError, and passed to the import service as the file name; it stays
        /// null until then.
        /// </summary>
        private string _hwConfigFileName;
        /// <summary>
        /// Receives the engineering-system choice from the messenger while CheckEngineeringSystem
        /// holds the subscription. ExecuteExport passes it to the export service and resets it to
        /// an empty string on success and on failure, so one answer serves one export only; before
        /// the first reset it is null.
        /// </summary>
        private string _hwConfigIntegrationEngineeringSystemResult;
        /// <summary>
        /// Fallback export target when there is no business selection state; OnBusinessStateChanged
        /// clears it, and OnHwConfigExportCanExecute treats a non-null value as enough to enable
        /// export.
        /// </summary>
        private Identifiable? _techSelectedIdentifiable;

        /// <summary>
        /// Only stores the services; the engineering-system handler is subscribed later by
        /// CheckEngineeringSystem, not here.
        /// </summary>
        public HwConfigCore(ISolutionGraph graph, IProductService productService, IRulesEngine rulesEngine, IStateMachineClientBusiness stateMachineClientBusiness,
            ITextAppComponent textAppComponent, IDialogService dialogService, IStateMachineClientApplication stateMachineClientApplication,
            ILocaleAppComponent localeAppComponent, IStatisticsService statisticsService, IMessenger messenger, IChangeTrackingService changeTracking,
            ISolutionGraphAppComponent solutionGraphAppComponent, IRulesEngineFactory rulesEngineFactory, IHwConfigImportService hwConfigImportService,
            IAppAssemblyService appAssemblyService, IHwConfigExportService hwConfigExportService, IRuleViolationsInformationService ruleViolationsInformationService)
        {
            _graph = graph;
            _productService = productService;
            _rulesEngine = rulesEngine;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _textAppComponent = textAppComponent;
            _dialogService = dialogService;
            _stateMachineClientApplication = stateMachineClientApplication;
            _localeAppComponent = localeAppComponent;
            _statisticsService = statisticsService;
            _messenger = messenger;
            _changeTracking = changeTracking;
            _solutionGraphAppComponent = solutionGraphAppComponent;
            _rulesEngineFactory = rulesEngineFactory;
            _hwConfigImportService = hwConfigImportService;
            _appAssemblyService = appAssemblyService;
            _hwConfigExportService = hwConfigExportService;
            _ruleViolationsInformationService = ruleViolationsInformationService;
        }

        /// <summary>
        /// Returns the name stored by export validation; null until a supported device has been
        /// validated.
        /// </summary>
        public string GetHwConfigFileName() => _hwConfigFileName;

        /// <summary>
        /// Decides whether the user must choose how ET200_SP devices are integrated into the
        /// engineering system. It subscribes the result handler first, so a result message
        /// delivered while the dialog runs lands in _hwConfigIntegrationEngineeringSystemResult,
        /// then either processes a dialog state message or unsubscribes. The dialog is raised only
        /// when a relevant ET200_SP has IntegrationToEngineeringSystem set to NoChoice or
        /// IntegrationOverTiaPortalNativeOrHsp. A network argument takes precedence; the device is
        /// used only when the network is null.
        /// </summary>
        private void CheckEngineeringSystem(Network? netWork, Device? device)
        {
            // Validate engineering system
            _messenger.Subscribe<HwConfigIntegrationEngineeringSystemResultTechMessage>(GetHwConfigIntegrationEngineeringSystemResult);

            if (netWork != null)
            {
                // Only ET200_SP devices on the network count; a network without any gets no
                // dialog.
                var connectedDevices = NetworkHelper.GetConnectedDevices(_graph, netWork).Where(dev => dev.DeviceTypeId == "ET200_SP").ToList();

                if (!connectedDevices.Any())
                {
                    _messenger.Unsubscribe<HwConfigIntegrationEngineeringSystemResultTechMessage>(GetHwConfigIntegrationEngineeringSystemResult);
                }
                else if (connectedDevices.Any(dev => dev["IntegrationToEngineeringSystem"] as string == "NoChoice" ||
                                                     dev["IntegrationToEngineeringSystem"] as string == "IntegrationOverTiaPortalNativeOrHsp"))
                {
                    // The whole ET200_SP list goes to the dialog as AdditionalInformation,
                    // including devices that already hold another value, as long as one of them
                    // needs a choice.
                    var stateMessage = new DialogModuleSelectedTechMessage(this, "HwConfigIntegrationEngineeringSystem",
                        (_stateMachineClientApplication.GetCurrentState() as ApplicationModuleSelectedState)?.AppModule, "Project",
                        new Project(""))
                    {
                        AdditionalInformation = connectedDevices
                    };
                    _stateMachineClientApplication.Process(stateMessage);
                }
                else
                {
                    _messenger.Unsubscribe<HwConfigIntegrationEngineeringSystemResultTechMessage>(GetHwConfigIntegrationEngineeringSystemResult);
                }
            }
            else if (device != null)
            {
                // A device is examined through every network it is attached to; a device with no
                // network is examined alone in the else branch.
                var selectedNetworks = DeviceExtensions.GetNetworks(device, _graph).ToList();

                if (selectedNetworks.Any())
                {
                    // Networks without ET200_SP devices are skipped. The first network whose
                    // ET200_SP devices need no choice ends the method, so later networks are not
                    // examined. A network that needs a choice raises a dialog and the loop
                    // continues. Example: networks A (no ET200_SP), B (ET200_SP with another
                    // value), C (NoChoice) give no dialog, because B returns first.
                    foreach (var network in selectedNetworks)
                    {
                        var connectedDevices = NetworkHelper.GetConnectedDevices(_graph, network).Where(dev => dev.DeviceTypeId == "ET200_SP").ToList();

                        if (connectedDevices.Any())
                        {
                            if (connectedDevices.Any(dev => dev["IntegrationToEngineeringSystem"] as string == "NoChoice" ||
                                                            dev["IntegrationToEngineeringSystem"] as string == "IntegrationOverTiaPortalNativeOrHsp"))
                            {
                                var stateMessage = new DialogModuleSelectedTechMessage(this, "HwConfigIntegrationEngineeringSystem",
                                    (_stateMachineClientApplication.GetCurrentState() as ApplicationModuleSelectedState)?.AppModule, "Project",
                                    new Project(""))
                                {
                                    AdditionalInformation = connectedDevices
                                };
                                _stateMachineClientApplication.Process(stateMessage);
                            }
                            else
                            {
                                _messenger.Unsubscribe<HwConfigIntegrationEngineeringSystemResultTechMessage>(GetHwConfigIntegrationEngineeringSystemResult);
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Without networks only the device itself can be an ET200_SP; any other type
                    // needs no choice.
                    if (device.DeviceTypeId != "ET200_SP")
                    {
                        _messenger.Unsubscribe<HwConfigIntegrationEngineeringSystemResultTechMessage>(GetHwConfigIntegrationEngineeringSystemResult);
                        return;
                    }

                    if (device.DeviceTypeId == "ET200_SP")
                    {
                        // An unconnected ET200_SP with neither of these two values returns here
                        // without a dialog. Either value falls through to the dialog below with
                        // the device itself as the additional information.
                        if (device["IntegrationToEngineeringSystem"] as string != "NoChoice" &&
                            device["IntegrationToEngineeringSystem"] as string != "IntegrationOverTiaPortalNativeOrHsp")
                        {
                            _messenger.Unsubscribe<HwConfigIntegrationEngineeringSystemResultTechMessage>(GetHwConfigIntegrationEngineeringSystemResult);
                            return;
                        }
                    }

                    // Here the single device, not a list, is sent as AdditionalInformation.
                    var stateMessage = new DialogModuleSelectedTechMessage(this, "HwConfigIntegrationEngineeringSystem",
                        (_stateMachineClientApplication.GetCurrentState() as ApplicationModuleSelectedState)?.AppModule, "Project",
                        new Project(""))
                    {
                        AdditionalInformation = device
                    };
                    _stateMachineClientApplication.Process(stateMessage);
                }

                // Reached after the network loop or the single-device dialog; removing the handler
                // stops later result messages from overwriting the field.
                _messenger.Unsubscribe<HwConfigIntegrationEngineeringSystemResultTechMessage>(GetHwConfigIntegrationEngineeringSystemResult);
            }
        }

        /// <summary>
        /// Returns a text id for the first reason export is refused, or null when export is
        /// allowed. With a network, the checks run in this order: the network is Profibus, a master
        /// exists, the master has no Error-type violation, the master's type is supported, and no
        /// SizerDriveSystem is connected. Without a network, the device is checked for support,
        /// then for a master or a plugged CPU, and last for its own Error-type violations. A master
        /// problem is therefore reported before a rule error.
        /// </summary>
        private string? GetCanExportHwConfigError(Device device, Network? network)
        {
            if (network != null)
            {
                if (network.NetworkType != "Profibus")
                {
                    return "HwConfig.ExportMessageNetworkTypeNotSupported";
                }

                // Only the first master returned is checked; any further masters on the network
                // are ignored.
                var masterDevice = NetworkHelper.GetMasterDevices(_graph, _productService, network, device).FirstOrDefault();

                if (masterDevice == null)
                {
                    return "HwConfig.ExportMessageNoMaster";
                }

                // A violation counts only if its RuleType is Error and its Object is this exact
                // master; other rule types do not block export.
                if (_rulesEngine.ConstraintViolations.Any(rule => rule.RuleType == "Error" && rule.Object as Device == masterDevice))
                {
                    return "HwConfig.ExportMessageMasterWithErrors";
                }

                if (!HwConfigConstants.IsSupportedDeviceType(masterDevice, _productService, _graph))
                {
                    return "HwConfig.ExportMessageMasterNotSupported";
                }

                if (NetworkHelper.GetConnectedDevices(_graph, network).Any(cDevice => cDevice.DeviceTypeId == "SizerDriveSystem"))
                {
                    return "HwConfig.ExportMessageDeviceNotSupported.Sizer";
                }
            }
            else if (HwConfigConstants.IsSupportedDeviceType(device, _productService, _graph))
            {
                // Side effect: the name of a supported device becomes the file name used by
                // import, even if a later check here returns an error.
                _hwConfigFileName = device.Name;

                var selectedNetworks = DeviceExtensions.GetNetworks(device, _graph).ToList();

                if (selectedNetworks.Any())
                {
                    // With networks, the device needs at least one network that gives it a usable
                    // master or controller; GetHasMasterDeviceError decides this.
                    var error = GetHasMasterDeviceError(device, selectedNetworks);

                    if (error != null)
                    {
                        return error;
                    }
                }
                else if (!SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Cpu", _graph, _productService).Any())
                {
                    if (_productService.GetDeviceFamily(device.DeviceTypeId)!.Name == "IoSystems")
                    {
                        return "HwConfig.ExportMessageDeviceNotConnected";
                    }

                    return "HwConfig.ExportMessageNoMaster";
                }

                if (_rulesEngine.ConstraintViolations.Any(rule => rule.RuleType == "Error" && rule.Object as Device == device))
                {
                    return "HwConfig.ExportMessageDeviceWithErrors";
                }
            }
            else
            {
                // An unsupported device is reported as not supported, with a separate text for
                // SizerDriveSystem.
                if (!HwConfigConstants.IsSupportedDeviceType(device, _productService, _graph))
                {
                    if (device.DeviceTypeId == "SizerDriveSystem")
                    {
                        return "HwConfig.ExportMessageDeviceNotSupported.Sizer";
                    }

                    return "HwConfig.ExportMessageDeviceNotSupported";
                }

                return "HwConfig.ExportMessageNoMaster";
            }

            return null;
        }

        /// <summary>
        /// Returns null as soon as one network gives the device a supported Profibus master or a
        /// supported Ethernet IO controller, or shows it as the controller of another device on
        /// that Ethernet. A failure only records an error and moves on, so the result comes from
        /// the last failing network. Other network types leave the error unchanged, so a list of
        /// only such networks returns null. Example: Ethernet with an unsupported controller, then
        /// Profibus without master, yields HwConfig.ExportMessageNoMaster.
        /// </summary>
        private string? GetHasMasterDeviceError(Device device, IEnumerable<Network> networksForDevice)
        {
            string? error = null;

            foreach (var network in networksForDevice)
            {
                if (network.NetworkType == "Profibus")
                {
                    var masterDevice = NetworkHelper.GetMasterDevices(_graph, _productService, network, device).FirstOrDefault();

                    if (masterDevice == null)
                    {
                        error = "HwConfig.ExportMessageNoMaster";
                        continue;
                    }

                    if (!HwConfigConstants.IsSupportedDeviceType(masterDevice, _productService, _graph))
                    {
                        error = "HwConfig.ExportMessageMasterNotSupported";
                        continue;
                    }

                    return null;
                }

                if (network.NetworkType == "Ethernet")
                {
                    var currentIoController = IoControllerHelper.GetCurrentIoController(_graph, _productService, device);

                    // If any device on this network has this device as its current IO controller,
                    // the device is itself the controller and needs no master.
                    if (NetworkHelper.GetConnectedDevices(_graph, network).Any(d => IoControllerHelper.GetCurrentIoController(_graph, _productService, d) == device))
                    {
                        return null;
                    }

                    if (currentIoController != null)
                    {
                        if (!HwConfigConstants.IsSupportedDeviceType(currentIoController, _productService, _graph))
                        {
                            error = "HwConfig.ExportMessageMasterNotSupported";
                            continue;
                        }

                        return null;
                    }

                    // The device has no controller and controls no other device, so this is
                    // recorded as a missing master and the loop goes on.
                    error = "HwConfig.ExportMessageNoMaster";
                }
            }

            return error;
        }

        /// <summary>
        /// Messenger callback, active only between the Subscribe and Unsubscribe calls in
        /// CheckEngineeringSystem; it just stores the answer, so the latest message received wins.
        /// </summary>
        private void GetHwConfigIntegrationEngineeringSystemResult(
            HwConfigIntegrationEngineeringSystemResultTechMessage message)
        {
            _hwConfigIntegrationEngineeringSystemResult = message.EngineeringSystemResult;
        }

        /// <summary>
        /// Unsubscribes itself first, so it runs once per subscription, then imports the devices
        /// and property data into a separate subgraph. When that subgraph's project holds devices,
        /// it verifies the subgraph, reports problems, merges it into the main graph inside a
        /// transaction, fires rules, and commits or rolls back. If the import throws, it shows an
        /// error box, logs the exception and ends without touching the main graph.
        /// </summary>
        internal void OnAccessoryImportResult(HwConfigAccessoryImportResultTechMessage hwConfigAccessoryImportResultTechMessage)
        {
            _messenger.Unsubscribe<HwConfigAccessoryImportResultTechMessage>(OnAccessoryImportResult);
            var intFromImportedHwConfig = new Dictionary<Device, HashSet<string>>();
            IEnumerable<string> allErrors = new List<string>();

            ISolutionGraph? subgraph = null;
            try
            {
                // The service fills two out values: per-device sets of strings, later merged with
                // verification errors and shown by the summary box, and a list of error lines. The
                // file name comes from _hwConfigFileName, which this class assigns only during
                // export validation.
                subgraph = _hwConfigImportService.Import(_hwConfigFileName, hwConfigAccessoryImportResultTechMessage.HwConfigImportDevices,
                    hwConfigAccessoryImportResultTechMessage.ImportPropertyDataList, _localeAppComponent.CurrentCulture,
                    out intFromImportedHwConfig, out allErrors);

                // Every article in the imported subgraph is marked as ordered before the merge.
                subgraph.GetIdentifiables<Article>().ToList().ForEach(a => a.IsOrder = true);
            }
            catch (Exception ex)
            {
                _dialogService.ShowMessageBox(null, _textAppComponent.GetText("HwConfig.Error.Text"),
                    _textAppComponent.GetText("HwConfig.Error.Title"), MessageBoxButton.OK, MessageBoxImage.Error);
                GLog.Error(_hwConfigImportService, ex);
            }

            // Null only when Import threw; the error box has already been shown.
            if (subgraph == null) return;

            // The first project under the subgraph's solution is merged under the main solution
            // and announced afterwards; a subgraph without one throws instead of returning.
            var subgraphProject = ProjectHelper.GetProjects(subgraph, (Project)subgraph.GetSolution()).FirstOrDefault();
            if (subgraphProject == null)
            {
                throw new SolutionGraphAppComponentException("subgraph has no root node");
            }

            if (subgraph.GetDevices(subgraphProject).Any())
            {
                // Verification runs on the subgraph alone, with a rules engine from the factory,
                // before the main graph changes. Its per-device errors are merged into the
                // dictionary that the final summary box shows.
                var importedErrorsDic = HwConfigImportHelper.VerifyImportedGraph(subgraph,
                    _rulesEngineFactory, _ruleViolationsInformationService);
                intFromImportedHwConfig = HwConfigImportHelper.MergeTwoDictionaryWithErrors(
                    intFromImportedHwConfig, importedErrorsDic);

                if (!subgraph.GetIdentifiables().Any())
                {
                    HwConfigImportHelper.DisplayMessageBoxAfterImport(subgraph, intFromImportedHwConfig,
                        _dialogService, _textAppComponent, _appAssemblyService);
                }

                // All import error lines go into one warning box, each on its own line, followed
                // by every GSD file name the product service returns. Example: two errors give the
                // heading, error 1, error 2, a blank line, the GSD heading and the file list.
                var errorLogs = allErrors.ToList();
                if (errorLogs.Count > 0)
                {
                    var errors = new StringBuilder();
                    var allGsdFiles = new StringBuilder();

                    foreach (string error in errorLogs)
                    {
                        errors.Append(Environment.NewLine + error);
                    }

                    foreach (var gsdfile in HwConfigImportHelper.GetAllGsdFiles(_productService))
                    {
                        allGsdFiles.Append(Environment.NewLine + gsdfile);
                    }

                    _dialogService.ShowMessageBox(null, _textAppComponent.GetText("HwConfig.ImportMessage.ErrorText") +
                                                        errors + Environment.NewLine + Environment.NewLine +
                                                        _textAppComponent.GetText("HwConfig.ImportMessage.ErrorTextCurrentGsd") +
                                                        allGsdFiles,
                        _textAppComponent.GetText("HwConfig.ImportMessage.Title"),
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                }

                // Everything from here until Commit belongs to one transaction; on rule failure
                // the solution graph component rolls it back and nothing is committed.
                _changeTracking.Manager.Transaction.Begin("Import.Accessory");
                _graph.AddSubGraphToNodeByReplacingSourceNode(subgraph,
                    subgraphProject, _graph.GetSolution());

                // The context carries the SGA.AccessoryImport text id and a project-created
                // message, and is passed to Commit on success.
                var transactionContext = new TransactionContext(TextId.Accessory.Import,
                            new ProjectCreatedMessage(this, subgraphProject), null);

                // Each Connection association in the subgraph is recreated as an edge in the main
                // graph.
                var networksToConnectDirectlyToSolution = subgraph.GetIdentifiableAssociations<Connection>()
                    .ToList();
                if (networksToConnectDirectlyToSolution.Any())
                {
                    foreach (var connection in networksToConnectDirectlyToSolution)
                    {
                        _graph.AddEdge(connection);
                    }
                }

                // Networks are also added as children of the main solution node.
                ConnectNetworksDirectlyToSolution(subgraph);

                // Rules fire on the project and every imported device. On failure the transaction
                // is rolled back, and nothing is committed, published or recorded in statistics.
                var ruleIdetifiables = subgraph.GetIdentifiables<Device>();
                var objectsToRules = new List<Identifiable> { subgraphProject }.Concat(ruleIdetifiables);

                if (!_solutionGraphAppComponent.TryFireAllRules(objectsToRules.ToArray()))
                {
                    GLog.Error("FireAllRules failed");
                    _solutionGraphAppComponent.RollbackTransaction();
                    return;
                }

                // Success order: send the project's constraint violations, commit, publish
                // ProjectCreatedMessage only after the commit, then show the import summary.
                _solutionGraphAppComponent.SendRuleConstraintViolations(true, subgraphProject);
                _changeTracking.Manager.Commit(transactionContext);
                _messenger.Publish<IdentifiableMessage>(new ProjectCreatedMessage(this, subgraphProject));
                HwConfigImportHelper.DisplayMessageBoxAfterImport(subgraph, intFromImportedHwConfig,
                    _dialogService, _textAppComponent, _appAssemblyService);

                // Statistics map each imported DeviceTypeId to its count as a string. For example,
                // three ET200_SP devices and one SizerDriveSystem give ET200_SP to "3" and
                // SizerDriveSystem to "1". RecordAsync is started without being awaited.
                var devices = subgraph.GetIdentifiables<Device>();

                var results = devices
                    .GroupBy(device => device.DeviceTypeId)
                    .ToDictionary(grouping => grouping.Key, grouping => grouping.Count().ToString());

                _statisticsService.RecordAsync(Cyravex.Business.GlobalConstants.StatisticsEventIds.AccessoryPlanning, results);
            }
            else
            {
                // A subgraph project without devices is not merged; only the summary box is shown.
                HwConfigImportHelper.DisplayMessageBoxAfterImport(subgraph, intFromImportedHwConfig,
                    _dialogService, _textAppComponent, _appAssemblyService);
            }
        }

        /// <summary>
        /// Adds every Network found in the subgraph to the main graph's solution node.
        /// </summary>
        private void ConnectNetworksDirectlyToSolution(ISolutionGraph subgraph)
        {
            var connections = subgraph.GetIdentifiables<Network>();
            foreach (var connection in connections)
            {
                _graph.GetSolution().Add(connection, _graph);
            }
        }

        /// <summary>
        /// Drops the remembered export target when the business state changes, so export falls back
        /// to the current selection.
        /// </summary>
        public void OnBusinessStateChanged()
        {
            _techSelectedIdentifiable = null;
        }

        /// <summary>
        /// Cancelling removes both import handlers, so neither a late result nor a second cancel is
        /// handled afterwards.
        /// </summary>
        internal void OnCancelMessage(HwConfigAccessoryImportCancelMessage message)
        {
            _messenger.Unsubscribe<HwConfigAccessoryImportResultTechMessage>(OnAccessoryImportResult);
            _messenger.Unsubscribe<HwConfigAccessoryImportCancelMessage>(OnCancelMessage);
        }

        /// <summary>
        /// Quick gate for the export command, checked by argument type in this order: a network
        /// interface only if it belongs to a device, a network unless it is Ethernet, a device
        /// unless its type is a plant configuration, and never a project. Null or any other type
        /// enables export when the business state is a SelectionState or a remembered target
        /// exists. GetDeviceAndNetwork still validates fully and may throw.
        /// </summary>
        public bool OnHwConfigExportCanExecute(Identifiable? identifiable)
        {
            if (identifiable is NetworkInterface)
            {
                return _graph.GetParent<Device>(identifiable!) != null;
            }

            if (identifiable is Network network)
            {
                return network.NetworkType != "Ethernet";
            }

            if (identifiable is Device device)
            {
                string type = device.DeviceTypeId;
                return !DeviceTypes.PlantConfigurations.All.Contains(type);
            }

            if (identifiable is Project)
            {
                return false;
            }

            return _stateMachineClientBusiness.GetCurrentState() is SelectionState || _techSelectedIdentifiable != null;
        }

        /// <summary>
        /// Resolves and validates the export target. It uses the argument first, then the
        /// remembered target when there is no selection state, then the first selected device or
        /// the parent device of the first selected object. A ProjectsSelectedState always throws,
        /// even with a usable argument. It returns two nulls when nothing is found, and throws
        /// HwConfigCannotExportException with a localized message and the application title when
        /// validation fails.
        /// </summary>
        public HwConfigDeviceAndNetwork GetDeviceAndNetwork(Identifiable? identifiable)
        {
            Network? network = null;
            Device? device = null;

            if (identifiable != null)
            {
                // A network leaves the device slot empty; a network interface resolves to its
                // parent device.
                if (identifiable is Network aNetwork)
                {
                    network = aNetwork;
                }

                if (identifiable is Device aDevice)
                {
                    device = aDevice;
                }

                if (identifiable is NetworkInterface)
                {
                    device = _graph.GetParent<Device>(identifiable);
                }
            }

            var selectionState = _stateMachineClientBusiness.GetCurrentState() as SelectionState;

            if (selectionState is ProjectsSelectedState)
            {
                string message = _textAppComponent.GetText("HwConfig.CantExportProjects");

                var assemblyName = _textAppComponent.GetText(_appAssemblyService.AssemblyTitle);

                throw new HwConfigCannotExportException(message, assemblyName);
            }

            // The remembered target applies only when there is no selection state at all.
            if (selectionState == null && device == null && network == null)
            {
                if (_techSelectedIdentifiable == null)
                {
                    return new HwConfigDeviceAndNetwork(null, null);
                }

                if (_techSelectedIdentifiable is Network aNetwork)
                {
                    network = aNetwork;
                }

                if (_techSelectedIdentifiable is Device aDevice)
                {
                    device = aDevice;
                }
            }

            if (device == null && network == null && selectionState != null)
            {
                // Falls back to the parent device of the first selected object; an empty selection
                // gives none.
                device = selectionState.SelectedObjects.OfType<Device>().FirstOrDefault() ??
                         _graph.GetParent<Device>(selectionState.SelectedObjects.FirstOrDefault());
            }

            if (network == null && device == null)
            {
                return new HwConfigDeviceAndNetwork(null, null);
            }

            // A network target also picks up a device from the selection when a selection state
            // exists; without one, the device can stay null while the network is set.
            if (device == null && selectionState != null)
            {
                device = selectionState.SelectedObjects.OfType<Device>().FirstOrDefault() ??
                         _graph.GetParent<Device>(selectionState.SelectedObjects.FirstOrDefault());
            }

            // The null-forgiving operator only quiets the compiler; a null device reaches here
            // only together with a network, so the network branch of the checks runs.
            var error = GetCanExportHwConfigError(device!, network);

            if (error != null)
            {
                var message = _textAppComponent.GetText(error);
                var assemblyName = _textAppComponent.GetText(_appAssemblyService.AssemblyTitle);

                throw new HwConfigCannotExportException(message, assemblyName);
            }

            return new HwConfigDeviceAndNetwork(device, network);
        }

        /// <summary>
        /// Exports the network, or the device when netWork is null. Each branch first asks the
        /// engineering-system question, then exports with the stored answer and clears it. Any
        /// exception also clears the answer, shows the generic error box, logs it and returns a
        /// failed result with no files, skipping the foreign-product step. On success, the
        /// HwConfigExportForeignProduct dialog message is always processed with a flag telling
        /// whether any involved module is in article group ForeignProduct.
        /// </summary>
        public HwConfigExportResult ExecuteExport(string fileName, Device? device, Network? netWork)
        {
            List<HwConfigExportedFile> exportedFiles = new();
            if (netWork != null)
            {
                try
                {
                    // With a network, CheckEngineeringSystem looks only at that network, even
                    // though the device is passed too.
                    CheckEngineeringSystem(netWork, device);
                    exportedFiles = _hwConfigExportService.Export(fileName, netWork, _hwConfigIntegrationEngineeringSystemResult);
                    _hwConfigIntegrationEngineeringSystemResult = string.Empty;
                }
                catch (Exception ex)
                {
                    _hwConfigIntegrationEngineeringSystemResult = string.Empty;
                    var errorText = _textAppComponent.GetText("HwConfig.Error.Text");
                    var errorTitle = _textAppComponent.GetText("HwConfig.Error.Title");
                    _dialogService.ShowMessageBox(null, errorText, errorTitle, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    GLog.Error(_hwConfigExportService, ex);
                    return new HwConfigExportResult(false, new List<HwConfigExportedFile>(),
                        new HwConfigError(errorText, errorTitle));
                }
            }
            else
            {
                try
                {
                    CheckEngineeringSystem(null, device);
                    exportedFiles = _hwConfigExportService.Export(fileName, device!, _hwConfigIntegrationEngineeringSystemResult);
                    _hwConfigIntegrationEngineeringSystemResult = string.Empty;
                }
                catch (Exception ex)
                {
                    _hwConfigIntegrationEngineeringSystemResult = string.Empty;
                    var errorText = _textAppComponent.GetText("HwConfig.Error.Text");
                    var errorTitle = _textAppComponent.GetText("HwConfig.Error.Title");
                    _dialogService.ShowMessageBox(null, errorText, errorTitle, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    GLog.Error(_hwConfigExportService, ex);
                    return new HwConfigExportResult(false, new List<HwConfigExportedFile>(),
                        new HwConfigError(errorText, errorTitle));
                }
            }

            // The flag comes from modules plugged in racks. For a network, every connected device
            // is scanned. For a device, every device on each of its networks is scanned, or the
            // device alone when it has no network. The loops stop at the first device that has a
            // ForeignProduct module.
            bool isForeignProduct = false;

            if (netWork != null)
            {
                foreach (var d in NetworkHelper.GetConnectedDevices(_graph, netWork))
                {
                    isForeignProduct = d.GetArticlesPluggedInRacks<Module>(_graph).Any(mod => _productService.IsMemberOfArticleGroup(mod.Mlfb, "ForeignProduct"));

                    if (isForeignProduct)
                    {
                        break;
                    }
                }
            }

            if (device != null)
            {
                var selectedNetworks = DeviceExtensions.GetNetworks(device, _graph).ToList();

                if (selectedNetworks.Any())
                {
                    foreach (var network in selectedNetworks)
                    {
                        foreach (var d in NetworkHelper.GetConnectedDevices(_graph, network))
                        {
                            isForeignProduct = d.GetArticlesPluggedInRacks<Module>(_graph).Any(mod =>
                                _productService.IsMemberOfArticleGroup(mod.Mlfb, "ForeignProduct"));

                            if (isForeignProduct)
                            {
                                break;
                            }
                        }

                        if (isForeignProduct)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    isForeignProduct = device.GetArticlesPluggedInRacks<Module>(_graph).Any(mod => _productService.IsMemberOfArticleGroup(mod.Mlfb, "ForeignProduct"));
                }
            }

            // The message is processed whether or not foreign products were found; the flag
            // travels as AdditionalInformation.
            var selectionState = _stateMachineClientApplication.GetCurrentState() as ApplicationModuleSelectedState;
            var message = new DialogModuleSelectedTechMessage(this, "HwConfigExportForeignProduct",
                selectionState?.AppModule, "Project",
                new Project(""))
            {
                AdditionalInformation = isForeignProduct
            };
            _stateMachineClientApplication.Process(message);

            return new HwConfigExportResult(true, exportedFiles, null);
        }

        /// <summary>
        /// Import is available once the graph holds an identifiable of type Solution.
        /// </summary>
        public bool OnHwConfigImportCanExecute() =>
            _graph.ExistsIdentifiable((Identifiable i) => i.Type == "Solution");

        /// <summary>
        /// Defaults for HwConfig files: the extension cfg and a format name.
        /// </summary>
        public struct Default
        {
            public struct HwConfigFile
            {
                public const string Extension = "cfg";
                public const string Format = "HW Konfig";
            }
        }

        /// <summary>
        /// Text ids built on the SGA. prefix; Accessory.Import becomes SGA.AccessoryImport and
        /// names the import transaction context.
        /// </summary>
        public struct TextId
        {
            private const string SolutionGraphAppComponent = "SGA.";

            public struct Accessory
            {
                public const string Import = SolutionGraphAppComponent + "AccessoryImport";
            }
        }
    }
}
