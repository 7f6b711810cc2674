/*
 * Builds one numbered subsystem entry of the details chapter from a list of groups: info rows with
 * a component count and the group names, plus component objects for the groups.
 * GroupBaseComponentCountVisitor gathers the count, while a switch over each group's type builds
 * the component list, so the count and the list are derived separately from the same groups.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Annotations;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.DetailsDataObjects.Visitors;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.DetailsDataObjects
{
    public class DetailsSubsystemObject : DataObjectBase
    {
        [UsedImplicitly]
        public List<DetailsComponentObject> Components { get; } = new();

        [UsedImplicitly]
        public List<InfoRow> Infos { get; } = new();

        public DetailsSubsystemObject(int baseCount, int areaCount, int functionCount, int subsystemCount, Function function, List<GroupBase> groups, string titleTextId, SafetyStandard standard, IControlRenderer renderer, ISafetyEvaluationExplorer explorer, ISelectionProvider selection, ICultureProvider cultureProvider, ITranslatorFactory translatorFactory, IReadOnlyGraph graph, IMessageViewer messageViewer, ILocalization localization) : base(cultureProvider, localization)
        {
            Title = $"{baseCount}.{areaCount}.{functionCount}.{subsystemCount} {GetText(titleTextId)}";
            InfosTitle = GetText("SafetyEvaluation.Report.Details.Subsystem.Properties");

            var subsystemComponentCount = CountGroupComponents(groups);

            Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Subsystem.ComponentCount"), subsystemComponentCount.ToString()));

            // Lists the names of the top-level groups only, one per line; an empty list yields the
            // localized none text instead of an empty cell.
            var deviceNames = groups.Any() ? string.Join("\n", groups.Select(d => d.Name)) : GetText("SafetyEvaluation.Report.Details.Subsystem.ComponentsNone");
            Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Subsystem.Components"), deviceNames));

            foreach (var group in groups)
            {
                switch (group)
                {
                    // Group
                    case Group groupObject:
                        {
                            // A plain group becomes a DetailsDeviceObject with the last argument
                            // true; devices taken from inside a two-channel group below get false.
                            Components.Add(new DetailsDeviceObject(function, groupObject, standard, renderer, explorer, selection, graph, cultureProvider, translatorFactory, messageViewer, localization, true));
                            break;
                        }
                    // TwoChannelGroup
                    default:
                        {
                            // Group types other than Group and TwoChannelGroup add nothing to
                            // Components.
                            if (group is not TwoChannelGroup twoChannelGroup) break;

                            // A two-channel group adds a block object first, then devices for the
                            // top channel, then devices for the bottom channel, and Components
                            // keeps that order.
                            Components.Add(new DetailsBlockObject(function, twoChannelGroup, standard, renderer, cultureProvider, localization));
                            Components.AddRange(twoChannelGroup.TopChannel.Groups.FilterNull()
                                .Select(subGroup => new DetailsDeviceObject(function, subGroup, standard, renderer, explorer, selection, graph, cultureProvider, translatorFactory, messageViewer, localization, false))
                            );
                            Components.AddRange(twoChannelGroup.BottomChannel.Groups.FilterNull().Select(subGroup => new DetailsDeviceObject(function, subGroup, standard, renderer, explorer, selection, graph, cultureProvider, translatorFactory, messageViewer, localization, false)));
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Runs one visitor across all groups so its count accumulates over the whole list; an
        /// empty list gives 0.
        /// </summary>
        private static int CountGroupComponents(List<GroupBase> groups)
        {
            var groupBaseComponentCountVisitor = new GroupBaseComponentCountVisitor();
            groups.ForEach(g => g.Accept(groupBaseComponentCountVisitor));
            return groupBaseComponentCountVisitor.ComponentCount;
        }

        [UsedImplicitly]
        public string InfosTitle { get; }

        [UsedImplicitly]
        public string Title { get; }
    }
}
