using System.Windows.Input;


namespace Cyravex.Windows.Behaviors
{

    /// <summary>
    /// Provides a mouse single click behavior to UI elements.
    /// </summary>
    public interface ILeftMouseClickBehavior
    {

        /// <summary>
        /// Represents the command raised on a 
        /// left mouse click.
        /// </summary>
        ICommand LeftMouseClickCommand { get; }


        /// <summary>
        /// Determines whether the command can execute
        /// </summary>
        bool OnLeftMouseClickCommandCanExecute();


        /// <summary>
        /// Actually executes the command.
        /// </summary>
        void OnLeftMouseClickCommandExecute();

    }

}
