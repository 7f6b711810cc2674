/*
 * Sorts control unit assignment infos into display groups: one internal combi group, combi
 * expansion groups, line modules, double motor module groups and the remaining axes. Arrange runs
 * the stages in a fixed order, and each stage removes the items it claimed before the next one
 * looks, so a stage's groups only hold items no earlier stage took. The two comparers decide which
 * axes share a group and how combi items are ordered, while items inside name-sorted lists are
 * ordered by the part of their name before the first '/'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.CE.UI.Backend.ControlUnitControllers;
using Shared.CE.DomainModel.Assignment;
using Shared.CE.DomainServices.Assignment;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.CE.UI.Backend.Models
{
    public sealed class DriveObjectArranger
    {
        private readonly DmmAssignmentInfoComparer _dmmItemComparer;
        private readonly CombiItemComparer _combiItemComparer;

        public DriveObjectArranger()
        {
            _dmmItemComparer = new DmmAssignmentInfoComparer();
            _combiItemComparer = new CombiItemComparer();
        }

        public DriveObjectArrangement Arrange(IEnumerable<ControlUnitAssignmentInfo> infos)
        {
            // Null or empty input yields an arrangement with every group empty.
            if (infos == null || !infos.Any())
            {
                return new DriveObjectArrangement { LineModules = [], Axes = [], DmmGroups = [], CombiInternal = [], CombiExpansion = [] };
            }

            // CU
            var combis = GetCombiInternalItems(infos);
            // Except also drops duplicate entries, and the chained Except calls are evaluated
            // lazily against the original sequence when a later stage enumerates infos.
            infos = infos.Except(combis);

            // CU+E
            var expansions = GetCombiExpansionItems(infos);
            infos = infos.Except(expansions.SelectMany(x => x));

            // LM
            var lineModules = GetLineModules(infos);
            infos = infos.Except(lineModules);

            // DMM
            var dmmGroups = GetDmmGroups(infos);
            infos = infos.Except(dmmGroups.SelectMany(x => x));

            // other axes
            var axes = GetAxes(infos);

            return new DriveObjectArrangement
            {
                LineModules = lineModules,
                Axes = axes,
                DmmGroups = dmmGroups,
                CombiInternal = combis,
                CombiExpansion = expansions
            };
        }

        private static LineModuleAssignmentInfo[] GetLineModules(IEnumerable<ControlUnitAssignmentInfo> infos)
        {
            return infos.OfType<LineModuleAssignmentInfo>().OrderBy(GetName).ToArray();
        }

        private static ControlUnitAxisAssignmentInfo[] GetAxes(IEnumerable<ControlUnitAssignmentInfo> infos)
        {
            return infos.OfType<ControlUnitAxisAssignmentInfo>().OrderBy(GetName).ToArray();
        }

        /// <summary>
        /// Double motor module axes that the assignment comparer treats as equal form one group,
        /// each sorted by name; the ordering inside a group is deferred until it is enumerated.
        /// </summary>
        private IEnumerable<ControlUnitAxisAssignmentInfo>[] GetDmmGroups(IEnumerable<ControlUnitAssignmentInfo> infos)
        {

            var dmmGroups = infos.OfType<ControlUnitAxisAssignmentInfo>()
                .Where(info => info.IsDoubleMotorModule)
                .GroupBy(info => info, _dmmItemComparer)
                .Select(items => items.OrderBy(GetName)).ToArray();

            return dmmGroups;
        }

        /// <summary>
        /// Combi line modules are keyed by their own item Id and internal-slot axes by the line
        /// module they are assigned to, so a line module with Id "A" and two internal axes pointing
        /// to "A" form one group of three. Items with a null or empty key are discarded, and only
        /// the first remaining group is returned, ordered by the combi comparer; with no such group
        /// the result is an empty array.
        /// </summary>
        private ControlUnitAssignmentInfo[] GetCombiInternalItems(IEnumerable<ControlUnitAssignmentInfo> infos)
        {
            var combis = infos
                .GroupBy(info =>
                {
                    if (info is LineModuleAssignmentInfo lineModule && lineModule.TypeOfConstruction.IsCombi())
                    {
                        return lineModule.AssignedItemId;
                    }

                    if (info is ControlUnitAxisAssignmentInfo axis &&
                        axis.CombiSlotType?.IsInternal() == true)
                    {
                        return axis.AssignedLineModuleId;
                    }

                    return null;
                })
                .Where(group => !string.IsNullOrEmpty(group.Key))
                .Select(items => items.OrderBy(item => item, _combiItemComparer))
                .FirstOrDefault()?.ToArray();
            return combis ?? Array.Empty<ControlUnitAssignmentInfo>();
        }

        /// <summary>
        /// Expansion-slot axes are grouped by the double motor module comparer, and the groups are
        /// ordered by comparing their first items with the combi comparer.
        /// </summary>
        private IEnumerable<ControlUnitAxisAssignmentInfo>[] GetCombiExpansionItems(IEnumerable<ControlUnitAssignmentInfo> infos)
        {
            IEnumerable<ControlUnitAxisAssignmentInfo>[] combis = infos.OfType<ControlUnitAxisAssignmentInfo>()
                .Where(info => info.CombiSlotType?.IsExpansion() == true)
                .GroupBy(info => info, _dmmItemComparer)
                .OrderBy(group => (ControlUnitAssignmentInfo)group.First(), _combiItemComparer)
                .ToArray();
            return combis;
        }

        /// <summary>
        /// For "Axis_1/Drive" this returns "Axis_1"; a name without '/' is returned whole.
        /// </summary>
        private static string GetName(ControlUnitAssignmentInfo info)
        {
            return info.AssignedItemName.Split('/').FirstOrDefault();
        }
    }
}
