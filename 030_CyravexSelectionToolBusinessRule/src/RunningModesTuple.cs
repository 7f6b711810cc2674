/*
 * Pair of flags, one for a master role and one for a slave role, set once through the constructor
 * and read-only from outside; the debugger shows both together.
 */
using System.Diagnostics;

namespace Cyravex.SelectionTool.Business.Rules
{
    [DebuggerDisplay("Master={Master}, Slave={Slave}")]
    public struct RunningModesTuple
    {
        public RunningModesTuple(bool master, bool slave)
            : this()
        {
            Master = master;
            Slave = slave;
        }

        public bool Master
        {
            get;
            private set;
        }

        public bool Slave
        {
            get;
            private set;
        }
    }
}
