/*
 * Declares an exception type with no members of its own; its three constructors pass an optional
 * message and inner exception straight to Exception.
 */
using System;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import
{
    public class HwConfigImportException : Exception
    {
        #region constructors
        public HwConfigImportException()
        {

        }

        public HwConfigImportException(string message) : base(message)
        {

        }

        /// <summary>
        /// Wrapping a lower-level error here keeps it reachable through InnerException, so its
        /// original stack trace survives.
        /// </summary>
        public HwConfigImportException(string message, Exception inner) : base(message, inner)
        {

        }
        #endregion
    }

}
