/*
 * Forwards both calls to the wrapped WPF Dispatcher. Invoke blocks until the callback has run on
 * the dispatcher's thread, and BeginInvoke queues the delegate and returns its operation.
 */
using System.Windows.Threading;

namespace Siemens.Dalrilin.CPD.Common.Ui.Helpers;

public class DispatcherWrapper : ApplicationDispatcher
{
    public Dispatcher Dispatcher { get; }

    public DispatcherWrapper(Dispatcher dispatcher)
    {
        Dispatcher = dispatcher;
    }

    public override void Invoke(Action callback)
    {
        Dispatcher.Invoke(callback);
    }

    public override DispatcherOperation BeginInvoke(Delegate method, params object[] args)
    {
        return Dispatcher.BeginInvoke(method, args);
    }
}
