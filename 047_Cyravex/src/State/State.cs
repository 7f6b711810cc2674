using System.Diagnostics;
using Cyravex.Graph;

namespace Cyravex.State
{
    /// <summary>
    /// A state of a state machine: a graph node that transitions connect and that keeps the value
    /// it processed last.
    /// </summary>
    [DebuggerDisplay("Type={Type}, Id={Id}, Name={Name}")]
    public class State : Node, IState
    {
        public State()
        {
            Type = StateTypes.State;
        }

        public object ProcessedValue { get; set; }

        /// <summary>
        /// The state matches itself and the name of its type.
        /// </summary>
        public virtual bool GetIsMatch(object input)
        {
            return ReferenceEquals(input, this) || (input is string type && type == Type);
        }

        public override void Dispose()
        {
            ProcessedValue = null;
            base.Dispose();
        }
    }
}
