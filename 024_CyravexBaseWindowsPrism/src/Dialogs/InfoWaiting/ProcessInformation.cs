/*
 * Pairs a cancel callback with an auto-close flag, which defaults to true, for the cancel handling
 * of a waiting dialog.
 */
using System;

namespace Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting
{
    public class ProcessInformation
    {
        public ProcessInformation(Action cancelCallback, bool autoClose = true)
        {
            AutoClose = autoClose;
            CancelCallback = cancelCallback;
        }

        public bool AutoClose { get; private set; }

        public Action CancelCallback { get; private set; }
    }
}
