using System.Collections.Generic;
using Siemens.Dalrilin.Sts.AppContainer.API.InputObjects;

namespace Siemens.Dalrilin.Sts.AppContainer.WebInterface
{
    /// <summary>
    /// Front-end contract for reading input elements and forwarding user actions to the
    /// application.
    /// </summary>
    public interface IWebInterface
    {
        /// <summary>
        /// Provides all input elements
        /// This method is used to initialize the frontend
        /// </summary>
        object GetAllInputElements();

        /// <summary>
        /// Updates the user activity history with the given inputs
        /// </summary>
        void UpdateUserActivity(IList<UserAction> userActivity);

        /// <summary>
        /// Invokes an action
        /// </summary>
        bool InvokeAction(UserAction userAction);

        /// <summary>
        /// Invokes a function
        /// </summary>
        object InvokeFunction(UserAction userAction);

        /// <summary>
        /// Informs the UI-Server that the application should be closed
        /// </summary>
        void CloseApplication();
    }
}
