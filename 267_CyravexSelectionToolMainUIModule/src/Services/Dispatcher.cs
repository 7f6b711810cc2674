// The UI-thread dispatcher the shell registers for IDispatcher (dialogs and the status processor run through it); kept in the shell because in 024 the name would hide WPF's Dispatcher from its files.
using System.Windows;

namespace Cyravex.Base.Windows.Prism
{
    public class Dispatcher : IDispatcher
    {
        /// <summary>Runs the action on the application's UI thread, at once when called there; without an application it runs directly.</summary>
        public void Run(Action action)
        {
            var dispatcher = System.Windows.Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
                return;
            }

            dispatcher.Invoke(action);
        }
    }
}
