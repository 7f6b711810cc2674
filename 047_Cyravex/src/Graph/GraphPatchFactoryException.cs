/*
 * Exception thrown when a patch request's action value has an invalid shape.
 */
namespace Cyravex.Graph
{
    using System;

    public class GraphPatchFactoryException : Exception
    {
        public GraphPatchFactoryException(string message) : 
            base(message)
        {
        }
    }
}
