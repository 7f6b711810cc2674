/*
 * Builds the double motor module group node: a translated heading, an icon that sums up the motor
 * module and safety state of its axes, and one axis child per info through the shared
 * AxisNodeFactory. Check and reassign flags come from the category, and reassign visibility also
 * from the first axis. infos must be non-empty because Create reads the parent control unit from
 * the first element, and the sequence is enumerated more than once.
 */
using System.Windows.Input;

using Desktop.CE.UI.Frontend.Enums;
using Desktop.Common.UI.DataTypes.TreeNodes;
using Shared.Common.Infrastructure.Globalization;
using Shared.CE.DomainServices.Assignment;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TreeNodes.Factories
{
    internal sealed class DmmNodeFactory
    {
        private readonly ISizerGlobalization _globalization;
        private readonly AxisNodeFactory _axisNodeFactory;

        public DmmNodeFactory(ISizerGlobalization globalization)
        {
            _globalization = globalization;
            _axisNodeFactory = new(globalization);
        }

        public NodeViewModel Create(AssignmentCategory category, IEnumerable<ControlUnitAxisAssignmentInfo> infos, ICommand select, ICommand check, ICommand reassign)
        {
            string dmmName = _globalization.GetTranslatedText("ID_MotorModule_Double", true);
            var children = CreateChildren(category, infos, select, check, reassign);
            // Children is already an array here, built eagerly by CreateChildren, and
            // IsReassignable is set explicitly from the category.
            return new AssignmentGroupNodeViewModel(check, reassign)
            {
                Name = dmmName,
                TooltipText = dmmName,
                ImageId = GetImageId(infos),
                ImageTooltipText = "ID_CU_DMM_Abbreviation_Meaning",
                IsChecked = IsChecked(category),
                IsCheckEnabled = IsCheckEnabled(category),
                ParentControlUnit = infos.First().ParentControlUnit,
                IsReassignable = IsReassignable(category),
                IsReassignVisible = IsReassignVisible(category, infos),
                Children = children
            };
        }

        /// <summary>
        /// Returns the unknown icon as soon as any axis lacks a motor module. Otherwise it counts
        /// safe axes: none gives white, some give half white half yellow, and all give yellow.
        /// Example: two axes with one safety function set give safeAxis 1 &lt; 2, so the half icon;
        /// an empty sequence gives white.
        /// </summary>
        private static string GetImageId(IEnumerable<ControlUnitAxisAssignmentInfo> axisInfos)
        {
            int safeAxis = 0;

            foreach (var axisInfo in axisInfos)
            {
                if (!axisInfo.HasMotorModule)
                {
                    return "ID_icon_MM_unknown";
                }

                if (axisInfo.SafetyFunctions != Shared.Common.DomainModel.Commons.Enums.SafetyFunctions.None)
                {
                    safeAxis = safeAxis + 1;
                }
            }

            if (safeAxis == 0)
            {
                return "ID_icon_DMM_white";
            }

            if (safeAxis < axisInfos.Count())
            {
                return "ID_icon_DMM_half_white_half_yellow";
            }

            return "ID_icon_DMM_yellow";
        }

        private static bool IsChecked(AssignmentCategory category)
        {
            return category == AssignmentCategory.Assigned || category == AssignmentCategory.AssignedToOtherCu;
        }

        private static bool IsCheckEnabled(AssignmentCategory category)
        {
            return category == AssignmentCategory.Assigned || category == AssignmentCategory.NotAssigned;
        }

        /// <summary>
        /// Uses the same condition as IsChecked: assigned to this or to another control unit.
        /// </summary>
        private static bool IsReassignable(AssignmentCategory category)
        {
            return category == AssignmentCategory.Assigned || category == AssignmentCategory.AssignedToOtherCu;
        }

        /// <summary>
        /// The first axis stands for the whole group, and First is evaluated only when the category
        /// matches.
        /// </summary>
        private static bool IsReassignVisible(AssignmentCategory category, IEnumerable<ControlUnitAxisAssignmentInfo> infos)
        {
            return category switch
            {
                AssignmentCategory.Assigned or AssignmentCategory.AssignedToOtherCu when infos.First().IsReassignable => true,
                _ => false
            };
        }

        /// <summary>
        /// Every child uses the group's category and commands. AxisNodeFactory hides the icon,
        /// check box and reassign button of axes flagged IsDoubleMotorModule, so this group node
        /// shows them.
        /// </summary>
        private NodeViewModel[] CreateChildren(AssignmentCategory category, IEnumerable<ControlUnitAxisAssignmentInfo> infos, ICommand select, ICommand check, ICommand reassign)
        {
            return infos.Select(info => _axisNodeFactory.Create(category, info, select, check, reassign)).ToArray();
        }
    }
}
