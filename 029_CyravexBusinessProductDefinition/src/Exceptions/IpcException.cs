/*
 * Message-only exception type that adds no state to Exception.
 */
using System;

namespace Cyravex.Business.ProductDefinition.Exceptions
{
    public class IpcException : Exception
    {
        public IpcException(string message)
            : base(message)
        {
        }
    }
}
