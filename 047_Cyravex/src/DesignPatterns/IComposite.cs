/*
 * Composite-pattern contract: a component that also exposes its child components as a sequence.
 */
using System.Collections.Generic;

namespace Cyravex.DesignPatterns
{
    public interface IComposite : IComponent
    {
        IEnumerable<IComponent> Components { get; }
    }
}
