/*
 * Runs a waiting popup's lifecycle. Starting builds an InfoWaitingPopUpViewModel and a
 * System.Timers timer, then shows InfoWaitingPopUpView through the dialog service, either on the
 * calling thread or on a new STA thread. When the timer elapses, or the view model signals cancel
 * with AutoClose set, StopWaitingPopUp disposes both and moves the state through Closing to
 * Closed. Pause saves the title, the action text and the remaining milliseconds before tearing the
 * popup down, and Resume rebuilds it from those values. IsRunning, derived from the timer and view
 * model fields, guards most public calls, and every state change raises WaitingStateChanged.
 */
using System;
using System.Threading;
using System.Timers;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting.View;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting.ViewModel;

using Cyravex.Logging;
using Microsoft.Practices.Unity;
using Timer=System.Timers.Timer;

namespace Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;

/// <summary>
/// Provides functions to show an InfoWaitingPopUp
/// </summary>
public class InfoWaitingPopUpService : IInfoWaitingPopUpService, IDisposable
{
    /// <summary>
    /// Null after the parameterless constructor, so StartWaiting's null-conditional call then shows
    /// no window while timing and states still work.
    /// </summary>
    private readonly IDialogService _dialogService;
    private          string         _actionText;

    private InfoWaitingPopUpViewModel _infoWaitingPopUpViewModel;
    private string                    _resumeActionText;
    /// <summary>
    /// Milliseconds left when paused; StopWaitingPopUp sets it to 0, which makes Resume refuse to
    /// continue.
    /// </summary>
    private double                    _resumeRestTimer;
    private string                    _resumeTitle;
    private Timer                     _timer;
    private string                    _title;
    private readonly bool             _startInSingleThread;
    /// <summary>
    /// UTC start of the current timer, which Pause subtracts from the interval to get the remaining
    /// time.
    /// </summary>
    private DateTime                  _timerStartTime;
    /// <summary>
    /// Kept with _processInformation so Resume rebuilds the popup with the same options.
    /// </summary>
    private bool                      _withoutGui;
    private ProcessInformation        _processInformation;

    #region C'Tor/D'Tor
    [InjectionConstructor]
    public InfoWaitingPopUpService( IDialogService dialogService ) : this( dialogService , false)
    {
    }

    public InfoWaitingPopUpService(IDialogService dialogService, bool startInSingleThread = false)
    {
        _startInSingleThread = startInSingleThread;
        _dialogService = dialogService;
        CurrentState = WaitingPopupStates.Closed;
    }

    public InfoWaitingPopUpService()
    {
        CurrentState = WaitingPopupStates.Closed;
    }
    #endregion

    public WaitingPopupStates CurrentState { get; private set; }

    /// <summary>
    /// This event is fired on every State change
    /// </summary>
    public event Action<WaitingPopupStates> WaitingStateChanged;

    private void OnWaitingIsOver( object sender, ElapsedEventArgs e)
    {
        StopWaitingPopUp();
    }

    /// <summary>
    /// Every state change goes through here, so CurrentState is already updated when subscribers
    /// are notified.
    /// </summary>
    private void UpdateState(WaitingPopupStates state)
    {
        CurrentState = state;
        RaiseWaitingStateChanged( state );
    }

    private void RaiseWaitingStateChanged( WaitingPopupStates state )
    {
        WaitingStateChanged?.Invoke( state );
    }

    /// <summary>
    /// Outside single-thread mode this runs on the STA thread. The view model may already be
    /// cleared by then, and then nothing changes.
    /// </summary>
    private void StartWaiting()
    {
        // The field is read once, so a concurrent Pause or Stop that nulls it cannot affect this
        // call after the check.
        InfoWaitingPopUpViewModel viewModel = _infoWaitingPopUpViewModel;

        if (viewModel == null)
        {
            return;
        }

        UpdateState(WaitingPopupStates.Running);

        viewModel.CancelSignal += OnInfoWaitingPopupCancel;
        _dialogService?.ShowDialogInOwenThread<InfoWaitingPopUpView>( null, viewModel );
    }

    private void OnInfoWaitingPopupCancel()
    {
        UpdateState(WaitingPopupStates.Cancel);

        bool closeByCancel = false;
        Action cancelCallback = null;

        // Both values are read before StopWaitingPopUp, because stopping disposes the view model
        // and nulls the field.
        if (_infoWaitingPopUpViewModel?.ProcessInformations != null)
        {
            closeByCancel = _infoWaitingPopUpViewModel.ProcessInformations.AutoClose;
            cancelCallback = _infoWaitingPopUpViewModel.ProcessInformations.CancelCallback;
        }

        if (closeByCancel)
        {
            StopWaitingPopUp();
        }

        cancelCallback?.Invoke();
    }

    private void StartWaitingPopUp( double time, string title, string actionText, Cyravex.Text.ITextProvider<string> textProvider = null, bool withoutGui = false, ProcessInformation processInformation = null)
    {
        // Null throws, but an empty title is allowed, because the GUI-less start passes
        // string.Empty.
        ArgumentNullException.ThrowIfNull( title, nameof( title ) );

        if (time <= 0)
        {
            throw new InfoWaitingPopUpException( "Time is 0 or smaller then 0" );
        }

        // A leftover timer means a popup is still active, so it is closed before its fields are
        // overwritten.
        if (_timer != null && _timer.Interval >= 0)
        {
            StopWaitingPopUp();
        }

        // Translation happens only when a provider is given and the text is non-empty; otherwise
        // the text passes through unchanged.
        _title = textProvider == null || string.IsNullOrEmpty( title )
            ? title
            : textProvider.GetText( title );

        _actionText = textProvider == null || string.IsNullOrEmpty( actionText )
            ? actionText
            : textProvider.GetText( actionText );

        // Caps the interval at int.MaxValue milliseconds, the largest the timer accepts. Example:
        // int.MaxValue seconds from a public overload becomes int.MaxValue * 1000 ms, which is
        // clamped here.
        if (Math.Ceiling(time) > int.MaxValue)
        {
            time = int.MaxValue;
        }

        // Although AutoReset is true, the first Elapsed calls StopWaitingPopUp, which detaches and
        // disposes this timer.
        _timer = new Timer( time ) {
            AutoReset = true
        };

        _timer.Elapsed += OnWaitingIsOver;
        _timer.Start();
        _timerStartTime = DateTime.UtcNow;
        _withoutGui = withoutGui;
        _processInformation = processInformation;

        _infoWaitingPopUpViewModel = new InfoWaitingPopUpViewModel( _title, _actionText, withoutGui, processInformation);

        if (_startInSingleThread)
        {
            StartWaiting();
            return;
        }

        // WPF windows need an STA thread, so the dialog gets its own thread and the caller is not
        // blocked.
        Thread dialogThread = new( StartWaiting );
        dialogThread.SetApartmentState( ApartmentState.STA );
        dialogThread.Start();
    }

    /// <inheritdoc/>
    public bool IsRunning => _timer != null &&
                             _timer.Interval > 0 &&
                             _infoWaitingPopUpViewModel != null;

    public void Pause()
    {
        if (_infoWaitingPopUpViewModel == null)
        {
            return;
        }

        if(!IsRunning)
        {
            return;
        }

        UpdateState(WaitingPopupStates.Pause);

        // Capture the texts and the remaining time before PauseWaitingPopUp disposes them. The
        // remaining time is stored in milliseconds.
        _resumeActionText = _infoWaitingPopUpViewModel.ActionText;
        _resumeTitle = _infoWaitingPopUpViewModel.TitleText;
        // Example: a 10000 ms timer paused after 4000 ms leaves 6000; the floor of 1 keeps a
        // nearly expired popup resumable.
        _resumeRestTimer = Math.Max( 1d, _timer.Interval - (DateTime.UtcNow - _timerStartTime).TotalMilliseconds );

        PauseWaitingPopUp();
    }

    public void Resume()
    {
        if (IsRunning)
        {
            return;
        }

        if (CurrentState != WaitingPopupStates.Pause)
        {
            GLog.Warning( "WaitingPopUp cannot resume because it was not paused" );
            return;
        }

        if (0 >= _resumeRestTimer)
        {
            GLog.Warning( "WaitingPopUp can not continue because remaining time is 0. Reason may be that the WaitingPopUp has been closed.", this );
            return;
        }

        UpdateState(WaitingPopupStates.Resume);
        // The saved value is already in milliseconds, so it goes straight to the private overload.
        StartWaitingPopUp( _resumeRestTimer, _resumeTitle, _resumeActionText, withoutGui: _withoutGui, processInformation: _processInformation );
    }

    public void SetInfoText( string actionText, Cyravex.Text.ITextProvider<string> textProvider = null )
    {
        if (!IsRunning)
        {
            return;
        }

        // Unlike the start methods, this applies the provider even to an empty text.
        _infoWaitingPopUpViewModel.ActionText = textProvider == null
            ? actionText
            : textProvider.GetText( actionText );
    }

    /// <inheritdoc/>
    public void StartWaitingPopUp( int time, string title, string actionText, Cyravex.Text.ITextProvider<string> textProvider = null,  ProcessInformation processInformation = null)
    {
        if (IsRunning)
        {
            GLog.Warning( "The WaitingPopUp is already running.", this );
            return;
        }

        // Converts seconds to milliseconds; 5 becomes 5000.
        StartWaitingPopUp( time * 1000d, title, actionText, textProvider, processInformation: processInformation );
    }

    /// <inheritdoc/>
    public void StartWaitingPopUp( string title, string actionText, Cyravex.Text.ITextProvider<string> textProvider = null, ProcessInformation processInformation = null)
    {
        if (IsRunning)
        {
            GLog.Warning( "The WaitingPopUp is already running.", this );
            return;
        }

        // These arguments bind to the public int overload, which treats int.MaxValue as seconds,
        // so the popup lasts until stopped.
        StartWaitingPopUp( int.MaxValue, title, actionText, textProvider, processInformation );
    }

    public void StartWaitingPopUp( string title, Cyravex.Text.ITextProvider<string> textProvider = null, ProcessInformation processInformation = null)
    {
        if (IsRunning)
        {
            GLog.Warning( "The WaitingPopUp is already running.", this );
            return;
        }

        StartWaitingPopUp( int.MaxValue, title, null, textProvider, processInformation );
    }

    /// <summary>
    /// Starts the WaitingPopUp without GUI.
    /// Does nothing if <paramref name="withoutGui"/> is false.
    /// </summary>
    public void StartWaitingPopUp( bool withoutGui = true )
    {
        if (!withoutGui)
        {
            return;
        }
        if (IsRunning)
        {
            GLog.Warning( "The WaitingPopUp is already running.", this );
            return;
        }

        // The named withoutGui argument selects the private overload, so int.MaxValue here is
        // already milliseconds.
        StartWaitingPopUp( int.MaxValue, string.Empty, null, withoutGui: true );
    }

    /// <summary>
    /// Leaves _resumeRestTimer and the saved texts untouched so Resume can restart later.
    /// </summary>
    private void PauseWaitingPopUp()
    {
        if (!IsRunning)
        {
            return;
        }

        ClearTimer();
        ClearPopUpViewModel();

        UpdateState(WaitingPopupStates.Pause);
    }

    /// <inheritdoc/>
    public void StopWaitingPopUp()
    {

        // A paused popup has no timer, so it is resumed first; the following steps then close it.
        if(CurrentState == WaitingPopupStates.Pause)
        {
            Resume();
        }

        if (!IsRunning)
        {
            return;
        }

        UpdateState(WaitingPopupStates.Closing);

        ClearTimer();
        ClearPopUpViewModel();

        _resumeRestTimer = 0;
        UpdateState(WaitingPopupStates.Closed);
    }

    /// <summary>
    /// Expects a non-null timer, which callers confirm through IsRunning; the handler is detached
    /// first so this timer can no longer call OnWaitingIsOver.
    /// </summary>
    private void ClearTimer()
    {
        _timer.Elapsed -= OnWaitingIsOver;
        _timer.Stop();
        _timer.Dispose();
        _timer = null;
    }

    /// <summary>
    /// Also expects a live view model; the cancel handler is removed before disposal.
    /// </summary>
    private void ClearPopUpViewModel()
    {
        _infoWaitingPopUpViewModel.CancelSignal -= OnInfoWaitingPopupCancel;
        _infoWaitingPopUpViewModel.Dispose();
        _infoWaitingPopUpViewModel = null;
    }

    public void Dispose()
    {
        StopWaitingPopUp();
    }
}
