using System.Windows.Input;


namespace Cyravex.Windows.Behaviors
{

    /// <summary>
    /// Attached to an mouse event behavior,
    /// controls may receive double click 
    /// events.
    /// </summary>
    public interface IDoubleClickReceiver
    {

        /// <summary>
        /// Event raised on an double click event.
        /// </summary>
        ICommand DoubleClickCommand { get; set; }


        /// <summary>
        /// Determines whether the command can execute
        /// </summary>
        bool OnDoubleClickCommandCanExecute();


        /// <summary>
        /// Actually executes the command.
        /// </summary>
        void OnDoubleClickCommandExecute();
    }

}
