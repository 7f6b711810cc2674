/*
 * A tree node for a category in the assignment tree that can carry an optional button. The
 * assign-or-unassign-all command is fixed at construction, while the button's visibility, name and
 * tooltip are plain settable values.
 */
using Desktop.Common.UI.DataTypes.TreeNodes;
using System.Windows.Input;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TreeNodes
{
    /// <summary>
    /// The parent type of this nodes may be <see cref="AssignmentGroupNodeViewModel"/>s.
    /// </summary>
    /// <seealso cref="Desktop.Common.UI.DataTypes.TreeNodes.GroupNodeViewModel"/>
    public class AssignmentCategoryNodeViewModel : GroupNodeViewModel
    {
        public bool HasButton { get; set; }
        public string ButtonName { get; set; }
        public string ButtonTooltip { get; set; }
        public ICommand AssignOrUnassignAllCommand { get; }

        public AssignmentCategoryNodeViewModel(ICommand assignOrUnassignAllCommand) : base(null, null)
        {
            AssignOrUnassignAllCommand = assignOrUnassignAllCommand;
        }
    }
}
