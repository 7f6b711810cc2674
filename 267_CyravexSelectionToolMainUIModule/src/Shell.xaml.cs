/*
 * Code-behind of the main window: it sets a ShellViewModel as data context, binds Ctrl+P to a
 * print command and hooks the window procedure so a broadcast from a second instance brings this
 * window forward. Closing runs through the application termination service. OnClosing cancels the
 * close and polls the subscribers, OnSubscribersCallback records each answer in
 * _subscriberResponses, and OnAllSubscribersReplied ends the application only when every recorded
 * answer allows it. On that path it also stops auto-save, stores a chosen edition and, when asked,
 * starts the executable again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Tracking.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.DesignPatterns;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.SelectionTool.MainUIModule.ViewModel;
using Cyravex.ServiceLocation;
using Cyravex.Windows.ApplicationTermination;
using Cyravex.Windows.Prism.Popup;


// ReSharper disable once CheckNamespace
namespace Cyravex.SelectionTool.MainUIModule
{
    /// <summary>
    ///     Interaktionslogik für Shell.xaml
    /// </summary>
    public partial class Shell : Window
    {
        /// <summary>
        /// Holds one entry per subscriber with its latest answer; true means the subscriber allows
        /// closing.
        /// </summary>
        private readonly IList<KeyValuePair<object, bool>> _subscriberResponses;
        private readonly IApplicationTerminationService _terminationService;
        private readonly IPopupService _popupService;

        public Shell(IPopupService popupService,
                     IDialogService dialogService,
                     IKeyboardService keyboardService,
                     IRuleEngineService rulesEngineService,
                     IRulesEngine rulesEngine,
                     IAppComponent appComponent,
                     ICommercialService commercialService,
                     ICustomerSupportService customerSupportService)
        {
            DataContext = new ShellViewModel(popupService, dialogService, keyboardService,
                                             rulesEngineService, rulesEngine, appComponent,
                                             commercialService, customerSupportService);
            _popupService = popupService;
            _subscriberResponses          = new List<KeyValuePair<object, bool>>();
            _terminationService           = ServiceLocator.Current.GetInstance<IApplicationTerminationService>();

            // Any failure during setup is logged and swallowed, which leaves the window built but
            // possibly without the hook, termination handlers or Ctrl+P binding.
            try
            {
                // EnsureHandle creates the native window before it is shown, so the hook is active
                // right away.
                HwndSource.FromHwnd(new WindowInteropHelper(this).EnsureHandle())?.AddHook(WndProc);
                InitializeComponent();

                _terminationService.AllSubscribersReplied += OnAllSubscribersReplied;
                _terminationService.Callback              += OnSubscribersCallback;
                _terminationService.ContextDispatcher      = Dispatcher;
                _terminationService.CloseRequested        += OnCloseRequested;


                // Returns true when no subscriber denied; otherwise it returns true only for a
                // subscriber among those that denied. With A allowing and B denying, it gives true
                // for B and false for A.
                _terminationService.OnCancelationPredicate((subscriber, tuples) =>
                {
                    tuples = tuples.ToList();

                    var failedSubscribers = tuples.Where(t => !t.Item2).ToList();
                    if ( !failedSubscribers.Any() )
                    {
                        return true;
                    }
                    var subscriberTuble = failedSubscribers.FirstOrDefault(t => t.Item1 == subscriber);
                    return subscriberTuble != null;
                });
                // Ctrl+P runs the print command through UiCommandWrapper, which also receives the
                // keyboard service.
                var uiCommandWrapper = new UiCommandWrapper(new PrintCommand(dialogService,popupService,appComponent), keyboardService);
                InputBindings.Add(new KeyBinding(uiCommandWrapper, new KeyGesture(Key.P, ModifierKeys.Control)));
            }
            catch (Exception exc)
            {
                GLog.Error(this,exc);
            }
        }

        /// <summary>
        /// Read from the entry assembly on each access.
        /// </summary>
        public string Version => ServiceLocator.Current.GetInstance<IAppAssemblyService>()
                                               .GetEntryAssemblyVersion();
        
        private void CloseInfoWaitingPopup()
        {
            var infoWaitingPopupService = ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>();
            infoWaitingPopupService?.StopWaitingPopUp();
        }


        private void OnAllSubscribersReplied()
        {
            // All is true on an empty list, so shutdown goes ahead when no answers are recorded; a
            // single false answer keeps the application running.
            if ( !_subscriberResponses.All(sr => sr.Value) )
            {
                return;
            }

            var autoSaveService = ServiceLocator.Current.TryGetInstance<IAutoSaveService>();
            autoSaveService?.Stop();

            // Unsubscribing makes this shutdown path run once.
            _terminationService.AllSubscribersReplied -= OnAllSubscribersReplied;
            _terminationService.Callback              += OnSubscribersCallback;
            CloseInfoWaitingPopup();
            // BeginInvokeShutdown only queues the shutdown, so the rest of this method still runs
            // before the dispatcher stops.
            Dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);

            var closeParameters = _terminationService.CloseParameters;
            if ( closeParameters == null )
            {
                return;
            }

            var appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
            if ( appSettings == null )
            {
                return;
            }

            // if new edition is selected, set it here.
            var editionParam = closeParameters.AdditionalStartParameters.FirstOrDefault(param => param.StartsWith(@"-Edition:"))
                                              ?.Replace(@"-Edition:", string.Empty);
            if ( editionParam != null )
            {
                appSettings.ActualEdition = editionParam;
            }

            // OnSubscribersCallback sets NewStart to false on any denial and never sets it back,
            // so a subscriber that first denied and later allowed still prevents the restart.
            if ( !closeParameters.NewStart )
            {
                return;
            }

            // The stored start parameters come first, then the additional ones, all joined with
            // spaces: ["-a"] plus ["-Edition:X"] gives "-a -Edition:X".
            var startParameters = appSettings.StartParameter == null
                ? new List<string>()
                : appSettings.StartParameter.ToList();
            startParameters.AddRange(closeParameters.AdditionalStartParameters);
            var startParametersString = string.Join(" ", startParameters);

            ProcessHelper.StartProcess(ServiceLocator.Current.GetInstance<IFileLocator>().FindTstExecutable(), startParametersString);
        }

        private void OnCloseRequested()
        {
            Close();
        }

        /// <summary>Raises the <see cref="E:System.Windows.Window.Closing" /> event.</summary>
        /// <param name="e">A <see cref="T:System.ComponentModel.CancelEventArgs" /> that contains the event data. </param>
        /// <remarks>
        /// Called when the window is about to close. Overide this method to cancel closure. Note that this method
        /// is always called before closure begins. Because of this, you cannot use this method to determine whether the 
        /// window has successfully closed or not.
        /// </remarks>
        protected override void OnClosing(CancelEventArgs e)
        {
            // If modal popups are open, they are asked to close and the window stays open.
            // Otherwise, when termination observers exist, the close is cancelled and the
            // subscribers are polled; the application then ends through OnAllSubscribersReplied,
            // not through this close. With no popups and no observers the window closes normally.
            var hasModalPopups = _popupService.Manager.HasActiveModalPopups();

            if (hasModalPopups)
            {
                _popupService.Manager.RaiseModalPopupClosing();
                e.Cancel = true;
            }

            if (!hasModalPopups && _terminationService.Observers.Any())
            {
                _terminationService.CallSubscribers();
                e.Cancel = true;
            }

            base.OnClosing(e);
        }

        private void OnSubscribersCallback(object sender, bool allow)
        {
            // For a sender with no earlier answer, FirstOrDefault returns a default pair whose Key
            // is null, and the null check detects that.
            var previous = _subscriberResponses.FirstOrDefault(r => r.Key == sender);
            if ( previous.Key != null )
            {
                _subscriberResponses.Remove(previous);
            }

            _subscriberResponses.Add(new KeyValuePair<object, bool>(sender, allow));

            // A denial also cancels any requested restart.
            if ( !allow && _terminationService.CloseParameters != null )
            {
                _terminationService.CloseParameters.NewStart = false;
            }
        }

        /// <summary>
        /// Reacts to the message that SingleInstance.ShowFirstInstance broadcasts: it restores the
        /// window if minimized, activates it and marks the message handled. All other messages pass
        /// through unchanged, and zero is returned in every case.
        /// </summary>
        private IntPtr WndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == SingleInstance.WM_SHOWFIRSTINSTANCE)
            {
                if (WindowState == WindowState.Minimized)
                {
                    SystemCommands.RestoreWindow(this);
                }

                Activate();
                handled = true;
            }

            return IntPtr.Zero;
        }
    }
}
