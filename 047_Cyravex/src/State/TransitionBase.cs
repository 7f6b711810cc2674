using Cyravex.Graph;

namespace Cyravex.State
{
    /// <summary>
    /// A transition between two states: a graph edge from source to target.
    /// </summary>
    public class TransitionBase : Edge<IState>, ITransitionBase
    {
        public TransitionBase(IState source, IState target)
        {
            Source = source;
            Target = target;
        }

        public override object Clone()
        {
            var clone = new TransitionBase(Source, Target);
            CopyPropertiesTo(clone);
            return clone;
        }
    }
}
