/*
 * Contract for running a given action through an implementing dispatcher.
 */
using System;

namespace Cyravex.Base.Windows.Prism
{
    public interface IDispatcher
    {
        void Run(Action action);
    }
}
