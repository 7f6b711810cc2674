/*
 * A predicate-free transition carrying an Action, where a null action throws. Type reuses the
 * NullTransition string, so IActionTransition and Action, not Type, set it apart from
 * NullTransition.
 */
using Cyravex.Graph;
using System;
using System.Diagnostics;

namespace Cyravex.State
{
    [DebuggerDisplay("Source={Source}, Target={Target}, Action={Action}")]
    public class ActionNullTransition : TransitionBase, IActionTransition
    {
        public ActionNullTransition(IState source, IState target, Action action) : base(source, target)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            Type = "NullTransition";
            Action = action;
        }

        public Action Action { get; protected set; }
    }
}
