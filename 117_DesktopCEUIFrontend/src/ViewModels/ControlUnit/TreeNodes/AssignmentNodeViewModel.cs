/*
 * Tree node for one assignable item under a control unit; it adds to the base node its kind, a
 * spacer flag, the parent control unit, module text ids and an optional reassign command.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

using Desktop.CE.UI.Frontend.Enums;
using Desktop.Common.UI.DataTypes.TreeNodes;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TreeNodes
{
    public class AssignmentNodeViewModel : NodeViewModel
    {
        public AssignmentNodeType NodeType { get; set; }

        public bool HasSpacer { get; set; }

        public string ParentControlUnit { get; set; }

        public bool IsReassignable { get; set; }

        public bool IsReassignVisible { get; set; }

        public ObservableCollection<string> Modules { get; set; }

        public ICommand ReassignCommand { get; }

        public AssignmentNodeViewModel(ICommand selectCommand, ICommand checkCommand, ICommand reassignCommand) : base(selectCommand, checkCommand)
        {
            ReassignCommand = reassignCommand;
            // Both flags default to whether a reassign command was passed, but the public setters
            // let callers override them in an object initializer, which runs after this
            // constructor.
            IsReassignable = reassignCommand != null;
            IsReassignVisible = IsReassignable;
        }
    }
}
