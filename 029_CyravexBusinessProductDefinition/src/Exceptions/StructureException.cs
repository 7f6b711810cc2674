/*
 * Message-only exception for structure errors, adding no state of its own.
 */
using System;

namespace Cyravex.Business.ProductDefinition.Exceptions
{
    public class StructureException : Exception
    {
        public StructureException(string message)
            : base(message)
        {
        }
    }
}
