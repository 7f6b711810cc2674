/*
 * A plain Exception subclass offering the usual three constructors: none, a message, or a message
 * with an inner exception. Each passes its arguments straight to the base class, and it adds no
 * state or behaviour of its own.
 */
using System;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigIntegrationEngineeringSystem
{
    public class HwConfigIntegrationEngineeringSystemException : Exception
    {
        #region Constructors

        public HwConfigIntegrationEngineeringSystemException()
        {
        }

        public HwConfigIntegrationEngineeringSystemException(string message) : base(message)
        {
        }

        public HwConfigIntegrationEngineeringSystemException(string message, Exception inner) : base(message, inner)
        {
        }

        #endregion Constructors
    }
}
