/*
 * Adds to a controller strategy a readable Result, a settable search state, change events for
 * both, and StartCalc with untyped arguments.
 */
using System;

using Desktop.Common.UI.Backend.Controller;

namespace Desktop.Motor.UI.Backend.Common
{
    public interface IConfigurationControllerStrategy<out TInput, TResult> : IControllerStrategy<TInput, TResult>
    {
        event EventHandler ResultChanged;
        event EventHandler StateChanged;

        TResult Result { get; }
        SearchServiceState State { get; set; }

        void StartCalc(params object[] args);
    }
}
