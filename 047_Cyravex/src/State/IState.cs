using System;
using Cyravex.ComponentModel;
using Cyravex.Graph;

namespace Cyravex.State
{
    /// <summary>
    /// Defines an abstract schema of a state.
    /// </summary>
    public interface IState : INode, IIdentifiableKeyValueContainer<string, string, object>, INotifyObjectChanged, IDisposable
    {
        /// <summary>
        /// Gets a value indicating if the state matches the given input.
        /// </summary>
        /// <param name="input"></param>
        bool GetIsMatch(object input);


        /// <summary>
        /// Can be used store a result of this processing <see cref="IState"/>.
        /// </summary>
        object ProcessedValue { get; set; }
    }

}
