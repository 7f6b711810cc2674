/*
 * Runs every callback at once on the calling thread, without any dispatcher.
 */
using System.Windows.Threading;

namespace Siemens.Dalrilin.CPD.Common.Ui.Helpers
{
    public class DummyDispatcher : ApplicationDispatcher
    {
        public override void Invoke(Action callback)
        {
            callback.Invoke();
        }

        public override DispatcherOperation BeginInvoke(Delegate method, params object[] args)
        {
            if (method == null)
                throw new ArgumentNullException(nameof(method));

            method.DynamicInvoke(args);
            // The delegate has already run synchronously, so no operation exists and callers get
            // null.
            return null;
        }
    }
}
