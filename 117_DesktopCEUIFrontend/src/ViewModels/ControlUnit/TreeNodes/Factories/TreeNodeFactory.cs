/*
 * Creates the view models of a control unit's assignment tree: the control unit root, a node per
 * assignment category, and the drive object nodes below them. Drive object nodes are handed to
 * separate factories for combi units, double motor modules, line modules and axes, all sharing one
 * globalization service. The methods that return sequences use yield, so no node is built until
 * the result is enumerated, and each enumeration builds new nodes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Desktop.CE.UI.Backend.Models;
using Desktop.CE.UI.Frontend.Enums;
using Desktop.Common.UI.DataTypes.TreeNodes;
using Shared.Common.Infrastructure.Globalization;
using Shared.CE.DomainModel.Assignment;
using Shared.CE.DomainServices.Assignment;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TreeNodes.Factories
{
    public sealed class TreeNodeFactory
    {
        private readonly ISizerGlobalization _globalization;
        private readonly AxisNodeFactory _axisNodeFactory;
        private readonly LineModuleNodeFactory _lineModuleNodeFactory;
        private readonly DmmNodeFactory _dmmNodeFactory;
        private readonly CombiNodeFactory _combiNodeFactory;
        private readonly AssignmentCategoryEnumMapper _assignmentCategoryMapper;
        /// <summary>
        /// Splits the infos into the combi, line module, axis and double motor module parts that
        /// CreateDriveObjectNodes walks through.
        /// </summary>
        private readonly DriveObjectArranger _driveObjectArranger;

        public TreeNodeFactory(ISizerGlobalization globalization)
        {
            _globalization = globalization;
            _axisNodeFactory = new AxisNodeFactory(globalization);
            _lineModuleNodeFactory = new LineModuleNodeFactory(globalization);
            _dmmNodeFactory = new DmmNodeFactory(globalization);
            _combiNodeFactory = new CombiNodeFactory(globalization);
            _assignmentCategoryMapper = new AssignmentCategoryEnumMapper();
            _driveObjectArranger = new DriveObjectArranger();
        }

        public static NodeViewModel CreateControlUnitNode(string name, ICommand select, ICommand changeCuType)
        {
            return new ControlUnitNodeViewModel(select, changeCuType)
            {
                Name = name,
                TooltipText = name
            };
        }

        public AssignmentCategoryNodeViewModel CreateAssignmentCategoryNode(AssignmentCategory category, ICommand assignOrUnassignAll = null)
        {
            // The category name is translated here, while button name and tooltip stay text ids.
            // Only Assigned and NotAssigned start expanded and get a button; the button texts are
            // set for every category, with Assigned offering unassign-all and all others
            // assign-all.
            return new AssignmentCategoryNodeViewModel(assignOrUnassignAll)
            {
                Name = _globalization.GetTranslatedText(_assignmentCategoryMapper.GetUITextIdFromEnum(category)),
                IsExpanded = category == AssignmentCategory.Assigned || category == AssignmentCategory.NotAssigned,
                HasButton = category == AssignmentCategory.Assigned || category == AssignmentCategory.NotAssigned,
                ButtonName = category == AssignmentCategory.Assigned ? "ID_Unassign_All_Axes" : "ID_Assign_All_Axes",
                ButtonTooltip = category == AssignmentCategory.Assigned
                    ? "ID_UnassignAll_Drive_Objects_Tooltip"
                    : "ID_AssignAll_Drive_Objects_Tooltip"
            };
        }

        public IEnumerable<NodeViewModel> CreateDriveObjectGroupNodes(
            AssignmentCategory category,
            IEnumerable<ControlUnitAssignmentInfo> infos,
            ICommand select,
            ICommand check,
            ICommand reassign)
        {
            // Groups the infos by GroupingInfo; each group becomes one group node named by its
            // key, with the key's full name as tooltip.
            IEnumerable<IGrouping<GroupingInfo, ControlUnitAssignmentInfo>> infoGroups = infos.OrderByGroupingInfo();

            foreach (IGrouping<GroupingInfo, ControlUnitAssignmentInfo> infos_ in infoGroups)
            {
                // Children are built with ToArray, so each group node gets a fixed array at the
                // moment it is yielded.
                yield return new GroupNodeViewModel(null, null)
                {
                    Name = infos_.Key.Name,
                    TooltipText = infos_.Key.FullName,
                    ImageSource = null,
                    Children = CreateDriveObjectNodes(category, infos_, select, check, reassign).ToArray()
                };
            }
        }

        public IEnumerable<NodeViewModel> CreateDriveObjectNodes(
            AssignmentCategory category,
            IEnumerable<ControlUnitAssignmentInfo> infos,
            ICommand select,
            ICommand check,
            ICommand reassign)
        {
            // Runs on the first MoveNext of the result, not when the method is called.
            DriveObjectArrangement arrangement = _driveObjectArranger.Arrange(infos);

            // All internal combi parts go into a single node, and only when there are any.
            if (arrangement.CombiInternal.Length > 0)
            {
                yield return _combiNodeFactory.Create(
                    category, arrangement.CombiInternal,
                    select, check, reassign);
            }

            foreach (IEnumerable<ControlUnitAxisAssignmentInfo> axes in arrangement.CombiExpansion)
            {
                // Each expansion group becomes a double motor module node when its first axis is
                // one; otherwise an axis node is built from the first axis alone.
                yield return axes.First().IsDoubleMotorModule
                    ? _dmmNodeFactory.Create(category, axes, select, check, reassign)
                    : _axisNodeFactory.Create(category, axes.First(), select, check, reassign);
            }

            // The yield order is fixed: combi, combi expansions, line modules, single axes, then
            // double motor module groups.
            foreach (LineModuleAssignmentInfo module in arrangement.LineModules)
            {
                yield return _lineModuleNodeFactory.Create(category, module, select, check, reassign);
            }

            foreach (ControlUnitAxisAssignmentInfo axis in arrangement.Axes)
            {
                yield return _axisNodeFactory.Create(category, axis, select, check, reassign);
            }

            foreach (IEnumerable<ControlUnitAxisAssignmentInfo> dmmGroup in arrangement.DmmGroups)
            {
                yield return _dmmNodeFactory.Create(category, dmmGroup, select, check, reassign);
            }
        }
    }
}
