using System.Collections;
using Cyravex.ComponentModel;

namespace Cyravex.State
{
    /// <summary>
    /// Defines a special <see cref="IState"/> with a list of values the statemachine can process, which must be initalized with a constructor. 
    /// The attaches <see cref="IValuesTransition"/>s without predicates are resolved and <see cref="Values"/> can be read out to match other transitions.
    /// </summary>
    public interface IValuesState : IState, IResetable
    {
        /// <summary>
        /// Collection of values of any object
        /// </summary>
        IList Values { get; }
    }
}
