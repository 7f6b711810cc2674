/*
 * Defines the project-tree group type for drive axes as a single shared instance whose services
 * are assigned through properties before use. When the tree is built, CustomizeSubTree reads the
 * group's devices, drive type and portfolio state and assembles the child entries in a fixed
 * order. That order is load entry, then either a portfolio navigation or the device entries, then
 * a cables navigation. Each expected device appears either as its existing tree node or, when
 * missing, as a command that adds it. Resolver, NameService, NavigationService and
 * StatisticService must be set before Commands, CustomizeSubTree or GetIcon run, because most
 * paths dereference Resolver without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.Commands;
using Desktop.Axis.PlugIn.Types.ProjectTree;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.Load.PlugIn.Types.Commands;
using Desktop.Load.PlugIn.Types.LoadContainerGroup;
using Desktop.Motor.PlugIn.Types;
using Desktop.Motor.PlugIn.Types.Alien;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.PlugIn.Types.Extensions;
using Shared.Load.ApplicationServices.Common.SS_CalculateTraversingDistance;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Axis.PlugIn.Types.AxisGroup
{
    public sealed class AxisGroupType : ExtensibleGroupTypeBase, ISizerGroup
    {
        public const string GroupTypeShortTextId = "ID_Axis";

        public static readonly Guid AxisGroupTypeId = Guids4Plugin.AxisGroupTypeId;

        /// <summary>
        /// Created by the first GetInstance call; every later call returns that same object, so
        /// injected properties and modules are shared by all callers.
        /// </summary>
        private static AxisGroupType _instance;

        /// <summary>
        /// Filled only through SetModules and exposed directly by ProgramModules, so callers see
        /// later additions.
        /// </summary>
        private readonly List<ProgramModule> _devicePropertiesWithContent;

        public static AxisGroupType GetInstance() => _instance ?? (_instance = new AxisGroupType());

        private AxisGroupType()
        {
            _devicePropertiesWithContent = new List<ProgramModule>();
        }

        /// <summary>
        /// Appends rather than replaces, so a second call adds the new modules after the earlier
        /// ones.
        /// </summary>
        public void SetModules(params PluginModule[] devicePropertiesWithContent)
            => _devicePropertiesWithContent.AddRange(devicePropertiesWithContent);

        public override IEnumerable<ProgramModule> ProgramModules => _devicePropertiesWithContent;

        /// <summary>
        /// Id and TypeId return the same Guid, so the base class and ISizerGroup callers identify
        /// this type identically.
        /// </summary>
        protected override Guid Id => AxisGroupTypeId;
        public Guid TypeId => AxisGroupTypeId;

        /// <summary>
        /// These services stay null until assigned; nothing here assigns them.
        /// </summary>
        public INameService NameService { get; set; }
        public IInstanceProvider Resolver { get; set; }

        public ISizerPluginPopUpService PopupService { get; set; }
        public INavigationService NavigationService { get; set; }
        public IStatisticService StatisticService { get; set; }
        public IPersistentStorage StorageService { get; set; }

        /// <summary>
        /// An iterator, so every enumeration constructs new command objects and resolves their
        /// services only as each item is reached. Stopping after the first item skips the remaining
        /// resolutions.
        /// </summary>
        public IEnumerable<IProjectTreeCommand> Commands
        {
            get
            {
                yield return new AddRotaryMotorCommand(
                    NameService,
                    NavigationService,
                    Resolver.Resolve<ISizerModuleNameResolver>(),
                    Resolver.Resolve<IProject>(),
                    StatisticService,
                    Resolver.Resolve<IDimSpecDataProvider>(),
                    Resolver.Resolve<IAxisDataForMotorFactory>(),
                    Resolver.Resolve<IFeatureToggleState>(),
                    Resolver.Resolve<ICalculateTraversingDistanceInputFactory>(),
                    Resolver.Resolve<IServiceJobEx<CalculateTraversingDistanceInput, CalculateTraversingDistanceResult>>());
                yield return new AddAlienMotorCommand(
                    NameService,
                    NavigationService,
                    Resolver.Resolve<ISizerModuleNameResolver>(),
                    Resolver.Resolve<IProject>(),
                    StatisticService);
                yield return new AddFrequencyConverterCommand(
                    NameService,
                    NavigationService,
                    Resolver.Resolve<ISizerModuleNameResolver>(),
                    StatisticService);
                yield return new AddMotorModuleCommand(
                    NameService,
                    NavigationService,
                    Resolver.Resolve<ISizerModuleNameResolver>(),
                    StatisticService);
                yield return new AddDriveSystemCommand(
                    NameService,
                    NavigationService,
                    Resolver.Resolve<ISizerModuleNameResolver>(),
                    Resolver.Resolve<IProject>(),
                    Resolver.Resolve<IDimSpecDataProvider>(),
                    StatisticService);
            }
        }

        /// <summary>
        /// Entries are produced in this order: the load entry when the parent is not a load
        /// distribution group, then one branch of device entries, then the cables navigation, which
        /// is appended last in every branch.
        /// </summary>
        protected override IEnumerable<IProjectTreeItem> CustomizeSubTree(IReadOnlyExtensibleGroup group,
            IReadOnlyGraph graph, IEnumerable<IProjectTreeItem> defaultSubTree)
        {
            ArgumentNullException.ThrowIfNull(group, nameof(group));

            var result = new List<IProjectTreeItem>();

            // Wraps every device of the group; later lookups take the first wrapper whose device
            // type matches.
            var deviceItems = group.GetDevices().Select(device => new ProjectTreeDevice(device)).ToList();
            // When no drive type was stored, GetValueOrDefault falls back to the enum's zero
            // value, and the axis branch decides on that value.
            var axisDriveType = group.RestoreEnum<AxisDriveType>(nameof(AxisDriveType)).GetValueOrDefault();
            var isAxis4DriveSystem = group.IsAxis4DriveSystem();
            var isAxis4ElvIntegrated = group.IsAxis4ElvIntegrated();
            var isAlienMotor = group.IsAlienMotor();

            // Evaluates to true when the axis cannot be found, so the device entries are then
            // shown instead of the portfolio navigation.
            var portfolioSelectionVisitedForAxisListed = HasPortfolioSelectionBeenVisited4Axis(group);

            // Handle subtree items for "Load", only if group is not a LoadDistribution group
            if (group.GetParent().IsLoadDistributionGroup() == false)
            {
                AddSubtreeItemsToResult4Load(group, graph, result);
            }

            // With an unvisited portfolio, no device entries are added; the subtree holds at most
            // the load entry, this navigation and the cables navigation.
            if (portfolioSelectionVisitedForAxisListed == false)
            {
                result.Add(new NavigateToPortfolioCommand(Resolver.Resolve<ISizerModuleResolver>(), NavigationService, group));
            }
            else if (isAxis4DriveSystem || isAxis4ElvIntegrated)
            {
                // Drive-system and ELV-integrated axes get a single drive-system entry in place of
                // separate motor and converter entries.
                AddSubtreeItemsToResult4DriveSystem(deviceItems, result);
            }
            else
            {
                AddSubtreeItemsToResult4Axis(deviceItems, isAlienMotor, axisDriveType, result);
            }

            result.Add(new NavigateToCablesCommand(Resolver.Resolve<ISizerModuleResolver>(), NavigationService, group));

            return result;
        }

        /// <summary>
        /// Adds exactly two entries: the motor first, then either a frequency converter or a motor
        /// module. A single-axis rotary motor, for example, yields the motor node or
        /// AddRotaryMotorCommand, followed by the converter node or AddFrequencyConverterCommand.
        /// </summary>
        private void AddSubtreeItemsToResult4Axis(List<ProjectTreeDevice> deviceItems,
            bool isAlienMotor, AxisDriveType axisDriveType, List<IProjectTreeItem> results)
        {
            if (isAlienMotor)
            {
                AddSubtreeItemsToResult4AlienMotor(deviceItems, results);
            }
            else
            {
                AddSubtreeItemsToResult4RotaryMotor(deviceItems, results);
            }

            if (axisDriveType.IsSingleAxis())
            {
                // RotaryMotor / SingleAxis / FrequencyConverter can be wired by default
                AddSubtreeItemsToResult4FreqConv(deviceItems, results);
            }
            else
            {
                // RotaryMotor / MultiAxis / MotorModule request at least one motor module
                AddSubtreeItemsToResult4MotorModule(deviceItems, results);
            }
        }

        /// <summary>
        /// Compares the Guid's default string form (lowercase, hyphenated) with the stored device
        /// type id, so an id stored in another format or casing is not matched. Returns null when
        /// nothing matches, which each caller replaces with an add command.
        /// </summary>
        private static IProjectTreeItem GetProjectTreeItem(
            IReadOnlyList<ProjectTreeDevice> devices,
            Guid deviceTypeId)
        {
            return devices
                .FirstOrDefault(d => d.Device.DeviceType.DeviceTypeId == deviceTypeId.ToString());
        }

        /// <summary>
        /// Shows the existing motor module node, or else a command to add one, so the tree always
        /// offers exactly one motor-module entry here.
        /// </summary>
        private void AddSubtreeItemsToResult4MotorModule(
            List<ProjectTreeDevice> deviceItems,
            List<IProjectTreeItem> results)
        {
            var container = GetProjectTreeItem(deviceItems, MotorModuleDeviceType.SizerDeviceTypeId);

            results.Add(
                container ?? new AddMotorModuleCommand(
                    NameService,
                    NavigationService,
                    Resolver.Resolve<ISizerModuleNameResolver>(),
                    StatisticService));
        }

        /// <summary>
        /// Same pattern as the motor module: the existing frequency converter node, otherwise a
        /// command to add it.
        /// </summary>
        private void AddSubtreeItemsToResult4FreqConv(
            List<ProjectTreeDevice> deviceItems,
            List<IProjectTreeItem> results)
        {
            var item = GetProjectTreeItem(deviceItems, FrequencyConverterDeviceType.SizerDeviceTypeId);

            results.Add(
                item ?? new AddFrequencyConverterCommand(
                    NameService,
                    NavigationService,
                    Resolver.Resolve<ISizerModuleNameResolver>(),
                    StatisticService));
        }

        /// <summary>
        /// Existing rotary motor node, or a command to add one; the command receives the same
        /// resolved services as the one yielded by Commands.
        /// </summary>
        private void AddSubtreeItemsToResult4RotaryMotor(
            List<ProjectTreeDevice> deviceItems,
            List<IProjectTreeItem> results)
        {
            var item = GetProjectTreeItem(deviceItems, RotaryMotorDeviceType.SizerDeviceTypeId);

            results.Add(
                item ?? new AddRotaryMotorCommand(
                    NameService,
                    NavigationService,
                    Resolver.Resolve<ISizerModuleNameResolver>(),
                    Resolver.Resolve<IProject>(),
                    StatisticService,
                    Resolver.Resolve<IDimSpecDataProvider>(),
                    Resolver.Resolve<IAxisDataForMotorFactory>(),
                    Resolver.Resolve<IFeatureToggleState>(),
                    Resolver.Resolve<ICalculateTraversingDistanceInputFactory>(),
                    Resolver.Resolve<IServiceJobEx<CalculateTraversingDistanceInput, CalculateTraversingDistanceResult>>()));
        }

        /// <summary>
        /// Existing alien motor node, or a command to add one.
        /// </summary>
        private void AddSubtreeItemsToResult4AlienMotor(
            List<ProjectTreeDevice> deviceItems,
            List<IProjectTreeItem> results)
        {
            var item = GetProjectTreeItem(deviceItems, AlienMotorDeviceType.SizerDeviceTypeId);

            results.Add(
                item ?? new AddAlienMotorCommand(
                    NameService,
                    NavigationService,
                    Resolver.Resolve<ISizerModuleNameResolver>(),
                    Resolver.Resolve<IProject>(),
                    StatisticService));
        }

        /// <summary>
        /// Existing drive system node, or a command to add one.
        /// </summary>
        private void AddSubtreeItemsToResult4DriveSystem(
            List<ProjectTreeDevice> deviceItems,
            List<IProjectTreeItem> results)
        {
            var item = GetProjectTreeItem(deviceItems, DriveSystemDeviceType.SizerDeviceTypeId);

            results.Add(
                item ?? new AddDriveSystemCommand(
                    NameService,
                    NavigationService,
                    Resolver.Resolve<ISizerModuleNameResolver>(),
                    Resolver.Resolve<IProject>(),
                    Resolver.Resolve<IDimSpecDataProvider>(),
                    StatisticService));
        }

        /// <summary>
        /// Uses the first child group that the graph resolves to a load container and shows it as a
        /// group node. The g?.Type check skips children the graph returns as null. Without such a
        /// container, an add-load command is offered, except for axes with an alien motor, which
        /// get no load entry at all.
        /// </summary>
        private void AddSubtreeItemsToResult4Load(
            IReadOnlyExtensibleGroup group,
            IReadOnlyGraph graph,
            List<IProjectTreeItem> results)
        {
            var loadContainerGroup = group.GetGroups()
                .Select(g => graph.GetExtensibleGroup(g.Id))
                .FirstOrDefault(g => g?.Type is LoadContainerGroupType);

            if (loadContainerGroup != null)
            {
                results.Add(new ProjectTreeExtensibleGroup(loadContainerGroup));
            }
            else
            {
                if (IsAxisWithAlienMotor(group) == false)
                {
                    results.Add(new AddLoadCommand(
                        Resolver.Resolve<IProject>(),
                        PopupService,
                        Resolver.Resolve<IMechanicalSystemsLoader>(),
                        Resolver.Resolve<ISizerNavigationService>(),
                        Resolver.Resolve<ISizerModuleNameResolver>(),
                        StatisticService,
                        Resolver.Resolve<Desktop.Common.Infrastructure.Globalization.ISizerDesktopGlobalization>()));
                }
            }
        }

        /// <summary>
        /// Returns false when Resolver, the project or the axis is missing, so in that case the
        /// add-load command is still offered.
        /// </summary>
        private bool IsAxisWithAlienMotor(IReadOnlyExtensibleGroup group)
        {
            var axis = Resolver?.Resolve<IProject>()?.GetAxis(group.Id);
            return axis?.IsAxisWithAlienMotor() ?? false;
        }

        /// <summary>
        /// Missing resolver, project or axis yields true, the opposite default of
        /// IsAxisWithAlienMotor, so the tree then falls through to the device entries.
        /// </summary>
        private bool HasPortfolioSelectionBeenVisited4Axis(IReadOnlyExtensibleGroup group)
        {
            var axis = Resolver?.Resolve<IProject>()?.GetAxis(group.Id);

            return axis?.GetPortfolioSettings().GetPortfolioSelectionVisited() ?? true;
        }

        /// <summary>
        /// A new handler bound to the given group is created on each call.
        /// </summary>
        public override IProjectTreeExecuteHandler GetTreeExecuteHandler(IReadOnlyExtensibleGroup group)
        {
            return new AxisProjectTreeExecuteHandler(group);
        }

        public override object GetIcon(IReadOnlyExtensibleGroup group)
        {
            // The picture key is fixed, so every axis group gets the same icon regardless of its
            // devices.
            return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_DriveAxis16x16");
        }

        /// <summary>
        /// A new permission object bound to the given group is created on each call.
        /// </summary>
        public override IExtensibleGroupPermission ProjectTreePermissions(IReadOnlyExtensibleGroup group)
        {
            return new AxisPermission(group);
        }
    }
}
