/*
 * Builds IEC infeed models from the graph's groups and writes infeed changes back to the graph
 * through plugin commands. Reading an infeed group deserializes its settings property (writing
 * defaults when that yields null), fetches its main switch and turns each ordered child feeder
 * group into either a load group model or a load feeder model. Saving serializes the settings into
 * that property and, only when the serialized text differs from before, raises
 * InfeedSettingsChanged once for each load and feeder under the infeed, including those nested in
 * load groups. Creating an infeed, a load feeder or dialog-selected feeders runs inside a graph
 * command, and the results are read back through the same model-building methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.Product.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed
{
    /// <summary>
    /// IEC version of the infeed helper. The base class is built with an IEC instance plus the
    /// shared environment, command factory, name, status and statistics services; the fields below
    /// keep the services that only this class uses.
    /// </summary>
    public class InfeedIecHelper
        : InfeedBase.InfeedHelperBase<InfeedIecModel, IInfeedIec, LoadFeederIecModel>, IInfeedIecHelper, IInfeedIecCreateHelper, IInfeedIecRemoveHelper, IInfeedIecGetHelper
    {
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironment;
        private readonly IPluginCommandFactory m_PluginCommandFactory;
        private readonly IStatusCalculationService m_StatusCalculationService;
        private readonly LoadFeeder.ILoadFeederGroupCreator<IEC> m_LoadFeederGroupCreator;
        private readonly MainSwitch.IMainSwitchIecRepository m_MainSwitchIecRepository;
        private readonly IPluginPopupService m_PopupService;
        private readonly Feeder.FeederIec.IHybridStarterHelper m_HybridStarterHelper;
        private readonly ITextProvider m_TextProvider;
        private readonly LoadGroupCb.ILoadGroupCbIecRepository m_LoadGroupCbIecRepository;
        private readonly ICpdServiceContainer m_ServiceContainer;
        private readonly Feeder.FeederBase.IAddFeederDialogService m_AddFeederDialogService;
        private readonly ISinamicsLoadHelper m_SinamicsLoadHelper;

        /// <summary>
        /// Raised with either an IFeederIec or an IElectricalLoadIec as sender, so handlers must
        /// check the sender's type.
        /// </summary>
        public event EventHandler<SettingsChangedEventArgs<IInfeedIec>>? InfeedSettingsChanged;

        public InfeedIecHelper(
            ICpdMainCircuitEnvironmentIec mainCircuitEnvironment,
            IPluginCommandFactory pluginCommandFactory,
            IStatusCalculationService statusCalculationService,
            ICpdStatistics statistics,
            LoadFeeder.ILoadFeederGroupCreator<IEC> loadFeederGroupCreator,
            MainSwitch.IMainSwitchIecRepository mainSwitchIecRepository,
            INameService nameService,
            IPluginPopupService popupService,
            Feeder.FeederIec.IHybridStarterHelper hybridStarterHelper,
            ITextProvider textProvider,
            LoadGroupCb.ILoadGroupCbIecRepository loadGroupCbIecRepository,
            ICpdServiceContainer serviceContainer,
            Feeder.FeederBase.IAddFeederDialogService addFeederDialogService,
            ISinamicsLoadHelper sinamicsLoadHelper)
            : base(new IEC(), mainCircuitEnvironment, pluginCommandFactory, nameService, statusCalculationService, statistics)
        {
            m_MainCircuitEnvironment = mainCircuitEnvironment;
            m_PluginCommandFactory = pluginCommandFactory;
            m_StatusCalculationService = statusCalculationService;
            m_LoadFeederGroupCreator = loadFeederGroupCreator;
            m_MainSwitchIecRepository = mainSwitchIecRepository;
            m_PopupService = popupService;
            m_HybridStarterHelper = hybridStarterHelper;
            m_TextProvider = textProvider;
            m_LoadGroupCbIecRepository = loadGroupCbIecRepository;
            m_ServiceContainer = serviceContainer;
            m_AddFeederDialogService = addFeederDialogService;
            m_SinamicsLoadHelper = sinamicsLoadHelper;
        }

        /// <summary>
        /// Returns null unless the group is an extensible group of the IEC infeed type. Children
        /// are walked in their stored order and filtered to feeder groups. Load groups become
        /// LoadGroupIecModel entries, IEC load feeders become LoadFeederIecModel entries, and any
        /// other feeder-group type is skipped.
        /// </summary>
        public override InfeedIecModel? GetInfeedFromInfeedGroup(IReadOnlyGroup infeedGroup)
        {
            InfeedIecModel? infeed = null;
            if (infeedGroup is IReadOnlyExtensibleGroup { Type: InfeedIecExtensibleGroupType })
            {
                infeed = CreateInfeedModel(infeedGroup);

                var infeedChildGroups = infeedGroup.GetOrderedGroups()
                    .Where(LoadFeeder.FeederGroupExtensibleGroupTypeBase.IsFeederGroup).ToList();

                foreach (var feederGroup in infeedChildGroups)
                {
                    var extGroup = feederGroup as IReadOnlyExtensibleGroup;

                    if (extGroup?.Type is LoadGroup.LoadGroupExtensibleGroupType)
                    {
                        infeed.LoadFeederGroups.Add(GetLoadGroupModel(feederGroup));
                    }
                    else if (extGroup?.Type is LoadFeederIEC.LoadFeederIecExtensibleGroupType)
                    {
                        // AddLoadFeederModel appends the model to infeed itself. If the group has
                        // neither a feeder nor an electrical load, nothing is added.
                        AddLoadFeederModel(infeed, feederGroup);
                    }
                }
            }

            return infeed;
        }

        /// <summary>
        /// When no IEC infeed ancestor exists, null reaches GetInfeedFromInfeedGroup. The type
        /// pattern fails on null, so the result is null.
        /// </summary>
        public InfeedIecModel? GetInfeedParent(IReadOnlyGroup? group)
        {
            var infeedGroup = GetInfeedParentGroup(group);
            return GetInfeedFromInfeedGroup(infeedGroup!);
        }

        /// <summary>
        /// The feeder is asserted non-null before its LoadFeederGroup is read.
        /// </summary>
        public InfeedIecModel? GetInfeedParent(IFeederIec feeder)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            IReadOnlyGroup? feederLoadFeederGroup = feeder.LoadFeederGroup;
            return GetInfeedParent(feederLoadFeederGroup);
        }

        public IReadOnlyGroup? GetInfeedParentGroup(IReadOnlyGroup? group)
        {
            return group.GetAncestorOfGroupType<InfeedIecExtensibleGroupType>();
        }

        /// <summary>
        /// Returns null when the group has no IEC infeed ancestor. Otherwise the read may write
        /// default settings onto the infeed group.
        /// </summary>
        public override IInfeedIec? GetInfeedSettings(IReadOnlyGroup? group)
        {
            var infeedGroup = GetInfeedParentGroup(group);
            if (infeedGroup == null)
            {
                return null;
            }

            return GetInfeedSettingsFromInfeedGroupInternal(infeedGroup);
        }

        /// <summary>
        /// A null feeder yields a null group, which ends in a null result through the ancestor
        /// lookup.
        /// </summary>
        public IInfeedIec? GetInfeedSettings(IFeederIec feeder)
        {
            IReadOnlyGroup? group = feeder?.LoadFeederGroup ?? null;
            return GetInfeedSettings(group);
        }

        /// <summary>
        /// Builds the save command and runs it at once as its own plugin command.
        /// </summary>
        public void SaveInfeedSettings(InfeedIecModel infeed)
        {
            GetSaveInfeedSettingsCommand(infeed).ExecuteAsNewPluginCommand();
        }

        /// <summary>
        /// Serializing and snapshotting happen when the command is built, not when it runs.
        /// Settings edited on the model after this call are not part of the command.
        /// </summary>
        public ICpdPluginCommand GetSaveInfeedSettingsCommand(InfeedIecModel infeed)
        {
            // The stored text read here serves twice: deserialized as the old settings passed to
            // handlers, and compared as text to decide whether any event is raised.
            var previousSettingsSerialized = infeed.Group.GetProperty(Constants.InfeedSettingsPropertyId);
            var previousSettings = new InfeedIecSettings(
                Utility.DeserializeFromString<SerializableInfeedIecSettings>(previousSettingsSerialized)!);

            var serializableSettings = new SerializableInfeedIecSettings(infeed.InfeedSettings);

            var infeedSettingsSerialized = Utility.SerializeToString(serializableSettings);
            // The model's settings are replaced by a copy rebuilt from the same serializable
            // snapshot that is written, so handlers receive exactly the written values.
            infeed.InfeedSettings = new InfeedIecSettings(serializableSettings);

            return m_PluginCommandFactory.CreateCpdPluginCommand(
                graph =>
                {
                    // The property is written even when nothing changed. Only the events depend on
                    // the comparison below.
                    graph.GetWriter(infeed.Group).SetProperty(Constants.InfeedSettingsPropertyId, infeedSettingsSerialized);

                    // Plain string comparison of the serialized forms. Identical text, for example
                    // after saving unchanged settings, raises no events at all.
                    if (previousSettingsSerialized != infeedSettingsSerialized)
                    {
                        // if the settings have changed raise the event
                        foreach (var load in infeed.LoadFeeders.Where(x => x.IsUserDefinedLoad))
                            RaiseInfeedSettingsChanged(load.ElectricalLoad, previousSettings, infeed.InfeedSettings, graph);

                        foreach (var s in infeed.LoadFeeders.Where(x => x.IsPowerSupplyLoad))
                            RaiseInfeedSettingsChanged(s.ElectricalLoad, previousSettings, infeed.InfeedSettings, graph);

                        // Loads that are neither user-defined nor power-supply loads report their
                        // Feeder. Feeders of load feeders nested in load groups are added, so each
                        // of these feeders gets one event.
                        var loadFeeders = infeed.LoadFeeders.Where(x => !x.IsUserDefinedLoad && !x.IsPowerSupplyLoad).Select(f => f.Feeder);
                        var groupFeeder = infeed.LoadFeederGroups.OfType<LoadGroupIecModel>().SelectMany(l => l.LoadFeeders)
                            .OfType<LoadFeederIecModel>().Select(f => f.Feeder);
                        foreach (var feeder in loadFeeders.Concat(groupFeeder))
                        {
                            RaiseInfeedSettingsChanged(feeder, previousSettings, infeed.InfeedSettings, graph);
                        }
                    }
                }, "InfeedSettingsChanged");
        }

        /// <summary>
        /// Builds a model for one load feeder group. The first feeder found wins. Without one, the
        /// first electrical load is used, and if neither exists the result is null. A null infeed
        /// only builds the model and does not attach it anywhere.
        /// </summary>
        internal LoadFeederIecModel? AddLoadFeederModel(InfeedIecModel? infeed, IReadOnlyGroup loadFeederGroup)
        {
            LoadFeederIecModel? loadFeederModel = null;

            var feeder = m_MainCircuitEnvironment.GetFeeders(loadFeederGroup).FirstOrDefault();
            if (feeder != null)
            {
                // The controls status is judged from the group's first child group, which may be
                // absent (FirstOrDefault).
                var isControlsGroupOk = ControlDeviceStatus.CheckIfControlsGroupIsOk(m_StatusCalculationService, loadFeederGroup.GetGroups().FirstOrDefault());
                loadFeederModel = new LoadFeederIecModel(feeder, loadFeederGroup.GetName(), isControlsGroupOk);
                infeed?.LoadFeederGroups.Add(loadFeederModel);
            }
            else
            {
                var elLoad = m_MainCircuitEnvironment.GetElectricalLoads(loadFeederGroup).FirstOrDefault();

                if (elLoad != null)
                {
                    loadFeederModel = new LoadFeederIecModel(loadFeederGroup, elLoad);
                    infeed?.LoadFeederGroups.Add(loadFeederModel);
                }
            }

            return loadFeederModel;
        }

        /// <summary>
        /// Returns null for anything that is not a load group. The load group protector comes from
        /// the circuit-breaker repository.
        /// </summary>
        public LoadGroupIecModel? GetLoadGroupModel(IReadOnlyGroup loadGroup)
        {
            LoadGroupIecModel? loadGroupModel = null;
            if (loadGroup is IReadOnlyExtensibleGroup extensibleLoadGroup && extensibleLoadGroup.Type is LoadGroup.LoadGroupExtensibleGroupType)
            {
                loadGroupModel = new LoadGroupIecModel();
                loadGroupModel.Group = extensibleLoadGroup;
                loadGroupModel.LoadGroupProtector = m_LoadGroupCbIecRepository.GetloadGroupCb(extensibleLoadGroup);

                var orderedGroups = loadGroup.GetOrderedGroups();
                foreach (var childGroup in orderedGroups.Where(LoadFeeder.FeederGroupExtensibleGroupTypeBase.IsFeederGroup))
                {
                    // A null infeed is passed so the model is collected in the load group's own
                    // list rather than added directly to an infeed.
                    var loadFeederModel = AddLoadFeederModel(null, childGroup);
                    loadGroupModel.LoadFeeders.Add(loadFeederModel!);
                }
            }

            return loadGroupModel;
        }

        /// <summary>
        /// Uses the feeder of the group's first IEC load feeder. If the hybrid starter helper finds
        /// load group data for it, the result is the localized station label, a space, the station
        /// device name and a trailing space; otherwise it is the empty string.
        /// </summary>
        public string GetLoadGroupStationName(IReadOnlyGroup loadGroup)
        {
            var load = GetLoadGroupModel(loadGroup)!.LoadFeeders.OfType<LoadFeederIecModel>().FirstOrDefault()?.Feeder;
            if (m_HybridStarterHelper.GetLoadGroup(load) is { } dataModel)
            {
                return Strings.ET200SP_Station + " " + dataModel.StationDevice.GetName() + " ";
            }

            return string.Empty;
        }

        /// <summary>
        /// The load group model is built a second time below so the full model can be passed to the
        /// station info formatter.
        /// </summary>
        public string GetLoadGroupStationDetails(IReadOnlyGroup loadGroup)
        {
            var load = (GetLoadGroupModel(loadGroup)?.LoadFeeders)?.OfType<LoadFeederIecModel>().FirstOrDefault()?.Feeder;
            if (m_HybridStarterHelper?.GetLoadGroup(load) is not { } dataModel)
            {
                return string.Empty;
            }

            return DeviceSelection.LoadGroupHelper.GetStationInfo(GetLoadGroupModel(loadGroup)!, dataModel, m_TextProvider);
        }

        /// <summary>
        /// Each feeder is mapped to its load feeder group and removal is delegated to the base
        /// helper. The Select is lazy and is evaluated by that method.
        /// </summary>
        public void RemoveFeedersFromInfeed(IEnumerable<IFeederIec> feeders)
        {
            RemoveLoadFeedersFromInfeed(feeders
                .Select(feeder => feeder.LoadFeederGroup));
        }

        /// <summary>
        /// The group info is filled before the command is created. The creator then sets OutputInfo
        /// while the command runs, and the new group is read back from it. When infeed is given,
        /// the new model is also appended to it.
        /// </summary>
        public ICpdPluginCommand<LoadFeederIecModel> GetCreateLoadFeederInInfeedCommand(CreateLoadFeederArgs args, InfeedIecModel? infeed = null)
        {
            ArgumentValidator.AssertNotNull(() => args);
            LoadFeeder.CreateLoadFeederGroupInfo loadFeederGroupInfo = new LoadFeeder.CreateLoadFeederGroupInfo(args.InfeedGroup, args.NavigationTarget);
            loadFeederGroupInfo.ElectricalLoadType = args.ElectricalLoadType;
            loadFeederGroupInfo.Source = args.Source;

            return m_PluginCommandFactory.CreateCpdPluginCommand(graph =>
            {
                m_LoadFeederGroupCreator.CreateNewLoadFeeder(loadFeederGroupInfo, graph);
                var loadFeederGroup = loadFeederGroupInfo.OutputInfo.LoadFeederGroup;
                return AddLoadFeederModel(infeed, loadFeederGroup!);
            }, "LoadFeederCreated");
        }

        public void ShowAddFeederDialog(IReadOnlyGroup infeedGroup, string source, Action<IGraph, IEnumerable<IFeederGroup>> onSelectedAction)
        {
            ShowAddFeederDialog(infeedGroup, null, source, onSelectedAction);
        }

        /// <summary>
        /// using var keeps the disabler's scope open until this method returns, that is, for the
        /// whole synchronous execution of the command.
        /// </summary>
        public void ShowAddFeederDialog(IReadOnlyGroup infeedGroup, Disabler? transactionRunningDisabler, string source, Action<IGraph, IEnumerable<IFeederGroup>> onSelectedAction)
        {
            using var disabler = transactionRunningDisabler?.DisableScope();
            m_PluginCommandFactory.Execute(graph => ShowAddFeederDialog(infeedGroup, graph, source, out _, onSelectedAction), "LoadFeederCreated");
        }

        /// <summary>
        /// The dialog has two callbacks. OnSelected creates one load feeder of a chosen load type;
        /// the results callback creates feeders from selected articles. In the results callback,
        /// hybrid starters are created first, then power supplies, then frequency converters, and
        /// the caller's action is invoked once with all of them. The hint box is shown only when
        /// hybrid starter feeders were created.
        /// </summary>
        public void ShowAddFeederDialog(IReadOnlyGroup infeedGroup, IGraph accessor, string source, out bool wasCancelled, Action<IGraph, IEnumerable<IFeederGroup>> onSelectedAction)
        {
            // Reading the settings here may first write defaults onto an infeed group that has
            // none.
            var infeedSettings = GetInfeedSettingsFromInfeedGroupInternal(infeedGroup);

            m_AddFeederDialogService.ShowAddIecFeederDialog(
                infeedSettings,
                infeedGroup,
                OnSelected,
                results =>
                {
                    var selectedHybridStarters = results.SelectedHybridStarters;
                    var selectedPowerSupplies = results.SelectedPowerSupplies;

                    var createdLoadFeeders = new List<IFeederGroup>();
                    var hybridStarterLoadFeeder = m_HybridStarterHelper.CreateIecFeedersAndLoadgroupsForHybridStarterArticles(selectedHybridStarters, infeedGroup, source, this, accessor);
                    createdLoadFeeders.AddRange(hybridStarterLoadFeeder);

                    var powerSupplyLoadFeeders = CreatePowerSupplyLoadFeeders(infeedGroup, source, accessor, selectedPowerSupplies);
                    createdLoadFeeders.AddRange(powerSupplyLoadFeeders);

                    var frequencyConverterLoadFeeders = m_SinamicsLoadHelper.CreateIecFeederForFrequenyConverterArticles(results.SelectedFrequencyConverters, infeedGroup, source, this, accessor);
                    createdLoadFeeders.AddRange(frequencyConverterLoadFeeders);

                    // The action is skipped when no feeders were created, so an empty selection
                    // triggers no callback.
                    InvokeSelectedAction(onSelectedAction, accessor, createdLoadFeeders);
                    if (hybridStarterLoadFeeder.Any())
                    {
                        var messageBoxDefinition = new MessageBoxDefinition
                        {
                            Icon = MessageBoxIcons.Information,
                            FooterButtons = MessageBoxFooterButtons.Ok,
                            Message = m_TextProvider.GetText("CreateFeederFromExistingDevicesAfterCreationHint"),
                            Title = m_TextProvider.GetText("Hint")
                        };

                        m_PopupService.ShowMessageBox(messageBoxDefinition);
                    }
                }, out wasCancelled);

            // Runs the create command on the same accessor without passing an infeed model. The
            // single new feeder is handed to the action as a one-item sequence.
            void OnSelected(CpdElectricalLoadType selectedLoadType)
            {
                var args = new CreateLoadFeederArgs(infeedGroup, source, selectedLoadType);
                var loadFeeder = GetCreateLoadFeederInInfeedCommand(args).Execute(accessor);
                onSelectedAction?.Invoke(accessor, loadFeeder.Yield());
            }
        }

        /// <summary>
        /// Creates one IEC load feeder per selected power-supply article. Each article is opened
        /// for writing through the graph before being passed to the SITOP helper.
        /// </summary>
        private List<LoadFeederIecModel> CreatePowerSupplyLoadFeeders(IReadOnlyGroup infeedGroup, string source, IGraph graph, IEnumerable<IReadOnlyArticle> selectedPowerSupplies)
        {
            var loadFeeders = new List<LoadFeederIecModel>();

            foreach (var selectedPowerSupply in selectedPowerSupplies.Select(x => graph.GetWriter(x)))
            {
                var loadFeeder = Common.SitopHelpers.CreateIecFeederForPowerSupplyArticle(selectedPowerSupply, infeedGroup, source, this, graph, m_MainCircuitEnvironment, m_ServiceContainer);
                loadFeeders.Add(loadFeeder);
            }

            return loadFeeders;
        }

        /// <summary>
        /// Wraps creation in its own command named "InfeedCreated" and returns the model built
        /// inside it.
        /// </summary>
        public InfeedIecModel CreateNewInfeed(IReadOnlyGroup groupToCreateIn, string source)
        {
            return m_PluginCommandFactory.Execute(graph => CreateNewInfeed(graph, groupToCreateIn, source), "InfeedCreated");
        }

        /// <summary>
        /// The order matters: the infeed group must exist before its main switch is created in it,
        /// and the model is read last so CreateInfeedModel finds that main switch and the settings.
        /// </summary>
        public InfeedIecModel CreateNewInfeed(IGraph graph, IReadOnlyGroup groupToCreateIn, string source)
        {
            var newInfeedGroupInfo = new LoadFeeder.CreateLoadFeederGroupInfo(groupToCreateIn);
            newInfeedGroupInfo.Source = source;
            m_LoadFeederGroupCreator.CreateNewInfeed(newInfeedGroupInfo, graph);
            m_MainSwitchIecRepository.CreateMainSwitch(newInfeedGroupInfo.OutputInfo.InfeedGroup, graph);

            var infeedGroup = newInfeedGroupInfo.OutputInfo.InfeedGroup;
            return GetInfeedFromInfeedGroup(infeedGroup)!;
        }

        /// <summary>
        /// The device is created inside a delegate command that runs at once. The closure assigns
        /// the result to the local variable, and the group is looked up by Id in the command's
        /// graph.
        /// </summary>
        public IDevice? CreatePlantConfigurationDevice(ICpdServiceContainer serviceContainer, IReadOnlyGroup group, string plantConfiguratorName)
        {
            IDevice? plantConfigurationDevice = null;
            m_PluginCommandFactory.CreateDelegateCommand((graph, _) =>
            {
                plantConfigurationDevice = serviceContainer.Backend.DeviceFactory.CreateDevice(DeviceType.PlantConfiguration, plantConfiguratorName, graph.GetGroup(group.Id));
            }, "PlantConfigurationDeviceCreated").Execute(null);
            return plantConfigurationDevice;
        }
        

        /// <summary>
        /// The two public overloads differ only in the sender type. Both raise the same event with
        /// the old settings, new settings and graph.
        /// </summary>
        public void RaiseInfeedSettingsChanged(IFeederIec? source, IInfeedIec? oldsettings, IInfeedIec? newSettings, IGraph graphAccessor)
        {
            InfeedSettingsChanged?.Invoke(source, new SettingsChangedEventArgs<IInfeedIec>(oldsettings, newSettings, graphAccessor));
        }
        public void RaiseInfeedSettingsChanged(IElectricalLoadIec? source, IInfeedIec? oldsettings, IInfeedIec? newSettings, IGraph graphAccessor)
        {
            InfeedSettingsChanged?.Invoke(source, new SettingsChangedEventArgs<IInfeedIec>(oldsettings, newSettings, graphAccessor));
        }

        /// <summary>
        /// Builds only the header of the model (group, settings, main switch). The load feeder
        /// lists are filled by GetInfeedFromInfeedGroup.
        /// </summary>
        private InfeedIecModel CreateInfeedModel(IReadOnlyGroup infeedGroup)
        {
            var infeedSettings = GetInfeedSettingsFromInfeedGroupInternal(infeedGroup);

            return new InfeedIecModel
            {
                Group = infeedGroup,
                InfeedSettings = infeedSettings,
                MainSwitch = m_MainSwitchIecRepository.GetMainSwitch(infeedGroup)
            }; 
        }

        /// <summary>
        /// When deserialization yields null, settings are built from the environment's global
        /// infeed and feeder defaults. They are serialized and written back through an immediately
        /// executed command, so later reads and the old-settings snapshot in
        /// GetSaveInfeedSettingsCommand find stored text.
        /// </summary>
        protected override InfeedIecSettings GetInfeedSettingsFromInfeedGroupInternal(IReadOnlyGroup infeedGroup)
        {
            var serializedSettings = infeedGroup.GetProperty(Constants.InfeedSettingsPropertyId);
            var settings = Utility.DeserializeFromString<SerializableInfeedIecSettings>(serializedSettings);
            if (settings == null)
            {
                settings = SerializableInfeedIecSettings.CreateFromGlobalDefaults(m_MainCircuitEnvironment.InfeedDefaultsIec, m_MainCircuitEnvironment.FeederDefaultsIec);
                serializedSettings = Utility.SerializeToString(settings);

                m_PluginCommandFactory.CreateDelegateCommand(
                    (graph,
                        _) => { graph.GetWriter(infeedGroup).SetProperty(Constants.InfeedSettingsPropertyId, serializedSettings); },
                    "InfeedSettingsChanged").Execute(null);
            }

            return new InfeedIecSettings(settings);
        }

        /// <summary>
        /// Does nothing when the list is empty or the action is null.
        /// </summary>
        private static void InvokeSelectedAction(Action<IGraph, IEnumerable<IFeederGroup>> onSelectedAction, IGraph graph, List<IFeederGroup> createdLoadFeeders)
        {
            if (createdLoadFeeders.Any() && onSelectedAction != null)
            {
                onSelectedAction(graph, createdLoadFeeders);
            }
        }

        /// <summary>
        /// Base-class hook. IEC feeders are forwarded to the public overload; any other feeder type
        /// raises no event.
        /// </summary>
        protected override void RaiseInfeedSettingsChanged(ICpdFeeder? source, IInfeedIec? oldInfeedSettings, IInfeedIec? infeedSettings, IGraph graph)
        {
            if (source is IFeederIec feederIec)
            {
                RaiseInfeedSettingsChanged(feederIec, oldInfeedSettings, infeedSettings, graph);
            }
        }

        /// <summary>
        /// Same narrowing for electrical loads: only IElectricalLoadIec sources reach the event.
        /// </summary>
        protected override void RaiseInfeedSettingsChanged(ICpdElectricalLoad source, IInfeedIec? oldInfeedSettings, IInfeedIec? infeedSettings, IGraph graph)
        {
            if (source is IElectricalLoadIec elIec)
            {
                RaiseInfeedSettingsChanged(elIec, oldInfeedSettings, infeedSettings, graph);
            }
        }

        /// <summary>
        /// Factory used by the base helper. It returns null for feeders that are not IEC feeders.
        /// </summary>
        protected override LoadFeederIecModel? GetLoadFeederModel(ICpdFeeder feeder, string name, bool isControlsGroupOk)
        {
            if (feeder is IFeederIec feederIec)
            {
                return new LoadFeederIecModel(feederIec, name, isControlsGroupOk);
            }
            return null;
        }

        /// <summary>
        /// Returns null for loads that are not IEC electrical loads. Otherwise it builds a
        /// load-based model for the given group.
        /// </summary>
        protected override LoadFeederIecModel? GetLoadFeederModel(ICpdElectricalLoad load, IReadOnlyGroup loadFeederGroup)
        {
            if (load is IElectricalLoadIec elLoad)
            {
                return new LoadFeederIecModel(loadFeederGroup, elLoad);
            }
            return null;
        }
    }
}
