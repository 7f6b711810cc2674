/*
 * Message-only exception for recursive conditions, adding no state of its own.
 */
using System;

namespace Cyravex.Business.ProductDefinition.Exceptions
{
    public class RecursiveConditionsException : Exception
    {
        public RecursiveConditionsException(string message)
            : base(message)
        {
        }
    }
}
