/*
 * Builds, reads and edits infeed models for groups of InfeedUlExtensibleGroupType in the project
 * graph. Reading finds the infeed ancestor, deserializes its settings from a group property and
 * fetches its main switch. Each child load feeder group then becomes a LoadFeederUlModel, built
 * from its first feeder or else its first electrical load. Edits are plugin commands run against
 * an IGraph: saving writes the serialized settings and raises InfeedSettingsChanged per load
 * feeder when the text changed, and creation reads the new group back from the info object the
 * creator filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederUl;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed.InfeedBase;


namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed
{
    public class InfeedUlHelper : InfeedHelperBase<InfeedUlModel, IInfeedUl, LoadFeederUlModel>, IInfeedUlHelper
    {
        private readonly IPluginCommandFactory m_PluginCommandFactory;
        private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl;
        private readonly IStatusCalculationService m_StatusCalculationService;
        private readonly ILoadFeederGroupCreator<UL> m_LoadFeederGroupCreator;
        private readonly IMainSwitchUlRepository m_MainSwitchUlRepository;
        private readonly IAddFeederDialogService m_AddFeederDialogService;

        public InfeedUlHelper(
            IPluginCommandFactory pluginCommandFactory,
            ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl,
            IStatusCalculationService statusCalculationService,
            ICpdStatistics statistics,
            ILoadFeederGroupCreator<UL> loadFeederGroupCreator,
            IMainSwitchUlRepository mainSwitchUlRepository,
            INameService nameService,
            IAddFeederDialogService addFeederDialogService) :
            base(new UL(), mainCircuitEnvironmentUl, pluginCommandFactory, nameService, statusCalculationService, statistics)
        {
            m_PluginCommandFactory = pluginCommandFactory;
            m_MainCircuitEnvironmentUl = mainCircuitEnvironmentUl;
            m_StatusCalculationService = statusCalculationService;
            m_LoadFeederGroupCreator = loadFeederGroupCreator;
            m_MainSwitchUlRepository = mainSwitchUlRepository;
            m_AddFeederDialogService = addFeederDialogService;
        }



        /// <summary>
        /// Returns null unless the group is an extensible group of the UL infeed type; a null group
        /// also gives null.
        /// </summary>
        public override InfeedUlModel GetInfeedFromInfeedGroup(IReadOnlyGroup infeedGroup)
        {
            InfeedUlModel infeed = default;
            if (infeedGroup is IReadOnlyExtensibleGroup eg && eg.Type is InfeedUlExtensibleGroupType)
            {
                infeed = CreateInfeedModel(infeedGroup);

                // The child groups are copied into a list before the loop, keeping only those the
                // load feeder type accepts. Children with neither a feeder nor a load yield no
                // model and are skipped.
                var loadFeederGroups = infeedGroup
                    .GetOrderedGroups()
                    .Where(LoadFeederUlExtensibleGroupType.IsLoadFeederGroup)
                    .ToList();

                foreach (var loadFeederGroup in loadFeederGroups)
                {
                    AddLoadFeederModel(infeed, loadFeederGroup);
                }

            }

            return infeed;
        }

        /// <summary>
        /// Tries the first feeder of the group, then the first electrical load, and returns null
        /// when neither exists. If infeed is null, the model is still built and returned but
        /// attached to nothing.
        /// </summary>
        internal LoadFeederUlModel AddLoadFeederModel(InfeedUlModel infeed, IReadOnlyGroup loadFeederGroup)
        {
            LoadFeederUlModel loadFeedermodel = default;

            var feeder = m_MainCircuitEnvironmentUl.GetFeeders(loadFeederGroup).FirstOrDefault();
            if (feeder != null)
            {
                // The controls flag is computed from the status service for the feeder's control
                // devices group and stored in the model.
                var isControlsGroupOk = ControlDeviceStatus.CheckIfControlsGroupIsOk(m_StatusCalculationService, feeder.ControlDevicesGroup);
                loadFeedermodel = new LoadFeederUlModel(feeder, loadFeederGroup.GetName(), isControlsGroupOk);
                infeed?.LoadFeederGroups.Add(loadFeedermodel);
            }
            else
            {
                var userLoad = m_MainCircuitEnvironmentUl.GetElectricalLoads(loadFeederGroup).FirstOrDefault();
                if (userLoad != null)
                {
                    loadFeedermodel = new LoadFeederUlModel(loadFeederGroup, userLoad);
                    infeed?.LoadFeederGroups.Add(loadFeedermodel);
                }
            }

            return loadFeedermodel;
        }

        /// <summary>
        /// If the group has no infeed ancestor, the null ancestor fails the type check in
        /// GetInfeedFromInfeedGroup, so the result is null.
        /// </summary>
        public InfeedUlModel GetInfeedParent(IReadOnlyGroup group)
        {
            var infeedGroup = GetInfeedParentGroup(group);
            return GetInfeedFromInfeedGroup(infeedGroup);
        }

        /// <summary>
        /// Looks up the infeed through the feeder's load feeder group; a null feeder is rejected by
        /// the validator first.
        /// </summary>
        public InfeedUlModel GetInfeedParent(IFeederUl feeder)
        {
            ArgumentValidator.AssertNotNull(() => feeder);

            var loadFeeder = feeder.LoadFeederGroup;

            return GetInfeedParent(loadFeeder);
        }

        public IReadOnlyGroup GetInfeedParentGroup(IReadOnlyGroup group)
        {
            var infeedGroup = group.GetAncestorOfGroupType<InfeedUlExtensibleGroupType>();
            return infeedGroup;
        }


        /// <summary>
        /// Returns null when there is no infeed ancestor; otherwise returns the settings
        /// deserialized from the ancestor's property.
        /// </summary>
        public override IInfeedUl GetInfeedSettings(IReadOnlyGroup group)
        {
            var infeedGroup = GetInfeedParentGroup(group);
            return infeedGroup == null ? null : GetInfeedSettingsFromInfeedGroupInternal(infeedGroup);
        }

        /// <summary>
        /// A null feeder forwards a null group to the group overload.
        /// </summary>
        public IInfeedUl GetInfeedSettings(IFeederUl feeder)
        {
            return GetInfeedSettings(feeder?.LoadFeederGroup);
        }


        public void SaveInfeedSettings(InfeedUlModel infeed)
        {
            GetSaveInfeedSettingsCommand(infeed).ExecuteAsNewPluginCommand();
        }

        /// <summary>
        /// The previous serialized settings and the new serialized settings are both captured when
        /// the command is built, not when it runs.
        /// </summary>
        public ICpdPluginCommand GetSaveInfeedSettingsCommand(InfeedUlModel infeed)
        {
            ArgumentValidator.AssertNotNull(() => infeed);

            var previousSettingsSerialized = infeed.Group.GetProperty(Constants.InfeedSettingsPropertyId);
            var previousSettings = Serializer.Instance.Deserialize<InfeedUlSettings>(previousSettingsSerialized);


            var infeedSettingsSerialized = Serializer.Instance
                .Serialize(infeed.InfeedSettings as InfeedUlSettings);

            return m_PluginCommandFactory.CreateCpdPluginCommand(
                graph =>
                {
                    graph.GetWriter(infeed.Group).SetProperty(Constants.InfeedSettingsPropertyId, infeedSettingsSerialized);
                    // The property is always written, but events fire only when the two serialized
                    // strings differ. For example, saving unchanged settings writes the same text
                    // and notifies no one.
                    if (previousSettingsSerialized != infeedSettingsSerialized)
                    {
                        // User-defined loads are reported with their electrical load as the event
                        // source.
                        var userLoads = infeed.LoadFeeders.Where(x => x.IsUserDefinedLoad);
                        foreach (var userLoad in userLoads)
                        {
                            RaiseInfeedSettingsChanged(userLoad.ElectricalLoad, previousSettings, infeed.InfeedSettings, graph);
                        }
                        // The remaining load feeders are reported with their feeder as the source,
                        // so each load feeder raises exactly one event.
                        var feeders = infeed.LoadFeeders.Except(userLoads).Select(f => f.Feeder);
                        foreach (var feeder in feeders)
                        {
                            RaiseInfeedSettingsChanged(feeder, previousSettings, infeed.InfeedSettings, graph);
                        }
                    }
                },
                "InfeedSettingsChanged");
        }


        /// <summary>
        /// Maps each feeder to its load feeder group and hands the groups to the base removal.
        /// </summary>
        public void RemoveFeedersFromInfeed(IEnumerable<IFeederUl> feeders)
        {
            RemoveLoadFeedersFromInfeed(feeders.Select((IFeederUl feeder) => feeder.LoadFeederGroup));
        }

        public ICpdPluginCommand<LoadFeederUlModel> GetCreateLoadFeederInInfeedCommand(CreateLoadFeederArgs args, InfeedUlModel infeed = default)
        {
            ArgumentValidator.AssertNotNull(() => args);

            // The info is filled from args when the command is built; the creator later writes its
            // output into the same object.
            var info = new CreateLoadFeederGroupInfo(args.InfeedGroup, args.NavigationTarget)
            {
                ElectricalLoadType = args.ElectricalLoadType,
                Source = args.Source
            };

            return m_PluginCommandFactory.CreateCpdPluginCommand(
                graph =>
                {
                    // Creation must run first, because OutputInfo holds the new group only after
                    // CreateNewLoadFeeder has filled it.
                    m_LoadFeederGroupCreator.CreateNewLoadFeeder(info, graph);
                    var loadFeederGroup = info.OutputInfo.LoadFeederGroup;
                    var model = AddLoadFeederModel(infeed, loadFeederGroup);
                    return model;
                },
                "LoadFeederCreated");
        }

        public void ShowAddFeederDialog(IReadOnlyGroup infeedGroup, string source, Action<IGraph, IEnumerable<LoadFeederUlModel>> onSelectedAction)
        {
            ShowAddFeederDialog(infeedGroup, null, source, onSelectedAction);
        }

        /// <summary>
        /// A null disabler makes the using statement a no-op; otherwise transactions stay disabled
        /// until the dialog command finishes.
        /// </summary>
        public void ShowAddFeederDialog(IReadOnlyGroup infeedGroup, Disabler transactionDisabler, string source,
          Action<IGraph, IEnumerable<LoadFeederUlModel>> onSelectedAction)
        {
            using (transactionDisabler?.DisableScope())
            {
                m_PluginCommandFactory.Execute(
                    graph =>
                    {
                        // The cancel flag is discarded here; callers needing it use the overload
                        // that takes a graph.
                        ShowAddFeederDialog(infeedGroup, graph, source, out _, onSelectedAction);
                    },
                    "LoadFeederCreated");
            }
        }

        public void ShowAddFeederDialog(IReadOnlyGroup infeedGroup, IGraph accessor, string source, out bool wasCancelled,
          Action<IGraph, IEnumerable<LoadFeederUlModel>> onSelectedAction)
        {
            // Settings are read from the given group itself, not from an ancestor, so the caller
            // must pass the infeed group.
            var infeed = GetInfeedSettingsFromInfeedGroupInternal(infeedGroup);

            m_AddFeederDialogService.ShowAddUlFeederDialog(infeed, infeedGroup, selectedLoadType =>
            {
                var createLoadFeederArgs = new CreateLoadFeederArgs(infeedGroup: infeedGroup, source: source, electricalLoadType: selectedLoadType);
                // The create command runs on the same accessor without an infeed model, so the new
                // model is returned but not attached to any infeed.
                var createdFeeder = GetCreateLoadFeederInInfeedCommand(createLoadFeederArgs).Execute(accessor);

                // Yield wraps the single created model in a sequence of one for the callback.
                onSelectedAction?.Invoke(accessor, createdFeeder.Yield());

            }, out wasCancelled);
        }

        /// <summary>
        /// Runs the graph overload inside a command named InfeedCreated and returns the model it
        /// builds.
        /// </summary>
        public InfeedUlModel CreateNewInfeed(IReadOnlyGroup groupToCreateIn, string source)
        {
            return m_PluginCommandFactory.Execute(graph => CreateNewInfeed(graph, groupToCreateIn, "MCV create Infeed"), "InfeedCreated");
        }

        public InfeedUlModel CreateNewInfeed(IGraph graph, IReadOnlyGroup groupToCreateIn, string source)
        {
            var info = new CreateLoadFeederGroupInfo(groupToCreateIn) { Source = source };
            // The infeed group is created first and its main switch second, so the model built
            // afterwards can read the switch through GetMainSwitch.
            m_LoadFeederGroupCreator.CreateNewInfeed(info, graph);
            m_MainSwitchUlRepository.CreateMainSwitch(info.OutputInfo.InfeedGroup, graph);

            var infeedGroup = info.OutputInfo.InfeedGroup;
            return GetInfeedFromInfeedGroup(infeedGroup);
        }

        /// <summary>
        /// Subscribers receive the feeder or electrical load as the sender, and the old settings,
        /// new settings and graph in the arguments.
        /// </summary>
        public event EventHandler<SettingsChangedEventArgs<IInfeedUl>> InfeedSettingsChanged;

        public void RaiseInfeedSettingsChanged(IFeederUl source, IInfeedUl oldsettings, IInfeedUl newSettings, IGraph graphAccessor)
        {
            InfeedSettingsChanged?.Invoke(source, new SettingsChangedEventArgs<IInfeedUl>(oldsettings, newSettings, graphAccessor));
        }

        public void RaiseInfeedSettingsChanged(IElectricalLoadUl source, IInfeedUl oldsettings, IInfeedUl newSettings, IGraph graphAccessor)
        {
            InfeedSettingsChanged?.Invoke(source, new SettingsChangedEventArgs<IInfeedUl>(oldsettings, newSettings, graphAccessor));
        }


        /// <summary>
        /// Builds only the group, settings and main switch; load feeder models are added by the
        /// caller.
        /// </summary>
        private InfeedUlModel CreateInfeedModel(IReadOnlyGroup infeedGroup)
        {
            var settings = GetInfeedSettingsFromInfeedGroupInternal(infeedGroup);
            var infeed = new InfeedUlModel
            {
                Group = infeedGroup,
                InfeedSettings = settings,
                MainSwitch = m_MainSwitchUlRepository.GetMainSwitch(infeedGroup),
            };
            return infeed;
        }
        protected override IInfeedUl GetInfeedSettingsFromInfeedGroupInternal(IReadOnlyGroup infeedGroup)
        {
            // A null group passes null on to the deserializer instead of reading a property.
            var infeedSettingsSerialized = infeedGroup?.GetProperty(Constants.InfeedSettingsPropertyId);
            return Serializer.Instance.Deserialize<InfeedUlSettings>(infeedSettingsSerialized);
        }

        /// <summary>
        /// Sources that are not IFeederUl raise no event.
        /// </summary>
        protected override void RaiseInfeedSettingsChanged(ICpdFeeder source, IInfeedUl oldInfeedSettings, IInfeedUl infeedSettings, IGraph graph)
        {
            if (source is IFeederUl feeder)
            {
                RaiseInfeedSettingsChanged(feeder, oldInfeedSettings, infeedSettings, graph);
            }
        }

        /// <summary>
        /// Sources that are not IElectricalLoadUl raise no event.
        /// </summary>
        protected override void RaiseInfeedSettingsChanged(ICpdElectricalLoad source, IInfeedUl oldInfeedSettings, IInfeedUl infeedSettings, IGraph graph)
        {
            if (source is IElectricalLoadUl feeder)
            {
                RaiseInfeedSettingsChanged(feeder, oldInfeedSettings, infeedSettings, graph);
            }
        }

        /// <summary>
        /// Returns null for feeders that are not IFeederUl.
        /// </summary>
        protected override LoadFeederUlModel GetLoadFeederModel(ICpdFeeder feeder, string name, bool isControlsGroupOk)
        {
            if (feeder is IFeederUl uLFeeder)
            {
                return new LoadFeederUlModel(uLFeeder, name, isControlsGroupOk);
            }

            return null;
        }

        /// <summary>
        /// Returns null for loads that are not IElectricalLoadUl.
        /// </summary>
        protected override LoadFeederUlModel GetLoadFeederModel(ICpdElectricalLoad load, IReadOnlyGroup loadFeederGroup)
        {
            if (load is IElectricalLoadUl uLLoad)
            {
                return new LoadFeederUlModel(loadFeederGroup, uLLoad);
            }

            return null;
        }
    }
}
