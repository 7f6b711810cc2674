using Cyravex.ComponentModel;
using Cyravex.Graph;

namespace Cyravex.State
{
    /// <summary>
    /// Describes a transition for the statemachine
    /// </summary>
    public interface ITransitionBase : IEdge<IState>, IIdentifiableKeyValueContainer<string, string, object>, INotifyObjectChanged
    {
        /// <summary>
        /// Gets or sets the source <see cref="IState"/> of the transition which should lead to the <see cref="Target"/> <see cref="IState"/> on the usage of the <see cref="IStateMachine"/>
        /// </summary>
        IState Source { get; set; }


        /// <summary>
        /// Gets or sets the target <see cref="IState"/> of the transition which is reached by the transision on the usage of the <see cref="IStateMachine"/>
        /// </summary>
        IState Target { get; set; }
    }
}
