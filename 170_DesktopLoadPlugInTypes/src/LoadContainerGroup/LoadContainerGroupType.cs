/*
 * Builds the project-tree group for load containers. The group is a lazily created singleton whose
 * services are injected through properties. Resolver and the other services must be set before
 * Commands, GetIcon or CustomizeSubTree run, because those resolve their dependencies when they
 * are called. CustomizeSubTree turns the group's devices into visible children: one load device,
 * the mechanical system and motion profile pair, or an add command that fills whatever is missing.
 * Commands always offers the three add commands, and SetModules feeds the list that ProgramModules
 * exposes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.PlugIn.Types.Commands;
using Desktop.Load.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.PlugIn.Types.LoadContainerGroup
{
    public class LoadContainerGroupType : ExtensibleGroupTypeBase, ISizerGroup
    {
        public const string GroupTypeLoadTextId = "ID_LoadContainer";
        public static Guid SizerGroupTypeId { get; } = Guids4Plugin.LoadContainerGroupTypeId;
        /// <summary>
        /// Holds the one instance once GetInstance has created it, so property values set on it are
        /// shared by every caller.
        /// </summary>
        private static LoadContainerGroupType _instance;
        protected override Guid Id { get; } = SizerGroupTypeId;
        private readonly List<ProgramModule> _programModules;

        public static LoadContainerGroupType GetInstance()
        {
            // Creates the instance on the first call only; every later call returns that same
            // object.
            return _instance ?? ( _instance = new LoadContainerGroupType() );
        }

        /// <summary>
        /// Private so that GetInstance is the only way to obtain an instance.
        /// </summary>
        private LoadContainerGroupType()
        {
            _programModules = new List<ProgramModule>();
        }

        /// <summary>
        /// These services stay null until assigned; the members below dereference Resolver, so
        /// calling them first throws a NullReferenceException.
        /// </summary>
        public INameService NameService { get; set; }
        public IInstanceProvider Resolver { get; set; }
        public INavigationService NavigationService { get; set; }
        public ISizerPluginPopUpService PopupService { get; set; }
        public IStatisticService StatisticService { get; set; }
        public IReadOnlyGraph ReadOnlyGraph { get; set; }

        /// <summary>
        /// Appends and never replaces. Calling it twice with the same modules lists them twice, and
        /// a call with no arguments changes nothing.
        /// </summary>
        public void SetModules( params PluginModule[] devicePropertiesWithContent )
        {
            _programModules.AddRange( devicePropertiesWithContent );
        }

        /// <summary>
        /// This is an iterator, so nothing is resolved until the sequence is enumerated. Each
        /// enumeration builds fresh command objects from the services current at that moment.
        /// </summary>
        public IEnumerable<IProjectTreeCommand> Commands
        {
            get
            {
                yield return new AddLoadCommand( Resolver.Resolve<IProject>(),
                                                 PopupService,
                                                 Resolver.Resolve<IMechanicalSystemsLoader>(),
                                                 Resolver.Resolve<ISizerNavigationService>(),
                                                 Resolver.Resolve<ISizerModuleNameResolver>(),
                                                 StatisticService,
                                                 Resolver.Resolve<ISizerDesktopGlobalization>() );

                yield return new AddMechanicsCommand( Resolver.Resolve<IProject>(),
                                                      PopupService,
                                                      Resolver.Resolve<IMechanicalSystemsLoader>(),
                                                      Resolver.Resolve<ISizerNavigationService>(),
                                                      Resolver.Resolve<ISizerModuleNameResolver>(),
                                                      StatisticService,
                                                      Resolver.Resolve<ISizerDesktopGlobalization>() );

                yield return new AddMotionProfileCommand( NameService,
                                                          Resolver.Resolve<IMechanicalSystemsLoader>(),
                                                          NavigationService,
                                                          Resolver.Resolve<ISizerModuleNameResolver>(),
                                                          StatisticService,
                                                          Resolver.Resolve<IProject>() );
            }
        }

        public override object GetIcon( Cyravex.Plugin.IReadOnlyExtensibleGroup group )
        {
            // Ignores the group argument, so every load container gets the same picture, looked up
            // with the invariant culture.
            return Resolver.Resolve<ISizerDesktopGlobalization>()
                           .GetTranslatedPicture( "ID_iconTSTFolder", CultureInfo.InvariantCulture );
        }

        /// <summary>
        /// Returns the live list itself, so modules added later by SetModules show up here too.
        /// </summary>
        public override IEnumerable<ProgramModule> ProgramModules => _programModules;

        public Guid TypeId => SizerGroupTypeId;

        public override IProjectTreeExecuteHandler GetTreeExecuteHandler( IReadOnlyExtensibleGroup group )
        {
            // Creates a new handler on each call, whatever the group.
            return new LoadContainerProjectTreeExecuteHandler();
        }

        public override IExtensibleGroupPermission ProjectTreePermissions( IReadOnlyExtensibleGroup group )
        {
            // Builds the permissions from the injected ReadOnlyGraph property, not from any graph
            // passed to other methods.
            return new LoadContainerGroupPermissions( ReadOnlyGraph );
        }

        /// <summary>
        /// Ignores both graph and defaultSubTree; the children come only from the devices in the
        /// group.
        /// </summary>
        protected override IEnumerable<IProjectTreeItem> CustomizeSubTree( IReadOnlyExtensibleGroup group, IReadOnlyGraph graph, IEnumerable<IProjectTreeItem> defaultSubTree )
        {
            // Checked first because GetDevices is called on group right below.
            ArgumentNullException.ThrowIfNull( group, nameof( group ) );

            // Built once into a list so that the seven lookups below do not enumerate GetDevices
            // again.
            List<ProjectTreeDevice> allDevices = group.GetDevices().Select( device => new ProjectTreeDevice( device ) ).ToList();
            // Compares against the Guid's default ToString form, which is lowercase and
            // hyphenated, with ordinal string equality. An id stored in another case or format
            // will not match. Only the first device of each type is kept, and further devices of
            // that type are dropped.
            IProjectTreeItem constantLoadDevice = allDevices.FirstOrDefault( d => d.Device.DeviceType.DeviceTypeId == Guids4Plugin.ConstantLoadDeviceTypeId.ToString() );
            IProjectTreeItem loadCharacteristicDevice = allDevices.FirstOrDefault( d => d.Device.DeviceType.DeviceTypeId == Guids4Plugin.LoadCharacteristicDeviceTypeId.ToString() );
            IProjectTreeItem loadCycleDevice = allDevices.FirstOrDefault( d => d.Device.DeviceType.DeviceTypeId == Guids4Plugin.LoadCycleDeviceTypeId.ToString() );
            IProjectTreeItem spindleDevice = allDevices.FirstOrDefault( d => d.Device.DeviceType.DeviceTypeId == Guids4Plugin.SpindleWithLoadPointsDeviceTypeId.ToString() );
            IProjectTreeItem loadCycleImportDevice = allDevices.FirstOrDefault( d => d.Device.DeviceType.DeviceTypeId == Guids4Plugin.LoadCycleImportDeviceTypeId.ToString() );
            IProjectTreeItem motionProfileDevice = allDevices.FirstOrDefault( d => d.Device.DeviceType.DeviceTypeId == Guids4Plugin.MotionProfileDeviceTypeId.ToString() );
            IProjectTreeItem mechanicalSystemDevice = allDevices.FirstOrDefault( d => d.Device.DeviceType.DeviceTypeId == Guids4Plugin.MechanicalSystemDeviceTypeId.ToString() );

            // Every branch below adds at least one item and never a null one, so the result holds
            // one or two entries.
            List<IProjectTreeItem> tree = new List<IProjectTreeItem>();

            // The container has no recognized device yet, so the only child offered is the command
            // to add a load.
            if( motionProfileDevice == null
                && loadCharacteristicDevice == null
                && loadCycleDevice == null
                && loadCycleImportDevice == null
                && mechanicalSystemDevice == null
                && constantLoadDevice == null
                && spindleDevice == null )
            {
                tree.Add( new AddLoadCommand( Resolver.Resolve<IProject>(),
                                              PopupService,
                                              Resolver.Resolve<IMechanicalSystemsLoader>(),
                                              Resolver.Resolve<ISizerNavigationService>(),
                                              Resolver.Resolve<ISizerModuleNameResolver>(),
                                              StatisticService,
                                              Resolver.Resolve<ISizerDesktopGlobalization>() ) );
            }
            else if( constantLoadDevice != null )
            {
                // The chain sets a priority: constant load, then load characteristic, load cycle,
                // spindle and load cycle import. The first one present is shown alone and
                // everything else is hidden. For example, a group with a load cycle and a motion
                // profile shows only the load cycle.
                tree.Add( constantLoadDevice );
            }
            else if( loadCharacteristicDevice != null )
            {
                tree.Add( loadCharacteristicDevice );
            }
            else if( loadCycleDevice != null )
            {
                tree.Add( loadCycleDevice );
            }
            else if( spindleDevice != null )
            {
                tree.Add( spindleDevice );
            }
            else if( loadCycleImportDevice != null )
            {
                tree.Add( loadCycleImportDevice );
            }
            else if( motionProfileDevice == null ) // There is a mechanical system device but no motion profile -> we have to allow creating motion profile
            {
                // Reaching here means none of the five load devices exists and the motion profile
                // is missing, so the mechanical system device must be non-null.
                tree.Add( mechanicalSystemDevice );
                tree.Add( new AddMotionProfileCommand( NameService,
                                                       Resolver.Resolve<IMechanicalSystemsLoader>(),
                                                       NavigationService,
                                                       Resolver.Resolve<ISizerModuleNameResolver>(),
                                                       StatisticService,
                                                       Resolver.Resolve<IProject>() ) );
            }
            else if( mechanicalSystemDevice == null ) // There is a motion profile device but no mechanical system -> we have to allow creation of mechanic  system
            {
                // The add-mechanics command takes the mechanical system's slot ahead of the motion
                // profile. This keeps the same order as the other two-item branches.
                tree.Add( new AddMechanicsCommand( Resolver.Resolve<IProject>(),
                                                   PopupService,
                                                   Resolver.Resolve<IMechanicalSystemsLoader>(),
                                                   Resolver.Resolve<ISizerNavigationService>(),
                                                   Resolver.Resolve<ISizerModuleNameResolver>(),
                                                   StatisticService,
                                                   Resolver.Resolve<ISizerDesktopGlobalization>() ) );
                tree.Add( motionProfileDevice );
            }
            else // There is a mechanical system device and a motion profile device: Show both devices
            {
                // The mechanical system is listed first and the motion profile second, matching
                // the order in the branches above.
                tree.Add( mechanicalSystemDevice );
                tree.Add( motionProfileDevice );
            }

            // Returns a new list on each call; callers get either one item or the two-item
            // mechanical system and motion profile pair.
            return tree;
        }
    }
}
