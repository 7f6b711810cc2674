using Desktop.Common.UI.DataTypes.TreeNodes;
using System.Windows.Input;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TreeNodes
{
    /// <summary>
    /// A group level node for assignable tree nodes.
    /// The parent type of this nodes may be <see cref="AssignmentCategoryNodeViewModel"/> objects.
    /// </summary>
    /// <seealso cref="Desktop.Common.UI.DataTypes.TreeNodes.GroupNodeViewModel" />
    public class AssignmentGroupNodeViewModel : GroupNodeViewModel
    {
        /// <summary>
        /// Gets or sets the parent control unit
        /// </summary>
        public string ParentControlUnit { get; set; }

        /// <summary>
        /// If this group node have a reassignment value in the treenode element
        /// </summary>
        public bool IsReassignable { get; set; }

        /// <summary>
        /// Value of the visibility of the reasssign button in the graphical representation
        /// </summary>
        public bool IsReassignVisible { get; set; }
        public ICommand ReassignCommand { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssignmentGroupNodeViewModel"/> class.
        /// </summary>
        /// <param name="checkCommand">The check command.</param>
        public AssignmentGroupNodeViewModel(ICommand checkCommand, ICommand reassignCommand) : base(null, checkCommand)
        {
            ReassignCommand = reassignCommand;
            // IsReassignVisible starts out equal to IsReassignable, but both have public setters
            // and can change independently afterwards.
            IsReassignable = reassignCommand != null;
            IsReassignVisible = IsReassignable;
        }
    }
}
