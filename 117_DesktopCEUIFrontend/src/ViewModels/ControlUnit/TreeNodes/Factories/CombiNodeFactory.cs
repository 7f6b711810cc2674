/*
 * Builds the combi group node: a translated group heading whose children are line module and axis
 * nodes, built by the matching factories with the same category and commands. The group's check
 * flags come from the category, its reassign visibility from the first info, and its info text
 * reports a separated combi. infos must hold at least one element, because Create reads the parent
 * control unit from the first.
 */
using System.Windows.Input;

using Desktop.CE.UI.Frontend.Enums;
using Desktop.Common.UI.DataTypes.TreeNodes;
using Shared.Common.Infrastructure.Globalization;
using Shared.CE.DomainModel.Assignment;
using Shared.CE.DomainServices.Assignment;

using Shared.Common.DomainModel.Commons.Enums;

using TypeOfConstructionExtension = Shared.Common.DomainModel.Commons.Enums.TypeOfConstructionExtension;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TreeNodes.Factories
{
    internal sealed class CombiNodeFactory
    {
        private readonly ISizerGlobalization _globalization;

        private readonly AxisNodeFactory _axisNodeFactory;
        private readonly LineModuleNodeFactory _lineModuleNodeFactory;

        public CombiNodeFactory(ISizerGlobalization globalization)
        {
            _globalization = globalization;

            _axisNodeFactory = new(globalization);
            _lineModuleNodeFactory = new(globalization);
        }

        /// <summary>
        /// CreateChildren is lazy, so ToArray in the initializer is where the child nodes are
        /// actually created and where an unsupported info type throws.
        /// </summary>
        public NodeViewModel Create(AssignmentCategory category, IEnumerable<ControlUnitAssignmentInfo> infos, ICommand select, ICommand check, ICommand reassign)
        {
            string name = _globalization.GetTranslatedText("Sizer_ID_ControlUnit_Group_Combi", true);
            var children = CreateChildren(category, infos, select, check, reassign);
            // Name and TooltipText are the translated heading, while ImageTooltipText is given as
            // the raw text id.
            return new AssignmentGroupNodeViewModel(check, reassign)
            {
                Name = name,
                TooltipText = name,
                ImageId = "ID_icon_CMB_white",
                ImageTooltipText = "Sizer_ID_ControlUnit_Group_Combi",
                IsChecked = IsChecked(category),
                IsCheckEnabled = IsCheckEnabled(category),
                ParentControlUnit = infos.First().ParentControlUnit,
                IsReassignVisible = IsReassignVisible(category, infos),
                Children = children.ToArray(),
                InfoText = GetInfoText(infos)
            };
        }

        /// <summary>
        /// A single separated member is enough to show the error on the whole group; otherwise the
        /// info text is empty.
        /// </summary>
        private string GetInfoText(IEnumerable<ControlUnitAssignmentInfo> infos)
        {
            bool isSeparatedCombi = infos.Any(x => x.IsSeparatedCombi);
            return isSeparatedCombi ? _globalization.GetTranslatedText("Sizer_ID_CombiSeparatedError_Tooltip", true) : string.Empty;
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
        /// Only the first member's IsReassignable counts. FirstOrDefault with the null-conditional
        /// makes an empty sequence give false instead of throwing.
        /// </summary>
        private static bool IsReassignVisible(AssignmentCategory category, IEnumerable<ControlUnitAssignmentInfo> infos)
        {
            bool isReassignable = infos.FirstOrDefault()?.IsReassignable is true;
            return category switch
            {
                AssignmentCategory.Assigned or AssignmentCategory.AssignedToOtherCu when isReassignable is true => true,
                _ => false
            };
        }

        /// <summary>
        /// Dispatches on the runtime type of each info, testing line module before axis. A null or
        /// any other type throws NotSupportedException, with an empty type name in the message for
        /// null.
        /// </summary>
        private IEnumerable<NodeViewModel> CreateChildren(AssignmentCategory category, IEnumerable<ControlUnitAssignmentInfo> infos, ICommand select, ICommand check, ICommand reassign)
        {
            foreach (var info in infos)
            {
                yield return info switch
                {
                    LineModuleAssignmentInfo lineModule => _lineModuleNodeFactory.Create(category, lineModule, select, check, reassign),
                    ControlUnitAxisAssignmentInfo axisInfo => _axisNodeFactory.Create(category, axisInfo, select, check, reassign),
                    _ => throw new NotSupportedException("Info type: " + info?.GetType().Name + " is not supported")
                };
            }
        }
    }
}
