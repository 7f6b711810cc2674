/*
 * Exception type for debugging failures, constructible with or without a message.
 */
using System;

namespace Cyravex.Business.ProductDefinition.Exceptions
{
    public class DebuggingException : Exception
    {
        public DebuggingException()
        {
        }


        public DebuggingException(string message)
            : base(message)
        {
        }
    }
}
