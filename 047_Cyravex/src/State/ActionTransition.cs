/*
 * A triggered transition that also carries an Action. This class stores the action but never
 * invokes it. The two constructors mirror the base, one with a trigger predicate and one without.
 */
using Cyravex.Graph;
using System;
using System.Diagnostics;
using System.Linq.Expressions;

namespace Cyravex.State
{
    [DebuggerDisplay("Source={Source}, Target={Target}, Predicate={Predicate}, TriggerType={TriggerType}, Action={Action}")]
    public class ActionTransition<TTrigger> : Transition<TTrigger>, IActionTransition
    {
        /// <summary>
        /// Both constructors reject a null action with ArgumentNullException only after the base
        /// constructor has run. Both set Type to ActionTransition.
        /// </summary>
        public ActionTransition(IState source, IState target, System.Action action) : base(source, target)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            Action = action;
            Type = "ActionTransition";
        }

        public ActionTransition(IState source, IState target, Expression<Predicate<TTrigger>> predicate, System.Action action) : base(source, target, predicate)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            Action = action;
            Type = "ActionTransition";
        }

        public System.Action Action { get; protected set; }
    }
}
