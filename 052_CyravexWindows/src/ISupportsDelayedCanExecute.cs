namespace Cyravex.Windows
{

    /// <summary>
    /// Solution for async registered CanExecute Method of an Command.
    /// Concerned command need to call UpdateCommandAsync -Method per presentationsprogram.
    /// CanExecute-Method is beeing executed asynchronously then. After given time
    /// buffered result of CanExecute is beeing delivered.
    /// </summary>
    public interface ISupportsDelayedCanExecute
    {

        /// <summary>
        /// Determines whether CanExecute-Method will be checked asynchronously or not.
        /// </summary>
        bool CheckExecuteAsync { get; set; }

    }

}
