/*
 * Brings a solution graph loaded from an older file into line with the current data model.
 * InvestigateSolutionGraph calls AnalyzeAndFix, which does nothing when the two version strings
 * are equal. Otherwise it runs a fixed sequence of Check methods over the shared graph. Most
 * checks only queue closures or RepairAction objects in _repairActions, some gated on version
 * thresholds, and a few change the graph at once. When withRectify is set, Rectify runs the queue
 * in insertion order and collects the popups that actions return. The plugin repository's own
 * repair runs after every analysis, even when nothing was queued.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Services.GraphRepairer;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using static Cyravex.Business.SelectionTool.Model.Mlfbs;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Controller.S7400;
using Cyravex.Business.SelectionTool.Specific.IoSystems.M;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Business.SelectionTool.Specific.Plugs;
using Cyravex.Business.SelectionTool.Specific.SitopPsu8600;
using Cyravex.Business.SelectionTool.Specific.SoftwareConnections;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Reflection;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.XGraph;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
    // Helper names the device family's helper class, not this program's Helper namespace.
    using Helper = Cyravex.Business.SelectionTool.Specific.IoSystems.M.Helper;

    /// <summary>
    /// Every check reads and writes the one graph given to the constructor. _repairActions carries
    /// queued work from the checks to Rectify. Because that field is replaced at the start of each
    /// analysis, two analyses on the same instance must not interleave.
    /// </summary>
    public class TiaFileSolutionGraphRepairer
    {
        /// <summary>
        /// Order numbers of the two-slot base units. FixTwoSlotBaseUnit replaces an accessory with
        /// TwoSlotWithInput by the 0DA0 single unit, and any other two-slot unit by the 0BA0 one.
        /// </summary>
        private const string TwoSlotWithInput = "6ES7193-6BP60-0DA0";
        private const string TwoSlotWithoutInput = "6ES7193-6BP60-0BA0";

        /// <summary>
        /// Article group names that CheckForEt200MImProfibusSlot3 passes when looking for matching
        /// modules plugged in ET200_M racks.
        /// </summary>
        private static readonly string[] ProfiBusImGroups = { "Interfacemodule", "Profibus" };
        /// <summary>
        /// Device types whose modules CheckArticleTypes skips, so their modules are never turned
        /// into accessories or racks from the database article type.
        /// </summary>
        private readonly IEnumerable<string> _externalConfiguratorDeviceTypes = new List<string>
        {
            "MoldedCaseCircuitBreakers3Va",
            "OpenPowerSwitches3Wl",
            "OpenPowerSwitches3Wl10",
            "DalrilinActConfigurator",
            "SwitchConnector3KF",
            "SwitchDisconnector3LD",
            "3NP1FuseSwitch",
            "MotorStarter3RM1",
            "AirCircuitBreakers3WA",
            "Dalrilin3SK",
            "SentronPac"
        };

        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly IGroupService _groupService;
        private readonly IIpcService _ipcService;
        private readonly ILocaleAppComponent _localeAppComponent;
        /// <summary>
        /// Database device type ids are copied into this set once in the constructor.
        /// CheckOldDc24VNetworkInterfaces only migrates interfaces on devices whose type is in the
        /// set.
        /// </summary>
        private readonly HashSet<string> _nativeDeviceTypeIds;
        /// <summary>
        /// Created per instance and reused for both the NeedsRepairing test during analysis and the
        /// Repair call inside the queued action.
        /// </summary>
        private readonly NetworkInterfacesAndPortsGraphRepairer _networkInterfacesAndPortsGraphRepairer;
        private readonly IPluginRepository _pluginRepository;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly ISolutionGraphRepairService _solutionGraphRepairService;
        private readonly ITextAppComponent _textAppComponent;
        /// <summary>
        /// Bound to the same graph as this instance; it appends its own actions to the shared queue
        /// when the file version passes its gate.
        /// </summary>
        private readonly SiplusRicOneToOneConnectionRepairer _siplusRicOneToOneConnectionRepairer;
        /// <summary>
        /// Rebuilt by each AnalyzeAndFix. Checks append closures or RepairAction objects, and
        /// Rectify runs them in the order appended, so the order of the Check calls is also the
        /// order of the repairs.
        /// </summary>
        private RepairActionList _repairActions;

        public TiaFileSolutionGraphRepairer(ISolutionGraph solutionGraph, IProductService productService,
            IIpcService ipcService, ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent,
            ISolutionGraphRepairService solutionGraphRepairService, IGroupService groupService,
            IPluginRepository pluginRepository, IDeviceFactoryService deviceFactoryService)
        {
            // Only these six services are null-checked; localeAppComponent, pluginRepository and
            // deviceFactoryService are stored as given.
            ArgumentNullException.ThrowIfNull(solutionGraph);
            ArgumentNullException.ThrowIfNull(productService);
            ArgumentNullException.ThrowIfNull(ipcService);
            ArgumentNullException.ThrowIfNull(textAppComponent);
            ArgumentNullException.ThrowIfNull(solutionGraphRepairService);
            ArgumentNullException.ThrowIfNull(groupService);

            this._solutionGraph = solutionGraph;
            this._productService = productService;
            this._ipcService = ipcService;
            this._textAppComponent = textAppComponent;
            this._localeAppComponent = localeAppComponent;
            this._solutionGraphRepairService = solutionGraphRepairService;
            this._groupService = groupService;
            this._pluginRepository = pluginRepository;
            this._deviceFactoryService = deviceFactoryService;
            // ToHashSet copies the ids, so this instance keeps the set of device types the product
            // service reported at construction.
            this._nativeDeviceTypeIds = this._productService.GetAllDeviceTypeIds().ToHashSet();
            this._networkInterfacesAndPortsGraphRepairer = new NetworkInterfacesAndPortsGraphRepairer();
            this._siplusRicOneToOneConnectionRepairer = new SiplusRicOneToOneConnectionRepairer(this._solutionGraph);
        }

        /// <summary>
        /// Adds one new Accessory per old battery module, built only from that module's MLFB, so no
        /// other property of the old module is carried over. ConvertOldUps8600Modules calls this
        /// before deleting the old modules.
        /// </summary>
        private void AddNewBatteryAccessoriesToUpsModule(Article ups8600Module, IEnumerable<Module> oldBatteryModules)
        {
            foreach (Module oldBatteryModule in oldBatteryModules)
            {
                var newBatteryModule = new Accessory(oldBatteryModule.Mlfb);
                ups8600Module.Add(newBatteryModule, this._solutionGraph);
            }
        }

        /// <summary>
        /// Queued by CheckOldPlantConfigurations. It creates a project under the solution, named by
        /// the localized PlantConfigurations text. It then unplugs every PlantConfiguration device
        /// and plugs all of them under that project in one call. The unplug comes first so each
        /// device is detached from its old parent before it is attached to the new project.
        /// </summary>
        private void AddPlantConfigurationsGroup()
        {
            Solution solution = this._solutionGraph.GetSolution();
            string projectName = this._textAppComponent.GetText("SolutionNavigation.PlantConfigurations");
            Project project = this._solutionGraph.CreateProject(solution, projectName);

            List<Device> allPlantConfigurations = this.GetPlantConfigurations()
                .ToList();
            this._solutionGraph.UnPlug(allPlantConfigurations.OfType<Identifiable>().ToArray());
            this._solutionGraph.Plug(project, allPlantConfigurations.OfType<Device>()
                .ToArray());
        }

        /// <summary>
        /// Only acts when the module already has SumCurrent. The scaled value is written back as an
        /// invariant-culture string, e.g. SumCurrent "3" with factor 0.5 becomes "1.5", and a
        /// factor of 0 writes "0".
        /// </summary>
        private static void AdjustSumCurrent(Module module, double concurrencyFactor)
        {
            if (!module.ContainsKey("SumCurrent"))
            {
                return;
            }

            double sumCurrent = GetDoubleProperty(module, "SumCurrent") * concurrencyFactor;
            module.SetProperty("SumCurrent", sumCurrent.ToString(CultureInfo.InvariantCulture), true);
        }

        /// <summary>
        /// Returns NoChanges when the two strings are identical. This is a plain string test, so
        /// "2024.1" against "2024.1.0" still runs every check. Otherwise the queue is replaced,
        /// every unconditional check runs, version-gated checks add more, and the repair service's
        /// actions go last. The returned flag comes only from the gated checks that report one, not
        /// from the unconditional checks.
        /// </summary>
        private TiaFileSolutionGraphRepairerResult AnalyzeAndFix(string fileVersion, string appVersion,
            bool withRectify)
        {
            if (fileVersion == appVersion)
            {
                return TiaFileSolutionGraphRepairerResult.NoChanges;
            }

            bool solutionChanged = false;
            this._repairActions?.Clear();
            this._repairActions = new RepairActionList();

            // The checks run in this order and queue actions in this order. Several also change
            // the graph at once, for example CheckOtherDevice, CheckMotionControl,
            // CheckDcDcConverters, CheckSoftwareConnections, CheckUps8600 and
            // CheckEditorAndCustomerFields. Checks later in the list therefore already see those
            // changes.
            this.CheckNotes();
            this.CheckProjectTitle();
            this.CheckCountOfRootElements();
            this.CheckForEmptyPlugs();
            // Only queues an action when the repairer reports that the graph needs it; the popup
            // listing affected devices is built when the action runs.
            this.SyncNetworkInterfacesAndPortsWithDatabase(this._textAppComponent, this._solutionGraph,
                this._productService, this._ipcService);
            this.CheckPseudoMlfbs();
            this.CheckSlotVisibility();
            this.CheckGraphPropertiesUserSelections();
            this.CheckOldDc24VNetworkInterfaces();
            this.CheckConcurrencyFactor();
            this.CheckSizer();
            this.CheckConfigurationOptions();
            this.CheckPsu8600();
            this.CheckXc100DeviceType();
            this.CheckXb000DeviceType();
            this.CheckXf200DeviceType();
            this.CheckForeignProducts();
            this.CheckAutoSubstitutes();
            this.CheckProfinetNetwork();
            this.CheckNetworkAndNetworkInterfaces();
            this.CheckDcDcConverters();
            this.CheckPortSort();
            this.CheckArticleTypes();
            this.CheckProfibusNetworkInterfaceAddress();
            this.CheckS71200();
            this.CheckS71500();
            this.CheckEt200Mp();
            this.CheckEt200Al();
            this.CheckEt200Isp();
            this.CheckEt200SpHa();
            this.CheckFieldPgM5();
            this.CheckCableConnectors();
            this.CheckDcUsvNetworkInterfaces();
            this.CheckRedundantDc24VNetworkConnections();
            this.CheckSoftwareConnections();
            this.CheckOrderAsPackageWithIpcOption();
            this.CheckEt200Sp();
            this.CheckComfortPanelPro();
            this.CheckSoftStarters();
            this.CheckUps8600();
            this.CheckDeviceTagProperty();
            this.CheckS7400ProposedOrderQuantityOfRacks();
            this.CheckEditorAndCustomerFields();
            this.CheckSiplusProperties();
            this.CheckTwoSlotBaseUnit();
            this.CheckDuplicatePowerSupplyLabel();
            this.CheckOldTim1531Irc();
            this.CheckMotionControl();
            this.CheckOtherDevice();
            this.CheckCloudKeyPanels();
            this.CheckSiplusRailTypeProperty();
            this.CheckDalrilin3Sk();
            // CompareVersions gets the threshold first and the file version second. Each gated
            // block below is entered on a result of 1. This block marks the solution as changed
            // even when no ET200_M device needed renaming.
            if (AssemblyHelper.CompareVersions("3.9.9.2", fileVersion) == 1)
            {
                this.CheckForEt200MImProfibusSlot3();
                solutionChanged = true;
            }

            // Drive Train Change Notification
            if (AssemblyHelper.CompareVersions("2023.7.0.0", fileVersion) == 1)
            {
                // Only queues a popup action; it does not alter the graph.
                this.CheckIfDriveTrain();
            }

            // 2025.10.9.0-Post-Fixes
            if (AssemblyHelper.CompareVersions("2025.10.9.0", fileVersion) == 1)
            {
                // Queued as method groups, these run during Rectify and scan all devices at that
                // moment, after every repair queued before them.
                this._repairActions.Add(this.ConvertFailsafeToBool);
                this._repairActions.Add(this.ConvertMotionControlToBool);
            }

            if (1 == AssemblyHelper.CompareVersions("2016.0.9.0", fileVersion))
            {
                // The flags of the gated checks are OR-ed, so one reporting true is enough for the
                // result to say the solution changed.
                solutionChanged |= this.CheckOldPlantConfigurations();
            }

            if (1 == AssemblyHelper.CompareVersions("2016.2.9.0", fileVersion))
            {
                solutionChanged |= this.CheckRuntimeOptionsDevices();
            }

            if (1 == AssemblyHelper.CompareVersions("2016.3.9.0", fileVersion))
            {
                solutionChanged |= this.CheckOldIWlanDevices();
            }

            if (1 == AssemblyHelper.CompareVersions("2016.1.9.0", fileVersion))
            {
                solutionChanged |= this.CheckOldUserSelectionDevices("CodeReadingSystems", "RfidSystems");
            }

            if (1 == AssemblyHelper.CompareVersions("2017.1.0.0", fileVersion))
            {
                solutionChanged |= this.CheckAcknowledgableRulesState();
            }

            // Unlike the other gates, this one also accepts a comparison result of 0.
            if (AssemblyHelper.CompareVersions("2022.9.0.24863", fileVersion) >= 0)
            {
                solutionChanged |= this._siplusRicOneToOneConnectionRepairer.TryAppendRepairActions(this._repairActions);
            }

            // The repair service's actions are appended last, so they run after every repair
            // queued by this class.
            this._repairActions.AddRange(this._solutionGraphRepairService.GetActionsToExecute(this._solutionGraph, fileVersion));

            var popupsToShow = new List<PopupToShow>();
            // With withRectify false, the queue is built but not run here and no popups are
            // returned. The changes that some checks make at once still happen.
            if (withRectify)
            {
                // Rectify is a lazy iterator, and AddRange enumerates it at once. All queued
                // actions have therefore run before the result object is built.
                IEnumerable<PopupToShow> repairPopups = this.Rectify();
                popupsToShow.AddRange(repairPopups);
            }

            return new TiaFileSolutionGraphRepairerResult(solutionChanged, popupsToShow);
        }

        private void CheckSiplusRailTypeProperty()
        {
            // The repairer instance is captured by the queued closure, so its NeedsRepair findings
            // are acted on when the queue runs.
            var railTypePropertyRepairer = new SiplusRailTypePropertyRepairer(this._solutionGraph);
            if (railTypePropertyRepairer.NeedsRepair())
            {
                this._repairActions.Add(() => railTypePropertyRepairer.Repair());
            }
        }

        /// <summary>
        /// Targets Dalrilin3SK devices that have non-rack articles but no
        /// SemanticConfiguratorState. For each one it queues a JSON state listing every article's
        /// MLFB and proposed order quantity under New.Articles. The culture is read now, and
        /// serialization happens when the action runs.
        /// </summary>
        private void CheckDalrilin3Sk()
        {
            foreach (Device device in this._solutionGraph.GetIdentifiables<Device>().Where(d => d.DeviceTypeId == "Dalrilin3SK"))
            {
                List<Article> articles = device.GetArticlesAllNonRacks<Article>(this._solutionGraph).ToList();
                if (articles.Any() && SemanticConfiguratorStateIsMissing(device))
                {
                    var mlfbs = new List<object>();
                    foreach (Article article in articles)
                    {
                        mlfbs.Add(new { Mlfb = article.Mlfb, Amount = article.ProposedOrderQuantity });
                    }

                    // System.Text.Json keeps the anonymous property names as written, giving e.g.
                    // {"Configurator":"3sk","Culture":"en","Selections":[],"ParametersList":[],"New":{"Articles":[{"Mlfb":...,"Amount":...}]}}
                    // when the current culture is English.
                    var configuratorState = new
                    {
                        Configurator = "3sk",
                        Culture = this._localeAppComponent.CurrentCulture.TwoLetterISOLanguageName,
                        Selections = new List<object>(),
                        ParametersList = new List<object>(),
                        New = new
                        {
                            Articles = mlfbs
                        }
                    };

                    this._repairActions.Add(() => device.SetProperty("SemanticConfiguratorState", JsonSerializer.Serialize(configuratorState)));
                }
            }

            // Any non-null value, even an empty string, counts as present and leaves the device
            // alone.
            static bool SemanticConfiguratorStateIsMissing(Device device)
            {
                return device.GetProperty("SemanticConfiguratorState") is null;
            }
        }

        /// <summary>
        /// Devices whose type id equals this identifier, ignoring letter case, get the type id
        /// KeyPanel; nothing else on the device changes.
        /// </summary>
        private void CheckCloudKeyPanels()
        {
            List<Device> cloudKeyPanels = this._solutionGraph.GetIdentifiables<Device>().ToList()
                .Where(d => d.DeviceTypeId.Equals("734A3FB2-012F-4C1C-A537-B5C3C8302719", StringComparison.InvariantCultureIgnoreCase)).ToList();
            this._repairActions.AddRange(cloudKeyPanels.Select<Device, Action>(device =>
            {
                return () =>
                {
                    device.DeviceTypeId = "KeyPanel";
                };
            }));
        }

        /// <summary>
        /// Applied at once, not queued. Within each network interface of an OtherDevice, a port
        /// whose name appeared on an earlier port gets a numeric suffix. Example: ports P1, P1, P1
        /// become P1, P1_1, P1_2. For the third port, P1 is taken, then P1_1, so counter reaches 2.
        /// </summary>
        private void CheckOtherDevice()
        {
            foreach (NetworkInterface networkInterface in this._solutionGraph.GetIdentifiables<Device>()
                .Where(d => d.DeviceTypeId == "OtherDevice").SelectMany(d => d.GetNetworkInterfaces(this._solutionGraph)))
            {
                var ports = this._solutionGraph.GetPorts(networkInterface).ToList();
                for (int i = 0; i < ports.Count; i++)
                {
                    string newName = ports[i].Name;
                    string rootName = newName;
                    int counter = 1;

                    // Only earlier ports are compared, so the first port with a given name always
                    // keeps it, and the suffix keeps growing until it is free among earlier ports.
                    while (ports.Take(i).Any(p => p.Name == newName))
                    {
                        newName = $"{rootName}_{counter}";
                        counter++;
                    }

                    ports[i].Name = newName;
                }
            }
        }

        /// <summary>
        /// Applied at once to every device. A MotionEnabled value that parses as a boolean is
        /// rewritten as the True or False string. A missing or unparsable value is skipped, unless
        /// the identifiable's Id is among the analyzer's ControllerDeviceTypes; in that case False
        /// is written. Example: "true" becomes "True", while "Yes" is skipped unless that Id test
        /// matches.
        /// </summary>
        private void CheckMotionControl()
        {
            foreach (Identifiable identifiable in this._solutionGraph.GetIdentifiables().Where(x => x is Device))
            {
                bool motionEnabled = false;
                object motionEnabledProperty = identifiable.GetProperty("MotionEnabled");
                if (string.IsNullOrEmpty(motionEnabledProperty?.ToString()) ||
                    !bool.TryParse(motionEnabledProperty?.ToString(), out motionEnabled))
                {
                    if (!new MotionControlDeviceAnalyzer().ControllerDeviceTypes.Contains(identifiable.Id))
                    {
                        continue;
                    }
                }

                // motionEnabled stays false when TryParse failed or was not reached, which is why
                // the fallback case writes False.
                identifiable.SetProperty("MotionEnabled", motionEnabled ? bool.TrueString : bool.FalseString, true);
            }
        }

        /// <summary>
        /// A missing property leaves the solution untouched. A whitespace-only value is removed but
        /// adds no line. Any other value appends one line "label: value", with the label taken from
        /// the localized text id, and the property is then removed.
        /// </summary>
        private void AppendContentAndDeleteProperty(Solution solution, string propertyName, string textId,
            StringBuilder sb)
        {
            string content = solution[propertyName]?.ToString();
            if (content == null)
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(content))
            {
                string name = this._textAppComponent.GetText(textId);
                sb.Append($"{name}: ");
                sb.AppendLine(content);
            }

            solution.RemoveProperty(propertyName);
        }

        /// <summary>
        /// Moves acknowledged rule violations from devices to the solution. Entries from every
        /// ScalarTypeList&lt;object&gt; property are merged into one set, so the same rule on two
        /// devices is kept once, and each device's removal is queued. One action writing the merged
        /// list to the solution is queued after those removals. Returns false when the merged set
        /// is empty; removals already queued for devices with empty lists stay in the queue.
        /// </summary>
        private bool CheckAcknowledgableRulesState()
        {
            var allAcknowledgeRules = new HashSet<object>();
            foreach (Device device in this._solutionGraph.GetIdentifiables<Device>())
            {
                if (device.GetProperty("AcknowledgedInfoRuleConstraintViolations") is ScalarTypeList<object> acknowledgeRulesProperty)
                {
                    acknowledgeRulesProperty.ForEach(rule => allAcknowledgeRules.Add(rule));
                    this._repairActions.Add(() => device.RemoveProperty("AcknowledgedInfoRuleConstraintViolations"));
                }
            }

            if (!allAcknowledgeRules.Any())
            {
                return false;
            }

            Solution solution = this._solutionGraph.GetSolution();
            if (null == solution)
            {
                // Thrown during analysis, before any queued action has run.
                throw new Exception("solution is not set");
            }

            this._repairActions.Add(() => solution.SetProperty("AcknowledgedInfoRuleConstraintViolations", allAcknowledgeRules.ToScalarTypeList(), true));
            return true;
        }

        /// <summary>
        /// Aligns each module's node kind with its database article type. Type A, or a bus adapter
        /// inside an ET200_MP, ET200_SP or ET200_SP_HA device, becomes an Accessory, and type R
        /// becomes a Rack. Modules of external configurator device types are skipped. Modules with
        /// no device are still checked, but can't match the bus adapter rule.
        /// </summary>
        private void CheckArticleTypes()
        {
            foreach (Module module in this._solutionGraph.GetIdentifiables<Module>())
            {
                Device device = module.GetDevice(this._solutionGraph);
                if (device != null && this._externalConfiguratorDeviceTypes.Contains(device.DeviceTypeId))
                {
                    continue;
                }

                string articleType = this._productService.GetArticleType(module.Mlfb);
                bool isEtDevice = device != null &&
                                  device.DeviceTypeId is "ET200_MP" or "ET200_SP" or "ET200_SP_HA";
                bool isBusAdapter = this._productService.IsMemberOfArticleGroup(module.Mlfb, "BusAdapter");
                if (articleType == "A" || isEtDevice && isBusAdapter)
                {
                    this._repairActions.Add(() =>
                    {
                        ConvertToAccessory(module);
                    });
                }

                if (articleType == "R")
                {
                    this._repairActions.Add(() =>
                    {
                        ConvertToRack(module);
                    });
                }
            }
        }

        private void CheckAutoSubstitutes()
        {
            // The article sequence is used twice, once for the MLFB lookup and once for the loop
            // below.
            IEnumerable<Article> articles = this._solutionGraph.GetIdentifiables<Article>();
            // The direct replacements among the statuses of the solution's articles.
            IEnumerable<IProductStatus> productStatuses = this._productService
                .GetProductStatus(articles.Select(article => article.Mlfb).Distinct())
                .Where(status => status.Flag == "replaceDirect");
            // ToDictionary throws if two replaceDirect statuses share the same original MLFB.
            Dictionary<string, string> substitutes = productStatuses.ToDictionary(status => status.OriginalMlfb, status => status.SubstituteMlfb);
            foreach (Article article in articles)
            {
                if (substitutes.ContainsKey(article.Mlfb))
                {
                    this._repairActions.Add(() =>
                    {
                        // The substitute is looked up with the MLFB the article has when the
                        // action runs; CheckForeignProducts' actions, queued earlier, run before
                        // these.
                        SetArticleMlfb(article, substitutes[article.Mlfb]);
                    });
                }
            }
        }

        /// <summary>
        /// For every port of every cable whose connectors are all plain Connector objects, queues
        /// replacing the connector with the first possible plug. The All test is also true when a
        /// cable has no connectors. The cable group is the first CableGroups member that also lists
        /// the cable's MLFB, and can be null.
        /// </summary>
        private void CheckCableConnectors()
        {
            List<Cable> existingCables = this._solutionGraph.GetIdentifiables<Cable>().ToList();
            List<string> groups = this._groupService.GetGroupMembers("CableGroups").ToList();

            foreach (Cable existingCable in existingCables)
            {
                List<string> cableNames = this._groupService.GetGroupNames(existingCable.Mlfb).ToList();
                string cableGroup = groups.Intersect(cableNames).FirstOrDefault();

                List<Port> ports = this._solutionGraph.GetPorts(existingCable).ToList();
                List<Tuple<IConnector, PhysicalConnection>> connectors = this._solutionGraph.GetConnectors(existingCable).ToList();

                foreach (Port port in ports)
                {
                    // Possible plugs are computed now, against the graph as it stands during
                    // analysis, not when the replacement runs.
                    List<Plug> possiblePlugs = PlugHelper.GetPossiblePlugs(port, cableGroup, this._groupService, this._solutionGraph,
                        this._productService);

                    // Some cable types don't use plugs
                    if (connectors.All(connector => connector.Item1 is Connector))
                    {
                        Plug possiblePlug = possiblePlugs.FirstOrDefault();
                        if (possiblePlug != null)
                        {
                            this._repairActions.Add(() => this.ReplaceConnectors(possiblePlug, existingCable, port));
                        }
                    }
                }
            }
        }

        private void CheckComfortPanelPro()
        {
            List<Device> allDevices = this._solutionGraph.GetIdentifiables<Device>().ToList();
            var comfortPanelProDevices = allDevices.Where(d => d.DeviceTypeId == "ComfortPanelPro").ToList();
            // One extension panel slot fix is queued per ComfortPanelPro device.
            this._repairActions.AddRange(comfortPanelProDevices.Select<Device, Action>(device =>
            {
                return () =>
                {
                    this.FixExtensionPanelSlotCounts(device);
                };
            }));
        }

        /// <summary>
        /// Queues a factor fix for each ET200_SP, ET200_S and ET200_PRO device with at least one
        /// rack-plugged module carrying ConcurrencyFactor. ET200_S and ET200_PRO share one fix;
        /// ET200_SP has its own, which also looks at the base unit.
        /// </summary>
        private void CheckConcurrencyFactor()
        {
            List<Device> allDevices = this._solutionGraph.GetIdentifiables<Device>().ToList();
            IEnumerable<Device> et200SpDevices = allDevices.Where(d => d.DeviceTypeId == "ET200_SP");
            this._repairActions.AddRange(
                et200SpDevices.Where(this.HasConcurrencyFactors).Select<Device, Action>(d => () =>
                {
                    this.FixConcurrencyFactorEt200Sp(d);
                }));

            IEnumerable<Device> et200SDevices = allDevices.Where(d => d.DeviceTypeId == "ET200_S");
            this._repairActions.AddRange(
                et200SDevices.Where(this.HasConcurrencyFactors).Select<Device, Action>(d => () =>
                {
                    this.FixConcurrencyFactorEt200SEt200Pro(d);
                }));

            IEnumerable<Device> et200ProDevices = allDevices.Where(d => d.DeviceTypeId == "ET200_PRO");
            this._repairActions.AddRange(
                et200ProDevices.Where(this.HasConcurrencyFactors).Select<Device, Action>(d => () =>
                {
                    this.FixConcurrencyFactorEt200SEt200Pro(d);
                }));
        }

        /// <summary>
        /// Acts only when ET200_SP devices have ConfigurationControl set and the solution has no
        /// configuration option container yet. The container and base option are created at once.
        /// Assigning each device's rack-plugged articles to the base option is queued, and relies
        /// on that base option existing when Rectify runs.
        /// </summary>
        private void CheckConfigurationOptions()
        {
            List<Device> et200SpDevices = this._solutionGraph.GetIdentifiables<Device>().ToList()
                .Where(device => device.DeviceTypeId == "ET200_SP").ToList();
            List<Device> oldConfigurationDevices =
                et200SpDevices.Where(device => device.GetBooleanProperty("ConfigurationControl")).ToList();
            if (!oldConfigurationDevices.Any())
            {
                return;
            }

            Solution solution = this._solutionGraph.GetSolution();
            bool isOldProject = !ConfigurationOptionHelper.GetConfigurationOptionContainers(this._solutionGraph, solution).Any();
            if (!isOldProject)
            {
                return;
            }

            ConfigurationOptionHelper.CreateNewContainerIfNeeded(solution, this._solutionGraph);
            ConfigurationOptionHelper.AddBaseOptionIfNeeded(this._solutionGraph, this._textAppComponent);
            this._repairActions.AddRange(oldConfigurationDevices.Select<Device, Action>(device => () =>
            {
                this.FixOldConfigurationOption(device);
            }));
        }

        /// <summary>
        /// Keeps the first Solution met among the root nodes and queues removal of every other
        /// root. A later Solution is reported through Trace.Assert and still queued for removal.
        /// Roots that come before the first Solution are removed too: roots [Device, Solution,
        /// Project] keep only the Solution.
        /// </summary>
        private void CheckCountOfRootElements()
        {
            IEnumerable<Identifiable> rootNodes = this._solutionGraph.GetRootNodesOfType<Identifiable>();
            Solution firstSolution = null;
            foreach (Identifiable identifiable in rootNodes)
            {
                if (null == firstSolution)
                {
                    if (identifiable is Solution identifiableSolution)
                    {
                        firstSolution = identifiableSolution;
                        continue;
                    }
                }

                Identifiable element = identifiable;
                if (element is Solution)
                {
                    Trace.Assert(false, "solutionGraph has more than one solution. Which solution must  to be removed?");
                }

                this._repairActions.Add(() => { this._solutionGraph.Remove(element); });
            }
        }

        /// <summary>
        /// Applied at once. For each SitopDcConverter with a power supply article, all of that
        /// article's DC24 interfaces are disconnected when there are more than one and every one of
        /// them is power-supplying. Example: 2 of 2 supplying are both disconnected; 2 of 3, or 1
        /// of 1, are left as they are.
        /// </summary>
        private void CheckDcDcConverters()
        {
            foreach (Device converter in this._solutionGraph.GetDevices().Where(d => d.DeviceTypeId == "SitopDcConverter"))
            {
                Article powerSupplyArticle =
                    Dc24VoltNetworkHelper.GetPowerSupplyArticle(converter, this._solutionGraph);
                if (null == powerSupplyArticle)
                {
                    continue;
                }

                List<NetworkInterface> dc24VoltNetworkInterfaces = Dc24VoltNetworkHelper
                    .GetDc24VNetworkInterface(this._solutionGraph, powerSupplyArticle)
                    .ToList();
                List<NetworkInterface> powerSupplyingInterfaces = dc24VoltNetworkInterfaces
                    .Where(ni => Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(this._productService,
                        this._solutionGraph,
                        ni)).ToList();
                if (powerSupplyingInterfaces.Count > 1 && dc24VoltNetworkInterfaces.Count == powerSupplyingInterfaces.Count)
                {
                    foreach (NetworkInterface powerSupplyingInterface in powerSupplyingInterfaces)
                    {
                        this._solutionGraph.Disconnect(powerSupplyingInterface);
                    }
                }
            }
        }

        /// <summary>
        /// Queues removal of each Dc24Volt interface found now on SitopSystem devices.
        /// </summary>
        private void CheckDcUsvNetworkInterfaces()
        {
            foreach (Device device in this._solutionGraph.GetIdentifiables<Device>()
                         .Where(d => d.DeviceTypeId == "SitopSystem"))
            {
                var oldNetworkInterfaces = device.GetNetworkInterfaces(this._solutionGraph, "Dc24Volt");
                foreach (NetworkInterface networkInterface in oldNetworkInterfaces)
                {
                    this._repairActions.Add(() => { this._solutionGraph.Remove(networkInterface); });
                }
            }
        }

        /// <summary>
        /// Queues removal of DeviceTag from every module where the property has a non-null value.
        /// </summary>
        private void CheckDeviceTagProperty()
        {
            foreach (Module module in this._solutionGraph.GetIdentifiables<Module>())
            {
                if (module.GetProperty("DeviceTag") != null)
                {
                    this._repairActions.Add(() =>
                    {
                        RemoveDeviceTagProperty(module);
                    });
                }
            }
        }

        /// <summary>
        /// Applied at once. Among power supply devices, a label used more than once stays with its
        /// first holder, and each later holder gets a fresh label from TagFor. Devices without a
        /// string label are ignored. All devices to relabel are collected before any label changes,
        /// so grouping uses the original labels.
        /// </summary>
        private void CheckDuplicatePowerSupplyLabel()
        {
            List<Device> powerSupplyDevices = this._solutionGraph.GetIdentifiables<Device>()
                .Where(d => DeviceTypes.PowerSupplies.All.Contains(d.DeviceTypeId)).ToList();
            List<IGrouping<string, string>> duplicateTags = powerSupplyDevices.Select(this.GetEquipmentLabel)
                .Where(t => t != null)
                .GroupBy(x => x)
                .Where(g => g.Count() > 1).ToList();
            if (!duplicateTags.Any())
            {
                return;
            }

            var devices = new List<Device>();
            // Enumerating here evaluates each lazy Skip(1) sequence before SetNewEquipmentLabelFor
            // changes any label.
            foreach (IEnumerable<Device> deviceToResolve in this.DevicesToResolve(powerSupplyDevices, duplicateTags))
            {
                devices.AddRange(deviceToResolve);
            }

            this.SetNewEquipmentLabelFor(devices);
        }

        private IEnumerable<IEnumerable<Device>> DevicesToResolve(
            IReadOnlyCollection<Device> powerSupplyDevices, IEnumerable<IGrouping<string, string>> duplicateTags)
        {
            // Skip(1) leaves the first device, in enumeration order, holding each duplicate label.
            return duplicateTags.Select(tag => powerSupplyDevices.Where(d => this.GetEquipmentLabel(d) == tag.Key).Skip(1));
        }

        /// <summary>
        /// The prefix is the first character of the current label, e.g. "G01" gives "G". A device
        /// whose CharAt result is null keeps its label.
        /// </summary>
        private void SetNewEquipmentLabelFor(List<Device> devices)
        {
            foreach (Device device in devices)
            {
                string labelPrefix = device.GetProperty("EquipmentLabel").ToString().CharAt(0);
                if (labelPrefix != null)
                {
                    string tag = this.TagFor(labelPrefix);
                    device.SetProperty("EquipmentLabel", tag);
                }
            }
        }

        /// <summary>
        /// Returns null when the key is absent or its value isn't a string, which keeps such
        /// devices out of the duplicate grouping.
        /// </summary>
        private string GetEquipmentLabel(Device device)
        {
            if (!device.ContainsKey("EquipmentLabel"))
            {
                return null;
            }

            return device["EquipmentLabel"] as string;
        }

        /// <summary>
        /// Counts up from 1 until the formatted label is unused by any device. Existing labels are
        /// re-read on each call, so a label just given to one device is seen when the next one is
        /// relabeled. Example: three power supplies labeled G01 leave the first as G01, then the
        /// second gets G02 and the third G03 if those are free.
        /// </summary>
        private string TagFor(string prefix)
        {
            int count = 1;
            string tag = FormatLabel(prefix, count);

            List<string> existingTags =
                this._solutionGraph.GetIdentifiables<Device>().Where(t => null != t).Select(this.GetEquipmentLabel)
                    .ToList();
            while (existingTags.Contains(tag))
            {
                count++;
                tag = FormatLabel(prefix, count);
            }

            return tag;
        }

        /// <summary>
        /// Pads the count to at least two digits: ("G", 3) gives "G03", and ("G", 100) gives
        /// "G100".
        /// </summary>
        private static string FormatLabel(string prefix, int count)
        {
            return $"{prefix}{count:D2}";
        }

        /// <summary>
        /// Applied at once. Folds the separate editor and customer properties into the
        /// EditorContact and CustomerContact texts, one labeled line per non-blank property, and
        /// removes each old property. Both groups share the same label text ids; only the customer
        /// side has CustomerNumber.
        /// </summary>
        private void CheckEditorAndCustomerFields()
        {
            Solution solution = this._solutionGraph.GetSolution();

            var sb = new StringBuilder();
            this.AppendContentAndDeleteProperty(solution, "EditorName", "PortView.Project.TheName", sb);
            this.AppendContentAndDeleteProperty(solution, "EditorCountry", "PortView.Project.Country", sb);
            this.AppendContentAndDeleteProperty(solution, "EditorCompany", "PortView.Project.Company", sb);
            this.AppendContentAndDeleteProperty(solution, "EditorPhone", "PortView.Project.Phone", sb);
            this.AppendContentAndDeleteProperty(solution, "EditorAddress", "PortView.Project.Address", sb);
            this.AppendContentAndDeleteProperty(solution, "EditorEmail", "PortView.Project.Email", sb);
            this.AppendContentAndDeleteProperty(solution, "EditorPostcode", "PortView.Project.Postcode", sb);
            this.AppendContentAndDeleteProperty(solution, "EditorCity", "PortView.Project.City", sb);
            // Assigned even when no property contributed a line, which sets an empty text.
            solution.EditorContact = sb.ToString();

            sb = new StringBuilder();
            this.AppendContentAndDeleteProperty(solution, "CustomerName", "PortView.Project.TheName", sb);
            this.AppendContentAndDeleteProperty(solution, "CustomerCountry", "PortView.Project.Country", sb);
            this.AppendContentAndDeleteProperty(solution, "CustomerCompany", "PortView.Project.Company", sb);
            this.AppendContentAndDeleteProperty(solution, "CustomerPhone", "PortView.Project.Phone", sb);
            this.AppendContentAndDeleteProperty(solution, "CustomerAddress", "PortView.Project.Address", sb);
            this.AppendContentAndDeleteProperty(solution, "CustomerEmail", "PortView.Project.Email", sb);
            this.AppendContentAndDeleteProperty(solution, "CustomerPostcode", "PortView.Project.Postcode", sb);
            this.AppendContentAndDeleteProperty(solution, "CustomerCity", "PortView.Project.City", sb);
            this.AppendContentAndDeleteProperty(solution, "CustomerNumber", "PortView.Project.CustomerNumber", sb);
            solution.CustomerContact = sb.ToString();
        }

        private void CheckEt200Al()
        {
            IEnumerable<Device> et200AlDevices =
                this._solutionGraph.GetIdentifiables<Device>().Where(d => d.DeviceTypeId == "ET200_AL");
            // Queues the SumCurrent cleanup for each ET200_AL device.
            this._repairActions.AddRange(et200AlDevices.Select<Device, Action>(d => () =>
            {
                this.FixSumCurrentEt200Al(d);
            }));
        }

        private void CheckEt200Isp()
        {
            // The repairer decides now whether repair is needed; the queued closure only runs its
            // Repair.
            var repairer = new Et200IspGraphRepairer(this._solutionGraph, this._productService);
            if (repairer.NeedsRepair())
            {
                this._repairActions.Add(() => repairer.Repair());
            }
        }

        private void CheckEt200SpHa()
        {
            IEnumerable<Device> ha =
                this._solutionGraph.GetIdentifiables<Device>().Where(d => d.DeviceTypeId == "ET200_SP_HA");
            // Queues the carrier module mode migration for each ET200_SP_HA device.
            this._repairActions.AddRange(ha.Select<Device, Action>(d => () =>
            {
                MigrateCarrierModuleMode(d);
            }));
        }

        /// <summary>
        /// Only the exact value CarrierModuleMode.Auto becomes AutoMinWidth; any other value, null
        /// included, is kept.
        /// </summary>
        private void MigrateCarrierModuleMode(Device device)
        {
            if (device.GetProperty("CarrierModuleMode") as string == "CarrierModuleMode.Auto")
            {
                device.SetProperty("CarrierModuleMode", "CarrierModuleMode.AutoMinWidth");
            }
        }

        private void CheckEt200Mp()
        {
            List<Device> et200MpDevices =
                this._solutionGraph.GetIdentifiables<Device>().ToList().Where(d => d.DeviceTypeId == "ET200_MP")
                    .ToList();
            // Two batches are queued: the PM slot rename for every ET200_MP device first, then the
            // backplane bus fix for every one.
            this._repairActions.AddRange(et200MpDevices.Select<Device, Action>(device => () =>
            {
                FixPowerModuleSlotName(device);
            }));
            this._repairActions.AddRange(et200MpDevices.Select<Device, Action>(device => () =>
            {
                FixActiveBackplaneBusSlots(device);
            }));
        }

        private void CheckEt200Sp()
        {
            List<Device> et200SpDevices =
                this._solutionGraph.GetIdentifiables<Device>().ToList().Where(d => d.DeviceTypeId == "ET200_SP")
                    .ToList();
            // The power supply slot fix is queued per device, while the bus adapter scan below
            // runs now and queues its own actions with popups.
            this._repairActions.AddRange(et200SpDevices.Select<Device, Action>(device => () =>
            {
                this.FixImInPowerSupplySlot(device);
            }));
            foreach (Device device in et200SpDevices)
            {
                this.RemoveIncompatibleBusAdapters(device);
            }
        }

        /// <summary>
        /// Targets FieldPgM5 devices whose type is a configurable IPC device type. Every
        /// non-accessory article whose MLFB the IPC service can't preselect against the FieldPgM5
        /// type structure is queued for an update to a valid current MLFB. Nothing is queued when
        /// there are no such devices or no IPC types.
        /// </summary>
        private void CheckFieldPgM5()
        {
            List<Device> fpgDevices =
                this._solutionGraph.GetIdentifiables<Device>().Where(device => device.ProductType == "FieldPgM5")
                    .ToList();
            if (!fpgDevices.Any())
            {
                return;
            }

            IXGraph ipcFamilyStructure = this._ipcService.GetIpcFamilyStructure(null, true);
            IEnumerable<IBusinessObject> ipcTypes = this._ipcService.GetIpcTypes(ipcFamilyStructure);

            // Gives the FieldPgM5 type structure when at least one IPC type exists, otherwise
            // null.
            IXGraph ipcTypeStructure = ipcTypes.Select(ipcType => this._ipcService.GetIpcTypeStructure("FieldPgM5", null, true)).FirstOrDefault();
            if (ipcTypeStructure == null)
            {
                return;
            }

            foreach (Device fpgDevice in fpgDevices)
            {
                // An exception for one device is logged as a warning and the loop continues with
                // the next device.
                try
                {
                    if (!this._productService.IsConfigurableIpcDeviceType(fpgDevice.DeviceTypeId))
                    {
                        continue;
                    }

                    foreach (Article article in fpgDevice.GetArticlesAllWithOrderOnly<Article>(this._solutionGraph))
                    {
                        // Accessories are skipped. PreSelectIpcOptions returning false marks an
                        // article for SetIpcMlfbToCurrentVersion, which runs with the structure
                        // captured here.
                        if (!(article is Accessory) &&
                            !this._ipcService.PreSelectIpcOptions(ipcTypeStructure, article.Mlfb))
                        {
                            this._repairActions.Add(() => SetIpcMlfbToCurrentVersion(ipcTypeStructure, article));
                        }
                    }
                }
                catch (Exception exception)
                {
                    GLog.Warning(this, exception);
                }
            }
        }

        private void CheckForeignProducts()
        {
            foreach (Article article in this._solutionGraph.GetIdentifiables<Article>())
            {
                // Each article whose MLFB is a key of the foreign products mapping gets the mapped
                // MLFB when the queue runs.
                if (MlfbMappingForeignProducts.ContainsKey(article.Mlfb))
                {
                    this._repairActions.Add(() =>
                    {
                        SetArticleMlfb(article, MlfbMappingForeignProducts[article.Mlfb]);
                    });
                }
            }
        }

        /// <summary>
        /// Queues removal of plugs in the NetworkArticle container that have no transmission
        /// medium. Without that container, nothing is queued.
        /// </summary>
        private void CheckForEmptyPlugs()
        {
            ArticleContainer articleContainer = this._solutionGraph.GetArticleContainer("NetworkArticle");
            if (null == articleContainer)
            {
                return;
            }

            List<Plug> plugs = this._solutionGraph.GetArticles<Plug>(articleContainer, false).ToList();
            foreach (Plug plug in plugs)
            {
                if (!this._solutionGraph.GetTransmissionMediums(plug).ToList().Any())
                {
                    this._repairActions.Add(() => { this._solutionGraph.Remove(plug); });
                }
            }
        }

        /// <summary>
        /// Looks at ET200_M devices with a rack-plugged module from ProfiBusImGroups. When the
        /// first rack has a slot named 3, it queues renaming that rack's slots through the device
        /// family's Helper.
        /// </summary>
        private void CheckForEt200MImProfibusSlot3()
        {
            foreach (Device device in this._solutionGraph.GetIdentifiables<Device>()
                         .Where(device => device.DeviceTypeId == "ET200_M"))
            {
                if (SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, ProfiBusImGroups, this._solutionGraph,
                        this._productService).Any())
                {
                    Rack rack = this._solutionGraph.GetRacks(device).FirstOrDefault();
                    if (null == rack)
                    {
                        return;
                    }

                    if (rack.GetSlots(this._solutionGraph).ToList().Any(s => s.Name == "3"))
                    {
                        this._repairActions.Add(() =>
                        {
                            Helper.RenameSlots("Profibus", rack, this._solutionGraph);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Moves UserSelections from each association onto the association's source element. The
        /// value is read now. The removal is queued before the copy, and the copy writes the
        /// captured value, so the order of the two actions doesn't lose it.
        /// </summary>
        private void CheckGraphPropertiesUserSelections()
        {
            foreach (IdentifiableAssociation identifiableAssociation in this._solutionGraph.GetIdentifiableAssociations())
            {
                {
                    object property = identifiableAssociation.GetProperty("UserSelections");
                    if (property != null)
                    {
                        this._repairActions.Add(() =>
                        {
                            identifiableAssociation.RemoveProperty("UserSelections");
                        });
                        this._repairActions.Add(() =>
                        {
                            ((IGraphElement)identifiableAssociation.Source).SetProperty("UserSelections", property, true);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Queues disconnecting each interface whose network type NetworkTypes rejects for the
        /// network it is attached to. Disconnect checks that both still exist, because earlier
        /// actions can remove them.
        /// </summary>
        private void CheckNetworkAndNetworkInterfaces()
        {
            IEnumerable<Network> networks = this._solutionGraph.GetIdentifiables<Network>();
            if (networks == null)
            {
                return;
            }

            foreach (Network network in networks)
            {
                foreach (NetworkInterface networkInterface in this._solutionGraph.GetNetworkInterfaces(network)
                             .Where(ni => !NetworkTypes.IsNetworkWithNetworkInterfaceCompatible(network.NetworkType,
                                 ni.NetworkType)))
                {
                    this._repairActions.Add(() =>
                    {
                        this.Disconnect(networkInterface, network);
                    });
                }
            }
        }

        /// <summary>
        /// Migrates Dc24Volt interfaces not yet marked CreatedByAutoRule. Only interfaces on a
        /// device whose type is a database device type, and not a plugin device type, are migrated;
        /// interfaces without a device are skipped.
        /// </summary>
        private void CheckOldDc24VNetworkInterfaces()
        {
            foreach (NetworkInterface networkInterface in this._solutionGraph.GetIdentifiables<NetworkInterface>()
                             .Where(n => n.NetworkType == "Dc24Volt").Where(ni => !CreatedByAutoRule(ni)))
            {
                Device device = this._solutionGraph.GetDevice(networkInterface);
                if (device == null || !this._nativeDeviceTypeIds.Contains(device.DeviceTypeId))
                {
                    continue;
                }

                if (this._pluginRepository.GetPluginDeviceType(device.DeviceTypeId) != null)
                {
                    continue;
                }

                this._repairActions.Add(() =>
                {
                    this.FixOldDc24VoltNetworkInterface(networkInterface);
                });
            }
        }

        /// <summary>
        /// Renames IWLAN and Anlagenkonfiguration devices by prefixing old_ to both type id and
        /// name, e.g. type IWLAN becomes old_IWLAN. Returns whether any were found.
        /// </summary>
        private bool CheckOldIWlanDevices()
        {
            var iWlanDevices = this._solutionGraph.GetIdentifiables<Device>()
                .Where(d => d.DeviceTypeId == "IWLAN" || d.DeviceTypeId == "Anlagenkonfiguration")
                .ToList();
            foreach (Device iWlanDevice in iWlanDevices)
            {
                this._repairActions.Add(() => { iWlanDevice.DeviceTypeId = "old_" + iWlanDevice.DeviceTypeId; });
                this._repairActions.Add(() =>
                {
                    iWlanDevice.Name = "old_" + iWlanDevice.Name;
                });
            }

            return iWlanDevices.Any();
        }

        private bool CheckOldPlantConfigurations()
        {
            // Only a flag is computed here; the devices are collected again inside
            // AddPlantConfigurationsGroup when it runs.
            bool devicesToMove = this.GetPlantConfigurations().Any();
            if (devicesToMove)
            {
                this._repairActions.Add(this.AddPlantConfigurationsGroup);
            }

            return devicesToMove;
        }

        /// <summary>
        /// Same old_ prefixing of type id and name for every device whose type is in deviceTypes;
        /// returns whether any matched.
        /// </summary>
        private bool CheckOldUserSelectionDevices(params string[] deviceTypes)
        {
            var codeReadingSystemDevices =
                this._solutionGraph.GetIdentifiables<Device>().Where(d => deviceTypes.Contains(d.DeviceTypeId))
                    .ToList();
            foreach (Device device in codeReadingSystemDevices)
            {
                this._repairActions.Add(() => { device.DeviceTypeId = "old_" + device.DeviceTypeId; });
                this._repairActions.Add(() => { device.Name = "old_" + device.Name; });
            }

            return codeReadingSystemDevices.Any();
        }

        /// <summary>
        /// Queues a sort number for every port lacking one. The number comes from the port's
        /// network interface when the action runs, not when it is queued.
        /// </summary>
        private void CheckPortSort()
        {
            IEnumerable<Port> portsWithEmptySort =
                this._solutionGraph.GetIdentifiableAssociations<Port>().Where(port => !port.Sort.HasValue);
            foreach (Port port in portsWithEmptySort)
            {
                this._repairActions.Add(() =>
                {
                    port.Sort = this._solutionGraph.GetFirstMissingPortSort(port.NetworkInterface);
                });
            }
        }

        /// <summary>
        /// Profibus interfaces whose non-empty address doesn't parse as an int get the address
        /// cleared: "12" is kept, "x12" becomes null.
        /// </summary>
        private void CheckProfibusNetworkInterfaceAddress()
        {
            IEnumerable<NetworkInterface> networkInterfacesWithOddAddress = this._solutionGraph
                .GetIdentifiables<NetworkInterface>().Where(ni => ni.NetworkType == "Profibus")
                .Where(ni => !string.IsNullOrEmpty(ni.Address));
            foreach (NetworkInterface networkInterface in networkInterfacesWithOddAddress)
            {
                if (!int.TryParse(networkInterface.Address, out _))
                {
                    this._repairActions.Add(() => { networkInterface.Address = null; });
                }
            }
        }

        /// <summary>
        /// Turns every Profinet network into an Ethernet one. The action also replaces "Profinet"
        /// and "PROFINET" in the name with the localized Ethernet text, fetched now. Other
        /// spellings such as "ProFiNet" stay. Three separate actions are queued per network and run
        /// in this order.
        /// </summary>
        private void CheckProfinetNetwork()
        {
            IEnumerable<Network> networks = this._solutionGraph.GetIdentifiables<Network>();
            if (networks == null)
            {
                return;
            }

            foreach (Network network in networks)
            {
                if (network.NetworkType == "Profinet")
                {
                    string ethernetName = this._textAppComponent.GetText("Ethernet");
                    this._repairActions.Add(() => { network.NetworkType = "Ethernet"; });
                    this._repairActions.Add(() =>
                    {
                        network.Name = network.Name.Replace("Profinet", ethernetName);
                    });
                    this._repairActions.Add(() =>
                    {
                        network.Name = network.Name.Replace("PROFINET", ethernetName);
                    });
                }
            }
        }

        /// <summary>
        /// Collects invalid MLFBs whose status says they were replaced by a substitute in the
        /// PseudoArticle group. One PseudoMlfbsExchangeAction is queued for all of them.
        /// Dictionary.Add throws if the same original MLFB appears twice.
        /// </summary>
        private void CheckPseudoMlfbs()
        {
            var productStatuses = MlfbHelper.GetInvalidMlfbs(this._solutionGraph, this._productService).ToList();
            if (!productStatuses.Any())
            {
                return;
            }

            var mlfbsToReplace = new Dictionary<string, string>();
            foreach (ProductStatus productStatus in productStatuses)
            {
                if (productStatus.Replaced && this._productService.IsMemberOfArticleGroup(productStatus.SubstituteMlfb,
                        "PseudoArticle"))
                {
                    mlfbsToReplace.Add(productStatus.OriginalMlfb, productStatus.SubstituteMlfb);
                }
            }

            if (!mlfbsToReplace.Any())
            {
                return;
            }

            this._repairActions.Add(new PseudoMlfbsExchangeAction(mlfbsToReplace, this._solutionGraph));
        }

        private void CheckPsu8600()
        {
            // Targets accessories whose MLFB belongs to the SitopPsu8600 device type and whose
            // parent device is neither missing nor an OtherDevice. Their device is retyped to
            // SitopPsu8600 unless the accessory is in the Rack group. The converter is queued when
            // it reports that the device needs conversion.
            var powerSupplyConverter = new PowerSupplyConverter(this._solutionGraph, this._productService);
            foreach (Accessory article in this._solutionGraph.GetIdentifiables<Accessory>().Where(article =>
                         this._productService.IsMemberOfDeviceType(article.Mlfb, "SitopPsu8600")))
            {
                Device device = this._solutionGraph.GetParent<Device>(article);
                if (device == null || device.DeviceTypeId == "OtherDevice")
                {
                    continue;
                }

                if (device.DeviceTypeId != "SitopPsu8600" && !this._productService.IsMemberOfArticleGroup(
                        article.Mlfb, "Rack"))
                {
                    this._repairActions.Add(() =>
                    {
                        device.DeviceTypeId = "SitopPsu8600";
                    });
                }

                // NeedBeConverted is tested during analysis, and the conversion is queued once for
                // every matching accessory on that device.
                if (powerSupplyConverter.NeedBeConverted(device))
                {
                    this._repairActions.Add(() =>
                    {
                        powerSupplyConverter.Convert(device);
                    });
                }
            }
        }

        /// <summary>
        /// On Dc24Volt networks, every connected Dc24VoltRedundancy interface is queued to be
        /// swapped for a Dc24Volt interface of the same article.
        /// </summary>
        private void CheckRedundantDc24VNetworkConnections()
        {
            foreach (Network soundDc24VoltNetwork in this._solutionGraph.GetIdentifiables<Network>()
                         .Where(n => n.NetworkType == "Dc24Volt"))
            {
                foreach (NetworkInterface redundantNetworkInterface in this._solutionGraph
                             .GetConnectedNetworkInterfaces(soundDc24VoltNetwork)
                             .Where(ni => ni.NetworkType == "Dc24VoltRedundancy"))
                {
                    Article article =
                        NetworkHelper.GetArticleForNetworkInterface(this._solutionGraph, redundantNetworkInterface);
                    // The replacement is the article's first Dc24Volt interface; without one, the
                    // redundant connection is kept.
                    NetworkInterface correctInterface = article.GetNetworkInterfaces(this._solutionGraph)
                        .FirstOrDefault(ni => ni.NetworkType == "Dc24Volt");
                    if (null != correctInterface)
                    {
                        this._repairActions.Add(() =>
                        {
                            ReplaceNetworkConnection(soundDc24VoltNetwork, redundantNetworkInterface,
                                correctInterface);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Reads the RuntimeOptions text and takes the shortest match between RuntimeOptionType:
        /// and the next semicolon. A value of exactly Cpu queues changing the type to
        /// RuntimeOptionsCPU: "...RuntimeOptionType:Cpu;..." matches, while
        /// "RuntimeOptionType:CpuX;" does not.
        /// </summary>
        private bool CheckRuntimeOptionsDevices()
        {
            List<Device> runtimeOptions = this._solutionGraph.GetIdentifiables<Device>()
                .Where(device => device.DeviceTypeId == "RuntimeOptions").ToList();
            foreach (Device runtimeOption in runtimeOptions)
            {
                string content = runtimeOption.GetStringProperty("RuntimeOptions");
                var r = new Regex("RuntimeOptions.MainPage.RuntimeOptionType:(.*?);");
                Match match = r.Match(content);
                if (match.Success && match.Groups.Count > 1 && match.Groups[1].Value == "Cpu")
                {
                    this._repairActions.Add(() => { runtimeOption.DeviceTypeId = "RuntimeOptionsCPU"; });
                }
            }

            return true;
        }

        private void CheckS71200()
        {
            IEnumerable<Device> s71200Devices =
                this._solutionGraph.GetIdentifiables<Device>().Where(d => d.DeviceTypeId == "S7_1200");
            // Queues the position-based slot renaming for every S7_1200 device.
            this._repairActions.AddRange(s71200Devices.Select<Device, Action>(device => () =>
            {
                this.FixSlotNames(device);
            }));
        }

        private void CheckOldTim1531Irc()
        {
            // The repairer decides now whether repair is needed; the closure keeps it until the
            // queue runs.
            var repairer = new Tim1531IrcGraphRepairer(this._deviceFactoryService, this._productService, this._solutionGraph);
            if (repairer.GraphNeedsRepairing())
            {
                this._repairActions.Add(() => repairer.Repair());
            }
        }

        /// <summary>
        /// Notes on solutions, projects and devices longer than 1500 characters are cut to their
        /// first 1500; a note of exactly 1500 is kept. Non-string values are ignored.
        /// </summary>
        private void CheckNotes()
        {
            const int maxNotesLength = 1500;
            foreach (Identifiable identifiable in this._solutionGraph.GetIdentifiables().Where(x =>
                         x is Solution or Project or Device))
            {
                object notesCandidate = identifiable.GetProperty("ItemNotes");
                if (notesCandidate is string { Length: > maxNotesLength } notes)
                {
                    this._repairActions.Add(() =>
                    {
                        identifiable.SetProperty("ItemNotes", notes.Substring(0, 1500), true);
                    });
                }
            }
        }

        /// <summary>
        /// First throws if the graph holds no Solution. Titles longer than 128 characters are cut
        /// to the first 128.
        /// </summary>
        private void CheckProjectTitle()
        {
            const int maxTitleLength = 128;
            Identifiable solution = this._solutionGraph.GetIdentifiables().First(x => x is Solution);
            object projectTitleCandidate = solution.GetProperty("ProjectTitle");
            if (projectTitleCandidate is not string { Length: > maxTitleLength } title)
            {
                return;
            }
            this._repairActions.Add(() =>
            {
                solution.SetProperty("ProjectTitle", title.Substring(0, maxTitleLength), true);
            });
        }
        
        private void CheckS71500()
        {
            List<Device> s71500Devices =
                this._solutionGraph.GetIdentifiables<Device>().ToList().Where(d => d.DeviceTypeId == "S7_1500")
                    .ToList();
            // Three batches are queued for S7_1500 devices, in this order: Profibus slave
            // interfaces of two CPU MLFBs, the PM slot rename, and the emptying of slot 32.
            this._repairActions.AddRange(s71500Devices.Select<Device, Action>(device => () =>
            {
                this.FixS71500S71516ProfibusInterface(device);
            }));
            this._repairActions.AddRange(s71500Devices.Select<Device, Action>(device => () =>
            {
                FixPowerModuleSlotName(device);
            }));
            this._repairActions.AddRange(s71500Devices.Select<Device, Action>(device => () =>
            {
                this.FixSlot32(device);
            }));
        }

        private void CheckS7400ProposedOrderQuantityOfRacks()
        {
            List<Device> S7400Devices =
                this._solutionGraph.GetIdentifiables<Device>().ToList().Where(d => d.DeviceTypeId == "S7_400")
                    .ToList();
            this._repairActions.AddRange(S7400Devices.Select<Device, Action>(device => () =>
            {
                // The quantity fix itself lives in S7400Helper; one call is queued per S7_400
                // device.
                S7400Helper.FixRacksProposedOrderQuantity(this._solutionGraph, device);
            }));
        }

        /// <summary>
        /// For every device, obsolete SIPLUS properties are queued for removal, while the extreme
        /// rail mapping is applied at once.
        /// </summary>
        private void CheckSiplusProperties()
        {
            foreach (Device device in this._solutionGraph.GetIdentifiables<Device>())
            {
                this.RemoveObsoleteSiplusProperties(device);
                MapOldSiplusExtremeRailPropertiesToNewValues(device);
            }
        }

        /// <summary>
        /// The count and equipment identifier fixes are always queued. If any
        /// SizerDriveSystemProject device exists, only its count and lock update is queued, and the
        /// older conversions below are skipped. Otherwise, projects with SizerConfiguration are
        /// converted, and other projects holding SizerDriveSystem devices lose those devices.
        /// </summary>
        private void CheckSizer()
        {
            this._repairActions.Add(this.FixSizerDevicesCount);
            this._repairActions.Add(this.FixSizerEquipmentIdentifiers);

            List<Device> definedDevices = this._solutionGraph.GetIdentifiables<Device>()
                .Where(d => d.DeviceTypeId == "SizerDriveSystemProject").ToList();
            if (definedDevices.Any())
            {
                this._repairActions.AddRange(definedDevices.Select<Device, Action>(p => () =>
                {
                    this.FixOldSizerProjectWithoutConfiguration2(p);
                }));
                return;
            }

            //Convert old Projects
            List<Project> allProjects = this._solutionGraph.GetIdentifiables<Project>().ToList();
            var projectsToFix = allProjects.Where(project => project.GetProperty("SizerConfiguration") != null)
                .ToList();
            if (projectsToFix.Any())
            {
                this._repairActions.AddRange(projectsToFix.Select<Project, Action>(p => () =>
                {
                    this.FixOldSizerProject(p);
                }));
            }

            // Projects already picked for conversion are excluded, so a project is either
            // converted or cleared, never both.
            List<Project> projectsWithoutSizerConfig = allProjects.Except(projectsToFix)
                .Where(project => this._solutionGraph.GetDevices(project).Any(device => device.DeviceTypeId == "SizerDriveSystem"))
                .ToList();
            if (projectsWithoutSizerConfig.Any())
            {
                this._repairActions.AddRange(projectsWithoutSizerConfig.Select<Project, Action>(p => () =>
                {
                    this.FixOldSizerProjectWithoutConfiguration(p);
                }));
            }
        }

        /// <summary>
        /// Makes hidden slots visible when the module plugged in them occupies a single slot. Empty
        /// hidden slots stay hidden.
        /// </summary>
        private void CheckSlotVisibility()
        {
            IEnumerable<Slot> slots = this._solutionGraph.GetIdentifiableAssociations<Slot>();
            if (slots == null)
            {
                return;
            }

            foreach (Slot slot in slots)
            {
                if (!slot.Visible)
                {
                    Module module = slot.PluggedModule(this._solutionGraph);
                    if (null != module)
                    {
                        // A missing SlotCount or a value of exactly 1 makes the slot visible. A
                        // module with, say, SlotCount 2 keeps its extra hidden slots.
                        ValueWithUnit slotCount = this._productService.GetArticlePropertyValue(module.Mlfb, "SlotCount");
                        if (slotCount.IsNull || slotCount == 1.As(Unit.Number))
                        {
                            this._repairActions.Add(() =>
                            {
                                slot.Visible = true;
                            });
                        }
                    }
                }
            }
        }

        private void CheckSoftStarters()
        {
            IEnumerable<Device> softStarters =
                this._solutionGraph.GetIdentifiables<Device>().ToList().Where(d => d.DeviceTypeId == "SoftStarters");
            // Queues the conversion to 3RW40 for every SoftStarters device.
            this._repairActions.AddRange(softStarters.Select<Device, Action>(d => () =>
            {
                this.FixSoftStarter(d);
            }));
        }

        /// <summary>
        /// Applied at once. A software-type connection between two devices stays only when exactly
        /// one end is software; when both or neither are, it is removed. Connections whose ends
        /// aren't both devices are left alone.
        /// </summary>
        private void CheckSoftwareConnections()
        {
            var connectionsToDelete = new List<Connection>();
            foreach (Connection connection in this._solutionGraph.GetIdentifiableAssociations<Connection>().Where(c =>
                         SoftwareConnectionsHelper.SoftwareConnectionTypes.Contains(c.ConnectionType)))
            {
                if (connection.Source is not Device sourceDevice || connection.Target is not Device targetDevice)
                {
                    continue;
                }

                bool isSoftware = SoftwareConnectionsHelper.IsSoftware(this._productService, sourceDevice);
                bool isSoftware2 = SoftwareConnectionsHelper.IsSoftware(this._productService, targetDevice);
                if (isSoftware && isSoftware2 || !isSoftware && !isSoftware2)
                {
                    connectionsToDelete.Add(connection);
                }
            }

            ConnectionHelper.Remove(this._solutionGraph, connectionsToDelete.Distinct().ToArray());
        }

        /// <summary>
        /// Applied at once: removes three specific property keys from every edge. The property list
        /// is copied with ToList so keys can be removed during the loop.
        /// </summary>
        private void CheckOrderAsPackageWithIpcOption()
        {
            foreach (IEdge edge in this._solutionGraph.Edges)
            {
                foreach (KeyValuePair<string, object> property in edge.GetProperties(true).ToList())
                {
                    if (property.Key is "GraphPath{G{Id=HDBJTrazArbhpo9B}}" or "GraphPath{G{Id=HyEfYQNk4QNfoBmj}}"
                        or "GraphPath{G{Id=NLGQG45HGWPlkCOo}}")
                    {
                        edge.RemoveProperty(property.Key);
                    }
                }
            }
        }

        /// <summary>
        /// For modules carrying a two-slot base unit accessory, queues replacing it with the
        /// single-slot equivalent. It then queues removal of every two-slot base unit article found
        /// now. The module fixes are queued first, and they have already removed those accessories
        /// when the removals run.
        /// </summary>
        private void CheckTwoSlotBaseUnit()
        {
            foreach (Device device in this._solutionGraph.GetIdentifiables<Device>())
            {
                IEnumerable<Module> twoSlotModules = device.GetArticlesPluggedInRacks<Module>(this._solutionGraph)?.Where(this.HasTwoSlotBaseUnit);
                this._repairActions.AddRange(twoSlotModules?.Select(d => new Action(() => { this.FixTwoSlotBaseUnit(d); })) ?? null);
            }

            IEnumerable<Article> twoSlotBaseUnits = this._solutionGraph.GetIdentifiables<Article>()
                .Where(a => this.IsTwoSlotBaseUnit(a.Mlfb));
            this._repairActions.AddRange(twoSlotBaseUnits?.Select(d => new Action(() => { this.FixTwoSlotBaseUnitOrder(d); })) ?? null);
        }

        /// <summary>
        /// Applied at once: battery modules in racks linked to a UPS module of a SitopPsu8600
        /// device become accessories of that UPS module.
        /// </summary>
        private void CheckUps8600()
        {
            IEnumerable<Device> psu8600Devices = this.FindPsu8600Devices();
            if (psu8600Devices == null)
            {
                return;
            }

            IDictionary<Module, Rack> modulesToRacksCorrelation =
                this.FindRacksConnectedWithUps8600Modules(psu8600Devices);
            this.ConvertOldUps8600Modules(modulesToRacksCorrelation);
        }

        /// <summary>
        /// Devices holding an XB000 article get the type ScalanceXB000 unless they already have it.
        /// </summary>
        private void CheckXb000DeviceType()
        {
            foreach (Article article in this._solutionGraph.GetIdentifiables<Article>().Where(article =>
                         Xb000.GetAll().Contains(article.Mlfb)))
            {
                Device device = this._solutionGraph.GetParent<Device>(article);
                if (null != device && device.DeviceTypeId != "ScalanceXB000")
                {
                    this._repairActions.Add(() =>
                    {
                        device.DeviceTypeId = "ScalanceXB000";
                    });
                }
            }
        }

        /// <summary>
        /// Devices holding one of these three MLFBs get the type ScalanceXC100 unless they already
        /// have it.
        /// </summary>
        private void CheckXc100DeviceType()
        {
            foreach (Article article in this._solutionGraph.GetIdentifiables<Article>().Where(article =>
                         article.Mlfb == "6GK5100-4AW00-2FA2" || article.Mlfb == "6GK5100-4AV00-2FA2" ||
                         article.Mlfb == "6GK5100-4AV00-2DA2"))
            {
                Device device = this._solutionGraph.GetParent<Device>(article);
                if (null != device && device.DeviceTypeId != "ScalanceXC100")
                {
                    this._repairActions.Add(() =>
                    {
                        device.DeviceTypeId = "ScalanceXC100";
                    });
                }
            }
        }

        /// <summary>
        /// Devices holding an XF200 article get the type ScalanceXF200 unless they already have it.
        /// </summary>
        private void CheckXf200DeviceType()
        {
            foreach (Article article in this._solutionGraph.GetIdentifiables<Article>()
                         .Where(article => Xf200.GetAll().Contains(article.Mlfb)))
            {
                Device device = this._solutionGraph.GetParent<Device>(article);

                if (null != device && device.DeviceTypeId != "ScalanceXF200")
                {
                    this._repairActions.Add(() =>
                    {
                        device.DeviceTypeId = "ScalanceXF200";
                    });
                }
            }
        }

        /// <summary>
        /// Only the values Yes and No are converted, to true and false; any other value, including
        /// True or False strings, is kept as is.
        /// </summary>
        private void ConvertMotionControlToBool()
        {
            foreach (Device device in this._solutionGraph.GetIdentifiables<Device>())
            {
                object enabled = device.GetProperty("MotionEnabled");
                if (!string.IsNullOrEmpty(enabled?.ToString()))
                {
                    if (enabled.ToString() == "Yes" || enabled.ToString() == "No")
                    {
                        device.SetProperty("MotionEnabled", enabled?.ToString() == "Yes", true);
                    }
                }
            }
        }

        /// <summary>
        /// Standard becomes false and StandardAndFailsafe becomes true; any other value is kept.
        /// </summary>
        private void ConvertFailsafeToBool()
        {
            foreach (Device device in this._solutionGraph.GetIdentifiables<Device>())
            {
                object failsafeObj = device.GetProperty("Failsafe");
                if (!string.IsNullOrEmpty(failsafeObj?.ToString()))
                {
                    if (failsafeObj.ToString() == "Standard" || failsafeObj.ToString() == "StandardAndFailsafe")
                    {
                        device.SetProperty("Failsafe", failsafeObj?.ToString() == "StandardAndFailsafe", true);
                    }
                }
            }
        }

        /// <summary>
        /// Queues only a popup, shown once, when any DriveTrain network exists; the graph is left
        /// unchanged.
        /// </summary>
        private void CheckIfDriveTrain()
        {
            if (this._solutionGraph.GetIdentifiables<Network>().Where(n => n.NetworkType == "DriveTrain").Any())
            {
                this._repairActions.Add(() =>
                {
                    return new PopupToShow(this._textAppComponent.GetText("DriveTrain.OldProject.PopupTitle"),
                        this._textAppComponent.GetText("DriveTrain.OldProject.PopupDescription"),
                        PopupToShowButtons.Ok,
                        PopupToShowIcon.Error);
                });
            }
        }

        /// <summary>
        /// For each UPS module, every module plugged in its battery rack becomes a new accessory of
        /// the UPS module. The old modules are then removed, and the rack is removed once empty.
        /// This order reads the modules before they are deleted.
        /// </summary>
        private void ConvertOldUps8600Modules(
            IDictionary<Module, Rack> modulesRacksCorrelation)
        {
            foreach (Module ups8600Module in modulesRacksCorrelation.Keys)
            {
                Rack rack = modulesRacksCorrelation[ups8600Module];
                var oldBatteryModules = rack.GetPluggedModules(this._solutionGraph).ToList();

                this.AddNewBatteryAccessoriesToUpsModule(ups8600Module, oldBatteryModules);
                this.DeleteOldBatteryModules(oldBatteryModules);
                this.DeleteRackIfEmpty(rack);
            }
        }

        /// <summary>
        /// Replaces a module node with an Accessory of the same MLFB and rewires its edges. Slot
        /// edges get special handling so the accessory can hang from the slot owner's parent.
        /// </summary>
        private void ConvertToAccessory(Module module)
        {
            var accessory = new Accessory(module.Mlfb);
            // The new object's own Type is saved and restored around the property copy, so the
            // module's Type does not carry over.
            string oldType = accessory.Type;
            module.CopyPropertiesTo(accessory);
            accessory.Type = oldType;

            IGraph solutionGraph = this._solutionGraph;
            // Edges are listed before the node is removed so they can be reattached to the
            // replacement.
            var incomingEdges = solutionGraph.GetIncomingEdges(module).ToList();
            var outgoingEdges = solutionGraph.GetOutgoingEdges(module).ToList();
            solutionGraph.UncheckedRemoveNode(module);
            solutionGraph.AddNode(accessory);
            foreach (IEdge incomingEdge in incomingEdges)
            {
                if (incomingEdge is Slot)
                {
                    INode source = incomingEdge.Source;
                    INode parent = solutionGraph
                        .GetIncomingEdges(source, AggregationType.Default).FirstOrDefault(x => !(x is Slot))?.Source;
                    // With no non-slot parent of the slot's source, the slot simply points at the
                    // accessory. Otherwise the slot edge is pointed at its own source, and a new
                    // association links that parent to the accessory.
                    if (parent == null)
                    {
                        incomingEdge.Target = accessory;
                    }
                    else
                    {
                        incomingEdge.Target = incomingEdge.Source;
                        var correctEdge = new IdentifiableAssociation { Target = accessory, Source = parent };
                        solutionGraph.AddEdge(correctEdge);
                    }
                }
                else
                {
                    incomingEdge.Target = accessory;
                }
            }

            foreach (IEdge outgoingEdge in outgoingEdges)
            {
                outgoingEdge.Source = accessory;
            }
        }

        /// <summary>
        /// Mirror of ConvertToAccessory without slot handling: every incoming edge targets the new
        /// module, and every outgoing edge starts from it.
        /// </summary>
        private void ConvertToModule(Accessory accessory)
        {
            var module = new Module(accessory.Mlfb);
            string oldType = module.Type;
            accessory.CopyPropertiesTo(module);
            module.Type = oldType;

            ISolutionGraph graph = this._solutionGraph;
            var incomingEdges = graph.GetIncomingEdges(accessory).ToList();
            var outgoingEdges = graph.GetOutgoingEdges(accessory).ToList();
            graph.UncheckedRemoveNode(accessory);
            graph.AddNode(module);
            foreach (IEdge incomingEdge in incomingEdges)
            {
                incomingEdge.Target = module;
            }

            foreach (IEdge outgoingEdge in outgoingEdges)
            {
                outgoingEdge.Source = module;
            }
        }

        /// <summary>
        /// Replaces a module with a Rack of the same MLFB. It keeps the rack's own Type and moves
        /// every edge end from the module to the rack.
        /// </summary>
        private void ConvertToRack(Module module)
        {
            var rack = new Rack(module.Mlfb);
            string oldType = rack.Type;

            module.CopyPropertiesTo(rack);
            rack.Type = oldType;

            ISolutionGraph graph = this._solutionGraph;
            var incomingEdges = graph.GetIncomingEdges(module).ToList();
            var outgoingEdges = graph.GetOutgoingEdges(module).ToList();
            graph.UncheckedRemoveNode(module);
            graph.AddNode(rack);
            foreach (IEdge incomingEdge in incomingEdges)
            {
                incomingEdge.Target = rack;
            }

            foreach (IEdge outgoingEdge in outgoingEdges)
            {
                outgoingEdge.Source = rack;
            }
        }

        /// <summary>
        /// Tests the CreatedByAutoRule flag, which FixOldDc24VoltNetworkInterface sets so a
        /// migrated interface isn't picked again.
        /// </summary>
        private static bool CreatedByAutoRule(NetworkInterface networkInterface)
        {
            return networkInterface.GetBooleanProperty("CreatedByAutoRule");
        }

        private void DeleteOldBatteryModules(IEnumerable<Module> oldBatteryModules)
        {
            foreach (Module oldBatteryModule in oldBatteryModules)
            {
                this._solutionGraph.Remove(oldBatteryModule);
            }
        }

        /// <summary>
        /// Removes the rack only after its last plugged module is gone.
        /// </summary>
        private void DeleteRackIfEmpty(Rack rack)
        {
            IEnumerable<Module> anyModulesTheRackContains = rack.GetPluggedModules(this._solutionGraph);
            if (anyModulesTheRackContains.Any())
            {
                return;
            }

            this._solutionGraph.Remove(rack);
        }

        /// <summary>
        /// Queued actions may run after earlier ones removed the interface or network, so both are
        /// checked before disconnecting.
        /// </summary>
        private void Disconnect(NetworkInterface networkInterface, Network network)
        {
            if (!this._solutionGraph.ExistsIdentifiable(networkInterface) ||
                !this._solutionGraph.ExistsIdentifiable(network))
            {
                return;
            }

            this._solutionGraph.Disconnect(networkInterface, network);
        }

        /// <summary>
        /// Returns null rather than an empty sequence when the graph reports no identifiables;
        /// CheckUps8600 tests for that.
        /// </summary>
        private IEnumerable<Device> FindPsu8600Devices()
        {
            IEnumerable<Device> devices = this._solutionGraph.GetIdentifiables<Device>();
            if (devices == null)
            {
                return null;
            }

            return devices.Where(device => device.DeviceTypeId == "SitopPsu8600");
        }

        /// <summary>
        /// Maps each UPS module with MLFB 6EP4197-8AB00-0XY0 to the rack its UpsBatsConnection
        /// points at. The target must be one of the same device's unplugged racks; otherwise the
        /// module is not mapped.
        /// </summary>
        private IDictionary<Module, Rack> FindRacksConnectedWithUps8600Modules(
            IEnumerable<Device> devices)
        {
            var modulesToRacksCorrelation = new Dictionary<Module, Rack>();
            foreach (Device device in devices)
            {
                List<Rack> racks = device.GetArticlesUnplugged<Rack>(this._solutionGraph).ToList();
                foreach (Rack rack in racks)
                {
                    IEnumerable<Module> modules = rack.GetPluggedModules(this._solutionGraph);
                    foreach (Module module in modules.Where(module => module.Mlfb == "6EP4197-8AB00-0XY0"))
                    {
                        Connection connection = this._solutionGraph.GetDirectOutgoingConnections(module)
                            .FirstOrDefault(c => c.ConnectionType == "UpsBatsConnection");
                        if (null != connection)
                        {
                            Rack correctRack = racks.FirstOrDefault(r => r.Id == connection.Target.Id);
                            if (null != correctRack)
                            {
                                modulesToRacksCorrelation.Add(module, correctRack);
                            }
                        }
                    }
                }
            }

            return modulesToRacksCorrelation;
        }

        /// <summary>
        /// Turns the percent ConcurrencyFactor into a fraction and removes it, e.g. 80 gives 0.8.
        /// The fraction stays in effect for later modules until another factor is read; before any
        /// is read it is 0. Every module then has its SumCurrent scaled by the current value.
        /// </summary>
        private void FixConcurrencyFactorEt200SEt200Pro(Device device)
        {
            IEnumerable<Module> modules = device.GetArticlesPluggedInRacks<Module>(this._solutionGraph);
            double concurrencyFactor = 0;
            foreach (Module module in modules)
            {
                if (module.ContainsKey("ConcurrencyFactor"))
                {
                    concurrencyFactor = GetDoubleProperty(module, "ConcurrencyFactor") / 100;
                    module.RemoveProperty("ConcurrencyFactor");
                }

                AdjustSumCurrent(module, concurrencyFactor);
            }
        }

        /// <summary>
        /// Like the ET200_S and ET200_PRO fix, but ET200_AL modules are excluded. A module's factor
        /// is adopted only when it has a base unit with infeed, while the factor property is
        /// removed from every module that carries it.
        /// </summary>
        private void FixConcurrencyFactorEt200Sp(Device device)
        {
            IEnumerable<Module> modules = device.GetArticlesPluggedInRacks<Module>(this._solutionGraph)
                .Where(m => !this._productService.IsMemberOfDeviceType(m.Mlfb, "ET200_AL"));
            double concurrencyFactor = 0;
            foreach (Module module in modules)
            {
                if (module.ContainsKey("ConcurrencyFactor"))
                {
                    if (this.HasBaseUnitWithInfeed(module))
                    {
                        concurrencyFactor = GetDoubleProperty(module, "ConcurrencyFactor") / 100;
                    }

                    module.RemoveProperty("ConcurrencyFactor");
                }

                AdjustSumCurrent(module, concurrencyFactor);
            }
        }

        /// <summary>
        /// When a rack has more slots than its database slot types, the surplus count is taken from
        /// the start of the slot list. Example: 6 slots and 4 types empties the first 2. Their
        /// articles are unplugged, removed, added directly to the device, and the slot is deleted.
        /// </summary>
        private void FixExtensionPanelSlotCounts(Device device)
        {
            foreach (Rack rack in device.GetArticlesUnplugged<Rack>(this._solutionGraph).ToList())
            {
                List<Slot> slots = rack.GetSlots(this._solutionGraph, true).ToList();
                List<SlotType> slotTypes = this._productService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, rack.RackType).ToList();

                if (slots.Count > slotTypes.Count)
                {
                    foreach (Slot slot in slots.Take(slots.Count - slotTypes.Count))
                    {
                        var articlesInSlot = slot.GetArticlesAll(this._solutionGraph).ToArray();
                        slot.Unplug();
                        foreach (Article article in articlesInSlot)
                        {
                            this._solutionGraph.Remove(article);
                        }

                        device.Add(articlesInSlot, this._solutionGraph);
                        rack.RemoveSlot(slot, this._solutionGraph);
                    }
                }
            }
        }

        /// <summary>
        /// Gives an ET200_SP rack a power supply slot named 100 when it has none. Every slot moves
        /// one position up, and the new slot takes the old lowest position: positions 0..3 become
        /// 1..4, and slot 100 goes to 0. Min throws on a rack with no slots.
        /// </summary>
        private void FixImInPowerSupplySlot(Device device)
        {
            Rack rack = device.GetArticlesUnplugged<Rack>(this._solutionGraph).FirstOrDefault();
            if (null == rack)
            {
                return;
            }

            List<Slot> slots = rack.GetSlots(this._solutionGraph).ToList();
            Slot pmSlot = slots.FirstOrDefault(s => s.Name == (100).ToString());
            if (null != pmSlot)
            {
                return;
            }

            int position = slots.Min(x => x.SlotPositionInRack);
            foreach (Slot slot in slots)
            {
                slot.SlotPositionInRack = slot.SlotPositionInRack + 1;
            }

            pmSlot = SolutionFactory.CreateSlot((100).ToString(), position);
            rack.Add(pmSlot, position, this._solutionGraph);
        }

        /// <summary>
        /// Called during analysis. For each module that cannot carry a bus adapter but does, one
        /// action is queued that removes the adapters and returns a warning popup, so several
        /// modules give several popups.
        /// </summary>
        private void RemoveIncompatibleBusAdapters(Device device)
        {
            foreach (Module module in device.GetArticlesAll<Module>(this._solutionGraph))
            {
                if (Et200SpHelper.ModuleCanNotHaveBusAdapter(module.Mlfb, this._productService))
                {
                    var busAdapters = module.GetAccessories(this._solutionGraph)
                        .Where(a => this._productService.IsMemberOfArticleGroup(a.Mlfb, "BusAdapter")).ToList();
                    if (!busAdapters.Any())
                    {
                        continue;
                    }

                    this._repairActions.Add(() =>
                    {
                        this._solutionGraph.Remove(busAdapters);
                        return new PopupToShow(
                            this._textAppComponent.GetText("Et200Sp.IncompatibleBusAdapters.PopupTitle"),
                            this._textAppComponent.GetText("Et200Sp.IncompatibleBusAdapters.PopupDescription"),
                            PopupToShowButtons.Ok,
                            PopupToShowIcon.Warning);
                    });
                }
            }
        }

        /// <summary>
        /// Assigns every article plugged in the device's racks to the base configuration option,
        /// which CheckConfigurationOptions created before queuing this.
        /// </summary>
        private void FixOldConfigurationOption(Device device)
        {
            IEnumerable<Article> articlesAllPluggedInRacks = device.GetArticlesAllPluggedInRacks<Article>(this._solutionGraph);
            ConfigurationOption basisOption = ConfigurationOptionHelper.GetBaseConfigurationOption(this._solutionGraph);
            articlesAllPluggedInRacks.ForEach(module =>
            {
                ConfigurationOptionHelper.AssignToConfigurationOption(this._solutionGraph, basisOption, module);
            });
        }

        /// <summary>
        /// Marks the interface as auto-created and sets its Dc24VoltInterfaceType from the owning
        /// article, so CheckOldDc24VNetworkInterfaces won't pick it up again.
        /// </summary>
        private void FixOldDc24VoltNetworkInterface(NetworkInterface networkInterface)
        {
            Article article = NetworkHelper.GetArticleForNetworkInterface(this._solutionGraph, networkInterface);
            string newType = this.GetDc24VoltTypeForConversion(article);
            networkInterface.SetBooleanProperty("CreatedByAutoRule", true);
            networkInterface.SetProperty("Dc24VoltInterfaceType", newType);
        }

        /// <summary>
        /// Moves the sizer configuration from the project to a new SizerDriveSystemProject device
        /// in the parent project. The device's name is made unique against the sizer device names
        /// with the {0}_{1} pattern. SizerDeviceCount is renamed to SizerDevicesCount on the
        /// project, the project and every sizer device are locked, and each device records its own
        /// name as SizerDeviceName.
        /// </summary>
        private void FixOldSizerProject(Project project)
        {
            var devices = this._solutionGraph.GetDevices(project)
                .Where(device => device.DeviceTypeId == "SizerDriveSystem").ToList();
            IEnumerable<string> names = devices.Select(device => device.Name);

            var sizerConfiguration = project.GetProperty("SizerConfiguration");
            object sizerDeviceCount = project.GetProperty("SizerDeviceCount");
            project.RemoveProperty("SizerDeviceCount");
            project.RemoveProperty("SizerConfiguration");
            project.SetProperty("SizerDevicesCount", sizerDeviceCount);
            project.SetProperty("Locked", bool.TrueString);

            Project parentProject = this._solutionGraph.GetParent<Project>(project);
            string newName = this._productService.GetText("SizerDriveSystemProject", this._localeAppComponent.CurrentCulture);
            var parentDevice = (Device)this._solutionGraph.CreateDevice(parentProject,
                NameHelper.CreateUniqueName(newName, "{0}_{1}", names), "SizerDriveSystemProject");
            parentDevice.SetProperty("SizerConfiguration", sizerConfiguration);
            parentDevice.SetProperty("SizerDevicesCount", sizerDeviceCount);
            devices.ForEach(d => d.SetProperty("SizerDeviceName", d.Name));
            devices.ForEach(d => d.SetProperty("Locked", bool.TrueString));
            devices.ForEach(d => d.RemoveProperty("SizerConfiguration"));
        }

        /// <summary>
        /// Removes every SizerDriveSystem device from a project that has no SizerConfiguration; the
        /// device list is copied before removing.
        /// </summary>
        private void FixOldSizerProjectWithoutConfiguration(Project project)
        {
            this._solutionGraph.GetDevices(project).ToList()
                .Where(device => device.DeviceTypeId == "SizerDriveSystem").ToList()
                .ForEach(device => this._solutionGraph.Remove(device));
        }

        /// <summary>
        /// Counts the SizerDriveSystem devices in the whole graph, not only near this device,
        /// stores that count as a string, and locks all of them.
        /// </summary>
        private void FixOldSizerProjectWithoutConfiguration2(Device device)
        {
            List<Device> devices = this._solutionGraph.GetIdentifiables<Device>()
                .Where(d => d.DeviceTypeId == "SizerDriveSystem").ToList();

            device.SetProperty("SizerDevicesCount", devices.Count.ToString());
            devices.ForEach(d => d.SetProperty("Locked", bool.TrueString));
        }

        /// <summary>
        /// Renames slots by position: position 0 becomes 0-A and position 1 becomes 0-B; other
        /// slots keep their names. Only the device's first unplugged rack is handled.
        /// </summary>
        private void FixSlotNames(Device device)
        {
            Rack rack = device.GetArticlesUnplugged<Rack>(this._solutionGraph).FirstOrDefault();
            if (null == rack)
            {
                return;
            }

            foreach (Slot slot in rack.GetSlots(this._solutionGraph))
            {
                Slot slot1 = slot;
                string slotName;
                switch (slot.SlotPositionInRack)
                {
                    case 0:
                        slotName = "0-A";
                        break;
                    case 1:
                        slotName = "0-B";
                        break;
                    default:
                        slotName = slot.Name;
                        break;
                }

                slot1.Name = slotName;
            }
        }

        /// <summary>
        /// Renames a slot named PM on the first rack to 100; a rack without one is left alone.
        /// </summary>
        private void FixPowerModuleSlotName(Device device)
        {
            Rack rack = device.GetArticlesUnplugged<Rack>(this._solutionGraph).FirstOrDefault();
            if (null == rack)
            {
                return;
            }

            Slot slot = rack.GetSlots(this._solutionGraph).FirstOrDefault(s => s.Name == "PM");
            if (null == slot)
            {
                return;
            }

            slot.Name = "100";
        }
        
        /// <summary>
        /// When the SiplusCatalog and ActiveBackplaneBus values are truthy and
        /// ActiveBackplaneBusSlots is 8, the slot count becomes 4.
        /// HasAutoCorrectedActiveBackplaneBusSlots is set to record the change; any other count is
        /// kept.
        /// </summary>
        private static void FixActiveBackplaneBusSlots(Device device)
        {
            var isSiplus = device.GetProperty("SiplusCatalog");
            var activeBackplaneBus = device.GetProperty("ActiveBackplaneBus");
            var busSlots = device.GetKeyValueAsInt("ActiveBackplaneBusSlots");

            if (isSiplus.IsTruthy() && activeBackplaneBus.IsTruthy() && busSlots == 8)
            {
                device.SetProperty("ActiveBackplaneBusSlots", 4);
                device.SetProperty("HasAutoCorrectedActiveBackplaneBusSlots", true);
            }
        }
        
        /// <summary>
        /// For the two listed CPU MLFBs, every Profibus interface running in slave mode is
        /// disconnected; master interfaces stay connected.
        /// </summary>
        private void FixS71500S71516ProfibusInterface(Device device)
        {
            var mlfbs = new[] { "6ES7516-3AN01-0AB0", "6ES7516-3FN01-0AB0" };
            IEnumerable<Module> modulesByMlfb = device.GetArticlesPluggedInRacks<Module>(this._solutionGraph)
                .Where(mod => mlfbs.Contains(mod.Mlfb));
            foreach (Module mod in modulesByMlfb)
            {
                var networkInterfaces = mod.GetNetworkInterfaces(this._solutionGraph)
                    .Where(n => n.NetworkType == "Profibus")
                    .Where(n => n.RunningMode == RunningModes.GetSlave(n.NetworkType));
                foreach (NetworkInterface networkInterface in networkInterfaces)
                {
                    this._solutionGraph.Disconnect(networkInterface);
                }
            }
        }

        /// <summary>
        /// Applied at once. Null, empty or None become No; SiplusExtremeRail or EN50155 become Yes;
        /// any other value, such as an existing Yes, is kept.
        /// </summary>
        private static void MapOldSiplusExtremeRailPropertiesToNewValues(Device device)
        {
            var propertyValue = device.GetProperty("SiplusExtremeRail") as string;

            if (string.IsNullOrEmpty(propertyValue) || propertyValue == "None")
            {
                device.SetProperty("SiplusExtremeRail", "No");
            }
            else if (propertyValue == "SiplusExtremeRail" || propertyValue == "EN50155")
            {
                device.SetProperty("SiplusExtremeRail", "Yes");
            }
        }

        /// <summary>
        /// Removes SizerDevicesCount from projects that have neither child devices nor child
        /// projects.
        /// </summary>
        private void FixSizerDevicesCount()
        {
            foreach (Project project in this._solutionGraph.GetIdentifiables<Project>())
            {
                if (project.ContainsKey("SizerDevicesCount"))
                {
                    int deviceCount = this._solutionGraph.GetChildren<Device>(project).Count();
                    int projectCount = this._solutionGraph.GetChildren<Project>(project).Count();
                    if (deviceCount + projectCount == 0)
                    {
                        project.RemoveProperty("SizerDevicesCount");
                    }
                }
            }
        }

        /// <summary>
        /// Strips the three equipment identifier entries from devices of sizer device types by
        /// editing the Properties collection directly.
        /// </summary>
        private void FixSizerEquipmentIdentifiers()
        {
            foreach (Device device in this._solutionGraph.GetIdentifiables<Device>()
                         .Where(d => SizerDeviceTypes.DeviceTypes.Contains(d.DeviceTypeId)))
            {
                device.Properties.Remove("EquipmentLocation");
                device.Properties.Remove("EquipmentUnit");
                device.Properties.Remove("EquipmentLabel");
            }
        }

        /// <summary>
        /// Empties slot 32 on every rack: its articles are removed with the slot and then added
        /// directly to the device.
        /// </summary>
        private void FixSlot32(Device device)
        {
            foreach (Rack rack in device.GetArticlesUnplugged<Rack>(this._solutionGraph).ToList())
            {
                Slot slot32 = rack.GetSlots(this._solutionGraph).FirstOrDefault(s => s.Name == (32).ToString());
                if (null == slot32)
                {
                    continue;
                }

                Article[] articles = slot32.GetArticlesAll(this._solutionGraph).ToArray();
                this._solutionGraph.Remove(articles);
                this._solutionGraph.Remove(slot32);
                device.Add(articles, this._solutionGraph);
            }
        }

        /// <summary>
        /// Retypes the device as 3RW40 and rebuilds it through a device modifier. The accessory
        /// MLFBs of the device and of the module in the first slot are gathered before the rack and
        /// device accessories are removed. The module's MLFB is then placed in any slot with those
        /// accessories, and a user selection is created. Without a rack or slot, only the type
        /// changes.
        /// </summary>
        private void FixSoftStarter(Device device)
        {
            device.DeviceTypeId = "3RW40";
            Rack rack = device.GetArticlesUnplugged<Rack>(this._solutionGraph).FirstOrDefault();
            if (null == rack)
            {
                return;
            }

            Slot slot = rack.GetSlots(this._solutionGraph).FirstOrDefault();
            if (null == slot)
            {
                return;
            }

            Module module = this._solutionGraph.GetModule(slot);
            var accessories = this._solutionGraph.GetAccessories(device).ToList();
            IEnumerable<Accessory> totalAccessories = module != null
                ? this._solutionGraph.GetAccessories(module).Union(accessories)
                : accessories;
            var selectedMlfbs = totalAccessories.Select(a => a.Mlfb).ToList();

            this._solutionGraph.Remove(rack);
            foreach (Accessory accessory in accessories)
            {
                this._solutionGraph.Remove(accessory);
            }

            IDeviceModifier deviceModifier = this._deviceFactoryService.GetDeviceModifier(this._solutionGraph, device);
            if (null != module)
            {
                deviceModifier.AddArticleToAnySlot(module.Mlfb);
                deviceModifier.AddAccessories(module, selectedMlfbs);
            }

            deviceModifier.CreateUserSelection();
        }

        /// <summary>
        /// Removes a non-empty SumCurrent from every module, order-only modules included, that
        /// isn't in the SumCurrentConsumption group.
        /// </summary>
        private void FixSumCurrentEt200Al(Device device)
        {
            foreach (Module module in device.GetArticlesAllWithOrderOnly<Module>(this._solutionGraph))
            {
                if (!this._productService.IsMemberOfArticleGroup(module.Mlfb, "SumCurrentConsumption"))
                {
                    if (!string.IsNullOrEmpty(module.GetProperty("SumCurrent")?.ToString()))
                    {
                        module.RemoveProperty("SumCurrent");
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the module's two-slot base accessory for the single-slot one: TwoSlotWithInput
        /// gives the 0DA0 accessory, and any other two-slot unit gives 0BA0.
        /// </summary>
        private void FixTwoSlotBaseUnit(Module module)
        {
            Accessory twoSlotBaseAccessory = this._solutionGraph.GetAccessories(module).FirstOrDefault(a => this.IsTwoSlotBaseUnit(a.Mlfb));
            if (twoSlotBaseAccessory == null)
            {
                return;
            }

            this._solutionGraph.Remove(twoSlotBaseAccessory);

            this._solutionGraph.AddAccessory(module, twoSlotBaseAccessory.Mlfb == TwoSlotWithInput
                ? new Accessory("6ES7193-6BP00-0DA0")
                : new Accessory("6ES7193-6BP00-0BA0"));
        }

        /// <summary>
        /// The article may already have been removed by FixTwoSlotBaseUnit, which runs earlier in
        /// the queue, so existence is checked first.
        /// </summary>
        private void FixTwoSlotBaseUnitOrder(Article article)
        {
            if (this._solutionGraph.ExistsIdentifiable(article))
            {
                this._solutionGraph.Remove(article);
            }
        }

        /// <summary>
        /// Power supply articles give Dc24VoltPowerSupply. Others give Dc24Volt2L when
        /// InfeedBySeparateDc24VoltPowerSupply converts to true, and Dc24Volt1L otherwise or when
        /// it is missing. Convert.ToBoolean throws for strings other than True or False.
        /// </summary>
        private string GetDc24VoltTypeForConversion(Article article)
        {
            if (this._productService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply"))
            {
                return "Dc24VoltPowerSupply";
            }

            object infeedSeparatePowerSupplyValue = article.GetProperty("InfeedBySeparateDc24VoltPowerSupply");
            bool hasSeparateInfeedPowerSupply = infeedSeparatePowerSupplyValue != null &&
                                                Convert.ToBoolean(infeedSeparatePowerSupplyValue,
                                                    CultureInfo.InvariantCulture);
            return hasSeparateInfeedPowerSupply ? "Dc24Volt2L" : "Dc24Volt1L";
        }

        /// <summary>
        /// Missing properties give 0. Strings are parsed with the invariant culture, so "2.5" gives
        /// 2.5 and "2,5" throws FormatException.
        /// </summary>
        private static double GetDoubleProperty(Module module, string key)
        {
            object property = module.GetProperty(key);
            return null != property ? Convert.ToDouble(property, CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>
        /// Returns the first option group whose MLFB position equals mlfbPosition, or null when
        /// none does.
        /// </summary>
        private IBusinessObject GetOptionGroupByMlfbPosition(IXGraph ipcTypeStructure,
            IDictionary<IBusinessObject, IEnumerable<IBusinessObject>> ipcOptions, int mlfbPosition)
        {
            foreach (KeyValuePair<IBusinessObject, IEnumerable<IBusinessObject>> pair in ipcOptions)
            {
                int groupMlfbPosition = this._ipcService.GetMlfbPosition(ipcTypeStructure, pair.Key);
                if (mlfbPosition == groupMlfbPosition)
                {
                    return pair.Key;
                }
            }

            return null;
        }

        /// <summary>
        /// Lazy query; each caller re-reads the graph when it enumerates.
        /// </summary>
        private IEnumerable<Device> GetPlantConfigurations()
        {
            return this._solutionGraph.GetIdentifiables<Device>()
                .Where(d => d.DeviceTypeId == "PlantConfiguration");
        }

        /// <summary>
        /// True when any accessory of the module has the database value Mit for Einspeisung.
        /// </summary>
        private bool HasBaseUnitWithInfeed(Module module)
        {
            return this._solutionGraph.GetAccessories(module).Any(a =>
                this._productService.GetArticlePropertyValue(a.Mlfb, "Einspeisung").AsString() == "Mit");
        }

        /// <summary>
        /// True when any rack-plugged module carries ConcurrencyFactor, used to skip devices with
        /// nothing to convert.
        /// </summary>
        private bool HasConcurrencyFactors(Device device)
        {
            return device.GetArticlesPluggedInRacks<Module>(this._solutionGraph)
                .Any(module => module.ContainsKey("ConcurrencyFactor"));
        }

        private bool HasTwoSlotBaseUnit(Module module)
        {
            // Used by CheckTwoSlotBaseUnit to pick modules whose accessories include a two-slot
            // base unit.
            return this._solutionGraph.GetAccessories(module).Any(a => this.IsTwoSlotBaseUnit(a.Mlfb));
        }

        /// <summary>
        /// Public entry point. The plugin repair always follows the analysis, even when
        /// AnalyzeAndFix returned NoChanges. Version.Parse throws if either string isn't a version
        /// of two to four numeric parts.
        /// </summary>
        public TiaFileSolutionGraphRepairerResult InvestigateSolutionGraph(string fileVersion, string appVersion,
            bool withRectify = true)
        {
            TiaFileSolutionGraphRepairerResult tiaFileSolutionGraphRepairerResult =
                this.AnalyzeAndFix(fileVersion, appVersion, withRectify);
            this.StartPluginRepair(fileVersion, appVersion);
            return tiaFileSolutionGraphRepairerResult;
        }

        private bool IsTwoSlotBaseUnit(string mlfb)
        {
            // Three MLFBs count as two-slot base units: the two constants and one extra
            // identifier.
            return mlfb == TwoSlotWithInput || mlfb == TwoSlotWithoutInput || mlfb == "TST_0000027-ET-200-SP";
        }

        /// <summary>
        /// Runs each queued action in insertion order and yields only the non-null popups they
        /// return. An empty or missing queue yields nothing.
        /// </summary>
        private IEnumerable<PopupToShow> Rectify()
        {
            if (this._repairActions != null)
            {
                foreach (RepairAction repairAction in this._repairActions)
                {
                    RepairActionResult result = repairAction.Repair();
                    if (result.PopupToShow != null)
                    {
                        yield return result.PopupToShow;
                    }
                }
            }
        }

        private static void RemoveDeviceTagProperty(Module module)
        {
            module.RemoveProperty("DeviceTag");
        }

        /// <summary>
        /// Each obsolete property present with a non-null value gets its own removal action.
        /// </summary>
        private void RemoveObsoleteSiplusProperties(Device device)
        {
            if (device.GetProperty("ConformalCoating") != null)
            {
                this._repairActions.Add(() => { device.RemoveProperty("ConformalCoating"); });
            }

            if (device.GetProperty("AdvancedEnvironmentalConditions") != null)
            {
                this._repairActions.Add(() => { device.RemoveProperty("AdvancedEnvironmentalConditions"); });
            }
        }

        /// <summary>
        /// Skips when an earlier action has already removed the cable. Otherwise a new plug is
        /// created from the chosen MLFB and linked to the cable, and that plug replaces the port's
        /// connector.
        /// </summary>
        private void ReplaceConnectors(IArticle possiblePlug, Identifiable existingCable, Port targetPort)
        {
            if (!this._solutionGraph.ExistsIdentifiable(existingCable))
            {
                return;
            }

            Plug plug = SolutionFactory.CreatePlug(possiblePlug.Mlfb);
            PhysicalConnection physicalConnection = SolutionFactory.CreatePhysicalConnection(plug, existingCable);
            this._solutionGraph.ReplaceConnector(targetPort, plug, new List<PhysicalConnection> { physicalConnection });
        }

        /// <summary>
        /// The wrong interface is detached first, then the article's Dc24Volt interface is attached
        /// to the same network.
        /// </summary>
        private void ReplaceNetworkConnection(Network network, NetworkInterface wrongInterface,
            NetworkInterface correctInterface)
        {
            this._solutionGraph.Disconnect(wrongInterface, network);
            this._solutionGraph.Connect(correctInterface, network);
        }

        private static void SetArticleMlfb(Article article, string newMlfb)
        {
            article.Mlfb = newMlfb;
        }

        /// <summary>
        /// Repeatedly repairs the first invalid MLFB position. It finds the option group at that
        /// position and tries its options in order, adopting the first resulting MLFB whose first
        /// invalid position differs. Example: position 5 invalid, option A still fails at 5, option
        /// B moves the failure to 9, so B's MLFB is adopted and position 9 is tried next. The loop
        /// ends at -1. With no matching group, or no option that helps, the article gets the master
        /// MLFB.
        /// </summary>
        private void SetIpcMlfbToCurrentVersion(IXGraph ipcTypeStructure, Article article)
        {
            IDictionary<IBusinessObject, IEnumerable<IBusinessObject>> allOptions =
                this._ipcService.GetIpcOptions(ipcTypeStructure);
            int invalidOptionIndex = this._ipcService.GetFirstInvalidMlfbIndexForMlfb(ipcTypeStructure, article.Mlfb);
            while (invalidOptionIndex > -1)
            {
                IBusinessObject optionGroup =
                    this.GetOptionGroupByMlfbPosition(ipcTypeStructure, allOptions, invalidOptionIndex);
                if (optionGroup == null)
                {
                    article.Mlfb = this._ipcService.GetIpcMasterMlfb(ipcTypeStructure);
                    return;
                }

                var allOptionsByGroup = allOptions[optionGroup].ToList();
                bool indexChanged = false;
                for (int i = 0; i < allOptionsByGroup.Count; i++)
                {
                    IBusinessObject optionsOfOptionGroup = allOptionsByGroup.Skip(i).FirstOrDefault();
                    string newMlfb =
                        this._ipcService.UpdateIpcMlfbByOption(ipcTypeStructure, optionsOfOptionGroup, optionGroup);
                    int newInvalidOptionIndex = this._ipcService.GetFirstInvalidMlfbIndexForMlfb(ipcTypeStructure, newMlfb);
                    // If no option changes the invalid index, the article falls back to the
                    // master MLFB below.
                    if (newInvalidOptionIndex != invalidOptionIndex)
                    {
                        article.Mlfb = newMlfb;
                        invalidOptionIndex = newInvalidOptionIndex;
                        indexChanged = true;
                        break;
                    }
                }

                if (!indexChanged)
                {
                    article.Mlfb = this._ipcService.GetIpcMasterMlfb(ipcTypeStructure);
                    return;
                }
            }
        }

        private void StartPluginRepair(string fileVersion, string appVersion)
        {
            // Both strings must parse, including when they were equal and AnalyzeAndFix returned
            // early.
            var from = Version.Parse(fileVersion);
            var to = Version.Parse(appVersion);
            // A null plugin repository skips this step without error.
            this._pluginRepository?.RepairSolutionGraph(this._solutionGraph, from, to);
        }

        /// <summary>
        /// Queues the network interface and port sync only when the repairer reports it is needed.
        /// When the action runs, it returns a warning popup naming the affected devices, or null
        /// when there are none. Device names are deduplicated and sorted. Each name goes on its own
        /// line, ending with a comma except the last, which ends with a period: B and A give "A, "
        /// then "B.".
        /// </summary>
        private void SyncNetworkInterfacesAndPortsWithDatabase(
            ITextAppComponent textAppComponent,
            ISolutionGraph solutionGraph,
            IProductService productService,
            IIpcService ipcService)
        {
            if (!this._networkInterfacesAndPortsGraphRepairer.NeedsRepairing(solutionGraph, productService, ipcService))
            {
                return;
            }

            this._repairActions.Add(() =>
            {
                NetworkInterfacesAndPortsGraphRepairerResult repairAction =
                    this._networkInterfacesAndPortsGraphRepairer.Repair(solutionGraph, productService, ipcService);
                var devicesTheUserShouldBeNotifiedAbout = repairAction.DevicesTheUserShouldBeNotifiedAbout.ToList();
                if (!devicesTheUserShouldBeNotifiedAbout.Any())
                {
                    return null;
                }

                var description =
                    new StringBuilder(
                        textAppComponent.GetText("GraphRepairer.NetworkInterfacesChanged.Description"));

                List<Device> sortedDevices = devicesTheUserShouldBeNotifiedAbout.Distinct().OrderBy(d => d.Name).ToList();
                foreach (Device device in sortedDevices)
                {
                    if (device != sortedDevices.LastOrDefault())
                    {
                        description.AppendLine(device.Name + ", ");
                    }
                    else
                    {
                        description.AppendLine(device.Name + ".");
                    }
                }

                return new PopupToShow(textAppComponent.GetText("GraphRepairer.NetworkInterfacesChanged.Title"),
                    description.ToString(),
                    PopupToShowButtons.Ok,
                    PopupToShowIcon.Warning);
            });
        }
    }
}
