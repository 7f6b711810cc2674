/*
 * Defines an exception type with no members of its own; each of its three constructors passes its
 * arguments unchanged to the matching Exception constructor.
 */
using System;

namespace Cyravex.SelectionTool.Product.Modules.UserSelectionAssistant
{
    public class UserSelectionAssistantException : Exception
    {
        public UserSelectionAssistantException() : base()
        {
            //Do nothing.
        }
        
        public UserSelectionAssistantException(string message) : base(message)
        {
            //Do nothing.
        }

        /// <summary>
        /// Keeps the causing exception as InnerException, so a lower-level failure can be wrapped
        /// without losing its details.
        /// </summary>
        public UserSelectionAssistantException(string message,
            Exception inner) : base(message, inner)
        {
            //Do nothing.
        }
    }
}
