/*
 * Supplies DC link groups in the project tree with an icon, permissions, an execute handler and a
 * rebuilt child list. It also builds add-line-module and add-axis commands from services obtained
 * through the Resolver property. CustomizeSubTree reorders the default items: for multi-axis
 * groups with an axis, line modules or their add command come first, then the add-axis command,
 * then the other devices and subgroups. A static helper finds the first device of a given type in
 * a group. Resolver is dereferenced directly, so it must be set before icons or commands are
 * requested.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Common.UI.Backend;
using Desktop.DCLink.PlugIn.Types.Commands;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Multiaxis.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.PlugIn.Types
{
    public class DcLinkGroupType : ExtensibleGroupTypeBase, ISizerGroup
    {
        private readonly List<ProgramModule> _programModules;
        public static readonly Guid GroupTypeId = Guids4Plugin.DcLinkGroupTypeId;
        /// <summary>
        /// Cached by GetInstance, but the public constructor still allows separate instances, so
        /// only callers of GetInstance share this one.
        /// </summary>
        private static DcLinkGroupType _instance;
        public IInstanceProvider Resolver { get; set; }
        public IStatisticService StatisticService { get; set; }
        public IPersistentStorage StorageService { get; set; }
        public INameService NameService { get; set; }
        public INavigationService NavigationService { get; set; }
        public Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService PopupService { get; set; }


        protected override Guid Id => GroupTypeId;

        public Guid TypeId => GroupTypeId;

        public DcLinkGroupType()
        {
            _programModules = new List<ProgramModule>();
        }

        /// <summary>
        /// Starts empty and is filled only through SetModules.
        /// </summary>
        public override IEnumerable<ProgramModule> ProgramModules => _programModules;


        /// <summary>
        /// Each enumeration builds new command instances and resolves their services again.
        /// </summary>
        public IEnumerable<IProjectTreeCommand> Commands
        {
            get
            {
                yield return CreateAddLineModuleCommand();
                yield return CreateAddAxisCommand();
            }
        }

        public override object GetIcon(IReadOnlyExtensibleGroup group)
        {
            return Resolver
                .Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_DcLinkGeneral16x16",
                    CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Appends on every call, so passing the same modules twice lists them twice.
        /// </summary>
        public void SetModules(params PluginModule[] devicePropertiesWithContent)
        {
            _programModules.AddRange(devicePropertiesWithContent);
        }

        public static DcLinkGroupType GetInstance()
        {
            return _instance ??= new DcLinkGroupType();
        }


        public override IProjectTreeExecuteHandler GetTreeExecuteHandler(IReadOnlyExtensibleGroup group)
        {
            return new DcLinkProjectTreeExecuteHandler();
        }


        protected override IEnumerable<IProjectTreeItem> CustomizeSubTree(IReadOnlyExtensibleGroup group,
            IReadOnlyGraph graph, IEnumerable<IProjectTreeItem> defaultSubTree)
        {
            ArgumentNullException.ThrowIfNull(group, nameof(group));

            var finalSubTree = new List<IProjectTreeItem>();
            // Only ProjectTreeDevice items go through the device filtering, and apart from
            // extensible groups, any other item kinds are left out of the result.
            var defaultDevicesArray = defaultSubTree.OfType<ProjectTreeDevice>().ToArray();

            // Type ids are compared as strings with the Guid's default ToString form, so they only
            // match when stored in that lowercase hyphenated format.
            var lineModules =
                defaultDevicesArray.Where(x =>
                    x.Device.DeviceType.DeviceTypeId == Guids4Plugin.LineModuleDeviceTypeId.ToString()).ToArray();

            // Outside this case line modules are hidden and no add-line-module command appears, so
            // a group without an axis starts directly with the add-axis command.
            if (group.IsMultiAxisDcLink() && group.HasAxis())
            {
                if (!group.HasLineModule()) finalSubTree.Add(CreateAddLineModuleCommand());
                else finalSubTree.AddRange(lineModules);
            }

            // Always present, placed after any line module entries.
            finalSubTree.Add(CreateAddAxisCommand());

            var exceptLineModules = defaultDevicesArray.Except(lineModules);

            // DC link 24V devices are never listed among the children.
            var defaultDevices = exceptLineModules
                .Where(x => x.Device.DeviceType.DeviceTypeId !=
                            Guids4Plugin.DcLink24VDeviceTypeId.ToString()).ToArray();
            var defaultSubGroups = defaultSubTree.OfType<ProjectTreeExtensibleGroup>().ToArray();

            finalSubTree.AddRange(defaultDevices);
            finalSubTree.AddRange(defaultSubGroups);

            return finalSubTree;
        }


        /// <summary>
        /// Returns null for a null graph or an empty id, and otherwise returns the first matching
        /// device in the group's enumeration order, or null when none matches.
        /// </summary>
        public static IReadOnlyDevice GetDeviceOfTypeInGroup(IReadOnlyGraph graphAccessor, string groupId,
            Guid deviceTypeId)
        {
            if (graphAccessor == null || string.IsNullOrEmpty(groupId))
            {
                return null;
            }

            var group = graphAccessor.GetGroup(groupId);
            IReadOnlyDevice currentDevice = null;

            var groupDevices = group.GetDevices();
            foreach (var device in groupDevices)
                if (device.DeviceType.DeviceTypeId.Equals(deviceTypeId.ToString()))
                {
                    currentDevice = device;
                    break;
                }

            return currentDevice;
        }

        public override IExtensibleGroupPermission ProjectTreePermissions(IReadOnlyExtensibleGroup group)
        {
            return new DcLinkPermission(group);
        }

        /// <summary>
        /// Resolves its adapters on each call, so every command gets whatever the resolver
        /// currently provides.
        /// </summary>
        private AddLineModuleCommand CreateAddLineModuleCommand()
        {
            return new AddLineModuleCommand(NameService, NavigationService,
                Resolver.Resolve<ISizerModuleNameResolver>(), StatisticService,
                Resolver.Resolve<IDcLinkArrangementAdapter>());
        }

        private AddAxisCommand CreateAddAxisCommand()
        {
            return new AddAxisCommand(Resolver.Resolve<IProject>(), NavigationService, Resolver.Resolve<ISizerModuleResolver>());
        }
    }
}
