/*
 * Tree node for a control unit itself; it can be selected, passes no check command to its base,
 * and carries a command to change the control unit type.
 */
using System.Windows.Input;

using Desktop.Common.UI.DataTypes.TreeNodes;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TreeNodes
{
    public class ControlUnitNodeViewModel : NodeViewModel
    {
        public ICommand ChangeCuTypeCommand { get; }

        public ControlUnitNodeViewModel(ICommand selectCommand, ICommand changeCuTypeCommand) : base(selectCommand, null)
        {
            ChangeCuTypeCommand = changeCuTypeCommand;
        }
    }
}
