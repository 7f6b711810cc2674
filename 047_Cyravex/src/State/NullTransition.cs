/*
 * A plain transition between two states, with no predicate or action, tagged NullTransition.
 */
using Cyravex.Graph;
using System;
using System.Linq.Expressions;

namespace Cyravex.State
{
    public class NullTransition : TransitionBase
    {
        public NullTransition(IState source, IState target) : base(source, target)
        {
            Type = "NullTransition";
        }
    }
}
