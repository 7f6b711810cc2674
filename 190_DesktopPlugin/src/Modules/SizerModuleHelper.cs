/*
 * Tears down or refreshes a module's view model by testing which optional interfaces it
 * implements, doing nothing for any it lacks.
 */
using System;
using System.ComponentModel;
using Desktop.Common.UI.Frontend;

namespace Desktop.Plugin;

internal static class SizerModuleHelper
{
    public static void HandleOnHide(INotifyPropertyChanged viewModel)
    {
        if (viewModel is IViewModel v)
        {
            v.Deinitialize();
        }

        // Runs after Deinitialize, so a view model implementing both is deinitialized before it is
        // disposed.
        if (viewModel is IDisposable disposable)
        {
            disposable.Dispose();
        }
    }

    public static void HandleOnChange(INotifyPropertyChanged viewModel)
    {
        if (viewModel is IRefreshable refreshable)
        {
            refreshable.Refresh();
        }
    }
}
