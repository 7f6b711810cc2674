using System.Collections.Generic;
using System.Windows.Input;
using Cyravex.Windows.Controls.ContextMenu;


namespace Cyravex.Windows.Behaviors
{

    /// <summary>
    /// Defines a right click receiver.
    /// </summary>
    public interface IMouseRightButtonDown
    {

        /// <summary>
        /// Represents the command to execute on a right click.
        /// </summary>
        ICommand RightClickCommand { get; set; }


        /// <summary>
        /// Represents a list of all available items for the context menu.
        /// </summary>
        IList<ContextMenuItem> ContextMenues { get; set; }
        
        

        /// <summary>
        /// Determines whether the right click command can execute
        /// </summary>
        bool OnRightClickCommandCanExecute();


        /// <summary>
        /// Actually executes the right click command.
        /// </summary>
        void OnRightClickCommandExecute();

    }

}
