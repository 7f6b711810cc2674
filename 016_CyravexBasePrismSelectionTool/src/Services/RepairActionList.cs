/*
 * A list of repair actions whose Add and AddRange overloads wrap plain actions, or functions that
 * may return a popup, into RepairAction entries, so callers can add lambdas directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
    internal class RepairActionList : List<RepairAction>
    {
        public void Add(Action action)
        {
            base.Add(new RepairAction(action));
        }

        public void Add(Func<PopupToShow?> popupFunction)
        {
            base.Add(new RepairAction(popupFunction));
        }

        public void AddRange(IEnumerable<Action> actions)
        {
            base.AddRange(actions.Select(a => new RepairAction(a)));
        }
    }
}
