/*
 * Signals that a graph element for an accessor does not exist. The message text is built from the
 * accessor's Id each time Message is read.
 */
using System;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    public class GraphElementNotExistsException : Exception
    {
        private readonly IReadOnlyAccessor _accessor;

        public GraphElementNotExistsException(IReadOnlyAccessor accessor)
        {
            _accessor = accessor;
        }

        public override string Message => "Business object with id " + _accessor.Id + " does not exists.";
    }
}
