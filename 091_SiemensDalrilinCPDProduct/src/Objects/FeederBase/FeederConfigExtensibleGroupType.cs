/*
 * Base group type for feeder groups in the project tree. It exposes a properties module and a
 * configurator module and always selects the configurator. It returns execute handlers that refuse
 * every tree edit. The subtree is the group's own tree items, plus a link to a station device when
 * the group holds a hybrid starter placed in one of that station's slots. The link appears only
 * when every lookup in the chain succeeds; any missing piece drops it silently.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederBase
{
    public abstract partial class FeederConfigExtensibleGroupType : CpdGroupType
    {
        protected readonly PluginGroupModule m_ConfigureModule;

        protected readonly CustomGroupPropertiesModule m_Properties;

        /// <summary>
        /// Selection is constant, so opening a feeder group always shows the configurator, whatever
        /// the user last viewed.
        /// </summary>
        public override IModuleSelectionStrategy SelectionStrategy
        {
            get { return ModuleSelectionStrategies.Constant(m_ConfigureModule); }
        }

        /// <summary>
        /// Properties are yielded before the configurator.
        /// </summary>
        public override IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                yield return m_Properties;

                yield return m_ConfigureModule;
            }
        }

        protected FeederConfigExtensibleGroupType(CustomGroupPropertiesModule feederPropertiesModule,
            PluginGroupModule feederConfigModule)
        {
            m_ConfigureModule = feederConfigModule;
            m_Properties = feederPropertiesModule;
        }

        public override object GetIcon(IReadOnlyExtensibleGroup group)
        {
            return IconType.None;
        }

        public override ProjectTreeInfo GetProjectSubTree(IReadOnlyExtensibleGroup group, IReadOnlyGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => group);
            ArgumentValidator.AssertNotNull(() => graph);

            // Materialized into a list so the optional link can be appended after the group's own
            // items.
            var results = group.GetProjectTreeItems(graph).ToList();
            AddHybridStarterLink(group, graph, results);

            return new ProjectTreeInfo(results);
        }

        /// <summary>
        /// A new handler is returned per call. It refuses cut, move, paste and remove for the group
        /// and for its children alike.
        /// </summary>
        public override IProjectTreeExecuteHandler? GetTreeExecuteHandler(IReadOnlyExtensibleGroup group)
        {
            return new FeederConfigExtensibleGroupTypeExecuteHandler();
        }

        public override IProjectTreeExecuteHandler? GetChildTreeExecuteHandler(
            IReadOnlyExtensibleGroup group,
            IProjectTreeItem child)
        {
            return new FeederConfigExtensibleGroupTypeExecuteHandler();
        }

        public override IExtensibleGroupPermission ProjectTreePermissions(IReadOnlyExtensibleGroup group)
        {
            return new ControlDevicesGroupPermission();
        }

        /// <summary>
        /// Resolves, in order, the station id, the station device, the starter article id, the
        /// article and its slot on the station. A null at any step returns without adding a link.
        /// </summary>
        private static void AddHybridStarterLink(IReadOnlyGroup group, IReadOnlyGraph graph,
            ICollection<IProjectTreeItem> results)
        {
            var et200SpStationId = group.GetProperty(Constants.ET200SPStationIdKey);
            if (et200SpStationId is null)
            {
                return;
            }

            var et200sp = graph.GetDevice(et200SpStationId);
            if (et200sp is null)
            {
                return;
            }

            var hybridStarterArticleId = group.GetProperty(Constants.HybridStarterArticleId);
            if (hybridStarterArticleId is null)
            {
                return;
            }

            var article = graph.GetArticle(hybridStarterArticleId);
            if (article is null)
            {
                return;
            }

            var usedSlot = article.GetSlotOnDevice(et200sp);
            if (usedSlot is null)
            {
                return;
            }

            // Defaults to "Starter". A name without "(" gets " (Slot 0)" appended so the pattern
            // below has a trailing number to replace.
            var hybridStarterName = group.GetProperty(Constants.HybridStarterName) ?? "Starter";
            if (!hybridStarterName.Contains('('))
            {
                hybridStarterName += " (Slot 0)";
            }
            // The pattern matches trailing digits followed by ")". For example, "Starter (Slot 0)"
            // with slot name "3" becomes "Starter (Slot 3)". A name such as "Starter (A)" does not
            // match and stays unchanged.
            hybridStarterName = GetFileNameSlotPartRegex().Replace(hybridStarterName, $"{usedSlot.GetName()})");

            var linkCommand = new LinkProjectTreeCommand(et200sp, hybridStarterName);
            results.Add(linkCommand);
        }

        /// <summary>
        /// This attribute-based regex method is the reason the class is declared partial.
        /// </summary>
        [GeneratedRegex("\\d+\\)$")]
        private static partial Regex GetFileNameSlotPartRegex();
    }
}
