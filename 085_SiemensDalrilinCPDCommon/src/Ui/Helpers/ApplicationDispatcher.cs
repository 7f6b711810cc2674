/*
 * Abstracts the WPF Dispatcher so callbacks can run through it or through DummyDispatcher. A
 * Dispatcher converts implicitly into a DispatcherWrapper.
 */
using System.Windows.Threading;

namespace Siemens.Dalrilin.CPD.Common.Ui.Helpers;

public abstract class ApplicationDispatcher
{
    public abstract void Invoke(Action callback);

    public abstract DispatcherOperation BeginInvoke(Delegate method, params object[] args);

    public static implicit operator ApplicationDispatcher(Dispatcher dispatcher)
    {
        return new DispatcherWrapper(dispatcher);
    }
}
