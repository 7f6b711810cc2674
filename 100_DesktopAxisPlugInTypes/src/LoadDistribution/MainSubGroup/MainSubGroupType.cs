/*
 * Describes the main/sub group kind in the project tree through a lazily created shared instance
 * that hands out the icon, the execute handler, the permission object and the group's child nodes.
 * CustomizeSubTree discards the default children and rebuilds them as a load entry followed by the
 * main and sub axis groups. The load entry comes from the main axis: its linked load container
 * group if one exists, otherwise an AddLoadCommand assembled from services resolved through
 * Resolver. Resolver, PopupService and StatisticService are set from outside and are needed when
 * the sub-tree or icon is requested.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Desktop.Axis.PlugIn.Types.LoadDistribution.MainSubGroup.ProjectTree;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.PlugIn.Types.Commands;
using Desktop.Load.PlugIn.Types.LoadContainerGroup;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.MainSubGroup
{
    public sealed class MainSubGroupType : ExtensibleGroupTypeBase, ISizerGroup
    {
        public const string GroupTypeMainSubTextId = "Sizer_ID_MainSub";
        public static readonly Guid MainSubGroupTypeId = Guids4Plugin.MainSubGroupTypeId;
        /// <summary>
        /// Stays null until GetInstance creates the shared instance.
        /// </summary>
        private static MainSubGroupType _instance = null;
        private readonly List<ProgramModule> _devicePropertiesWithContent;

        /// <summary>
        /// Builds the instance on the first call and returns that same object afterwards; the
        /// public constructor can still make other, unrelated instances.
        /// </summary>
        public static MainSubGroupType GetInstance()
        {
            return _instance ??= new();
        }

        public MainSubGroupType()
        {
            _devicePropertiesWithContent = [];
        }

        /// <summary>
        /// Backed by the list SetModules appends to, so it stays empty until that method runs.
        /// </summary>
        public override IEnumerable<ProgramModule> ProgramModules => _devicePropertiesWithContent;
        public IStatisticService StatisticService {  get; set; }
        public IEnumerable<IProjectTreeCommand> Commands
        {
            get;
        }

        /// <summary>
        /// Does not use defaultSubTree. The result has the load entry first, then the main axis
        /// group, then the sub axis group, so it has between one and three items.
        /// </summary>
        protected override IEnumerable<IProjectTreeItem> CustomizeSubTree(
            IReadOnlyExtensibleGroup group, IReadOnlyGraph graph,
            IEnumerable<IProjectTreeItem> defaultSubTree)
        {
            // Only group is checked for null; a null graph is not caught here.
            ArgumentNullException.ThrowIfNull(group);

            var result = new List<IProjectTreeItem>();
            AddSubtreeItemsToResult4Load(group, graph, result);
            AddSubtreeItemsToResult4Axes(group, result);

            return result;
        }

        /// <summary>
        /// Dereferenced without a null check by GetIcon and when the add-load command is built, so
        /// it must be assigned before either runs.
        /// </summary>
        public IInstanceProvider Resolver { get; set; }

        public INameService NameService { get; set; }

        public INavigationService NavigationService { get; set; }
        public ISizerPluginPopUpService PopupService{ get; set; }

        public Guid TypeId => MainSubGroupTypeId;
        protected override Guid Id => MainSubGroupTypeId;

        /// <summary>
        /// The same folder picture is returned for every main/sub group, whatever group is passed
        /// in.
        /// </summary>
        public override object GetIcon(IReadOnlyExtensibleGroup group)
        {
            return Resolver.Resolve<ISizerDesktopGlobalization>()
                .GetTranslatedPicture("ID_iconTSTFolder");
        }

        /// <summary>
        /// Each call extends the existing list, so repeated calls accumulate modules and keep
        /// duplicates.
        /// </summary>
        public void SetModules(params PluginModule[] devicePropertiesWithContent)
        {
            _devicePropertiesWithContent.AddRange(devicePropertiesWithContent);
        }

        public override IProjectTreeExecuteHandler
            GetTreeExecuteHandler(IReadOnlyExtensibleGroup group)
        {
            return new MainSubProjectTreeExecuteHandler();
        }

        public override IExtensibleGroupPermission
            ProjectTreePermissions(IReadOnlyExtensibleGroup group)
        {
            return new MainSubPermission(group);
        }

        private void AddSubtreeItemsToResult4Load(IReadOnlyExtensibleGroup group, IReadOnlyGraph graph,
            List<IProjectTreeItem> results)
        {            
            // Takes the first group on the main axis whose graph entry has type
            // LoadContainerGroupType. A null main axis or null graph lookups lead to null rather
            // than an exception.
            var loadGroupType = group.GetMainAxis()?
                .GetGroups().Select(g => graph.GetExtensibleGroup(g.Id))
                .FirstOrDefault(g => g?.Type is LoadContainerGroupType);

            if (loadGroupType is not null)
            {
                results.Add(new ProjectTreeExtensibleGroup(loadGroupType));
            }
            else
            {
                // Reached when the main axis has no load container group. The add-load command
                // gets freshly resolved services on every sub-tree build.
                results.Add(new AddLoadCommand(Resolver.Resolve<IProject>(),
                    PopupService,
                    Resolver.Resolve<IMechanicalSystemsLoader>(),
                    Resolver.Resolve<ISizerNavigationService>(),
                    Resolver.Resolve<ISizerModuleNameResolver>(),
                    StatisticService,
                    Resolver.Resolve<ISizerDesktopGlobalization>()));
            }
        }

        private void AddSubtreeItemsToResult4Axes(IReadOnlyExtensibleGroup group,
            List<IProjectTreeItem> results)
        {
            // The type patterns below skip a null element or one that is not an extensible group,
            // so one axis can appear without the other.
            var (main, sub) = group.GetMainSubAxes();
            
            if (main is IReadOnlyExtensibleGroup mainAxisGroup)
            {
                results.Add(new ProjectTreeExtensibleGroup(mainAxisGroup));
            }

            if (sub is IReadOnlyExtensibleGroup subAxisGroup)
            {
                results.Add(new ProjectTreeExtensibleGroup(subAxisGroup));
            }
        }
    }
}
