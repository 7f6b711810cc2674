/*
 * Web-facing wrapper that forwards every call to the engine adapter it was built with, adding only
 * null checks on single user actions. Batch activity goes through InvokeMany. Single functions and
 * actions are looked up and invoked by the action name and value.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.InputObjects;
using Siemens.Dalrilin.Sts.AppContainer.Middleware;
using System;
using System.Collections.Generic;

namespace Siemens.Dalrilin.Sts.AppContainer.WebInterface
{
    public class WebInterface : IWebInterface
    {
        private readonly IEngineAdapter engineAdapter;

        public WebInterface(IEngineAdapter engineAdapter)
        {
            this.engineAdapter = engineAdapter;
        }

        public object GetAllInputElements()
        {
            return engineAdapter.Elements;
        }

        public void UpdateUserActivity(IList<UserAction> userActivity)
        {
            engineAdapter.InvokeMany(userActivity);
        }

        public object InvokeFunction(UserAction userAction)
        {
            if (userAction is null)
            {
                // The thrown exception carries an empty parameter name.
                throw new ArgumentNullException(string.Empty);
            }

            return engineAdapter.SearchAndInvokeFunction(userAction.Action, userAction.Value);
        }

        public bool InvokeAction(UserAction userAction)
        {
            if (userAction is null)
            {
                throw new ArgumentNullException(string.Empty);
            }

            return engineAdapter.SearchAndInvokeAction(userAction.Action, userAction.Value);
        }

        /// <summary>
        /// This disposes the shared adapter, so other interfaces built over the same adapter see it
        /// disposed as well.
        /// </summary>
        public void CloseApplication()
        {
            engineAdapter.Dispose();
        }
    }
}
