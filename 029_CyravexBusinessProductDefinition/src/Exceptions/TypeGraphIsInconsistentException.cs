/*
 * Exception that carries, besides its message, the graph node given at construction, exposed
 * through the settable NodeToRemove property.
 */
using System;
using Cyravex.Graph;

namespace Cyravex.Business.ProductDefinition.Exceptions
{
    public class TypeGraphIsInconsistentException : Exception
    {
        public TypeGraphIsInconsistentException(string message, INode nodeToRemove)
            : base(message)
        {
            NodeToRemove = nodeToRemove;
        }


        public INode NodeToRemove { get; set; }
    }
}
