using Cyravex.DesignPatterns;


namespace Cyravex.Windows.ApplicationTermination
{

    /// <summary>
    /// A party that is asked before the application terminates and answers with a boolean.
    /// </summary>
    public interface IApplicationTerminationObserver : IAsynchronousSubscriber<bool>
    {

        /// <summary>
        /// Passes this observer's answer; true allows termination and false refuses it.
        /// </summary>
        void Terminate(bool allow);


        /// <summary>
        /// Will be called right after the termination service received its Close function with the CloseParamter.
        /// </summary>
        event System.Action PublisherNotification;

    }

}
