/*
 * Drives the updates tab by mirroring an IUpdateProcessMonitoring instance: the current step and
 * its localized text, whether an update is available, and whether a check or download is running.
 * It offers commands to check for updates and to start the updater. Every UpdateProcessChanged
 * event re-reads that state, and Refresh does the same on demand. Construction also starts a
 * background download of the release history, whose entries are added to HistoryItems newest first
 * on the constructing thread's synchronization context. Reset unsubscribes from the monitor and
 * drops both commands.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.ViewModels.Details;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Cyravex.Logging;
using Cyravex.SelectionTool.Platform.Siemens.Update;
using Cyravex.SelectionTool.Program.Modules.Options.Core;
using Cyravex.Windows.Prism;
using Microsoft.Practices.Prism.Commands;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

internal class UpdatesViewModel : OptionsTabItemViewModel
{
    /// <summary>
    /// Text keys that CurrentStepText resolves through TextProvider.
    /// </summary>
    private const string CheckingForUpdates = "Settings.Updates.CheckingForUpdates";
    private const string DownloadUpdates = "Settings.Updates.DownloadUpdates";
    private const string PrepareUpdates = "Settings.Updates.PrepareUpdates";

    private readonly IUpdateProcessMonitoring _processMonitoring;

    private bool _isUpdateCheckRunning;
    private string _updateProgress;
    private bool _hasUpdate;

    public ObservableCollection<HistoryItemViewModel> HistoryItems { get; } = new();

    public UpdatesViewModel(string header, IUpdateProcessMonitoring processMonitoring) : base(header)
    {
        _processMonitoring = processMonitoring;
        _processMonitoring.UpdateProcessChanged += OnUpdateProcessChanged;
        Init();
    }

    public DelegateCommand CheckForUpdatesCommand { get; set; }

    public UpdateSteps CurrentStep
    {
        // A null monitor reads as UpdateSteps.Inactive.
        get { return _processMonitoring?.CurrentStep ?? UpdateSteps.Inactive; }
    }

    /// <summary>
    /// Only the check, download and prepared steps have a text; every other step, Inactive
    /// included, yields an empty string.
    /// </summary>
    public string CurrentStepText =>
        CurrentStep switch
        {
            UpdateSteps.CheckForUpdates => TextProvider.GetText(CheckingForUpdates),
            UpdateSteps.Download => TextProvider.GetText(DownloadUpdates),
            UpdateSteps.Prepared => TextProvider.GetText(PrepareUpdates),
            _ => string.Empty
        };

    /// <summary>
    /// True only when some entry has non-blank bug fixes or features; an empty list gives false.
    /// </summary>
    public bool HasReleaseHistory => HistoryItems.Any(it => it.HasBugfixes || it.HasFeatures);

    public bool HasUpdate
    {
        get => _hasUpdate;
        // Only Init and OnUpdateProcessChanged set this, both copying the monitor's
        // IsUpdateAvailable; an equal value raises nothing.
        private set
        {
            if (_hasUpdate == value)
            {
                return;
            }

            _hasUpdate = value;
            OnPropertyChanged(nameof(HasUpdate));
        }
    }

    public bool IsUpdateCheckRunning
    {
        get => _isUpdateCheckRunning;
        set
        {
            if (_isUpdateCheckRunning == value)
            {
                return;
            }

            _isUpdateCheckRunning = value;
            RaisePropertyChanged(nameof(IsUpdateCheckRunning));
            // The check command's can-execute reads this flag, so the commands are told to
            // re-query it.
            RefreshCommands();
        }
    }

    public DelegateCommand RestartCommand { get; set; }

    public string UpdateProgress
    {
        get => _updateProgress;
        set
        {
            if (_updateProgress == value)
            {
                return;
            }

            _updateProgress = value;
            RaisePropertyChanged(nameof(UpdateProgress));
        }
    }

    private async Task<List<HistoryItemViewModel>> DownloadReleaseHistory()
    {
        List<HistoryItemViewModel> historyItemViewModels = new();
        var history = await _processMonitoring.GetUpdateHistory(AppSettings);

        // A null result, or one without History, yields an empty list.
        if (history?.History == null)
        {
            return historyItemViewModels;
        }

        // Sorted by LiveRelease in descending order, so the newest release comes first.
        historyItemViewModels.AddRange(history.History.OrderByDescending(h => h.LiveRelease)
            .Select(item => new HistoryItemViewModel(item, LocaleAppComponent)));

        return historyItemViewModels;
    }

    private void Init()
    {
        // The history loads on a pool thread, and the continuation is scheduled on the
        // synchronization context current in the constructor, so HistoryItems changes on that
        // thread. If the download task faulted, reading t.Result throws an AggregateException
        // inside the continuation.
        Task.Run(DownloadReleaseHistory).ContinueWith(
            t =>
            {
                HistoryItems.Clear();

                foreach (var item in t.Result)
                {
                    HistoryItems.Add(item);
                }

                RaisePropertyChanged(nameof(HasReleaseHistory));
            },
            TaskScheduler.FromCurrentSynchronizationContext());

        // Runs right after the history task starts, so HasUpdate and the commands are set before
        // the constructor returns, even while the history is still loading.
        HasUpdate = _processMonitoring.IsUpdateAvailable;
        RegistCommands();
    }

    private bool OnCheckForUpdatesCommandCanExecute()
    {
        return !IsUpdateCheckRunning;
    }

    /// <summary>
    /// As an async void command handler it has no caller to receive exceptions, so failures from
    /// CheckHasUpdate are logged here. The early return skips the call while a check is marked as
    /// running.
    /// </summary>
    private async void OnCheckForUpdatesCommandExecute()
    {
        try
        {
            if (IsUpdateCheckRunning)
            {
                return;
            }

            await _processMonitoring.CheckHasUpdate(true);
        }
        catch (Exception ex)
        {
            GLog.Error(ex);
        }
    }

    private void OnRestartCommandExecute()
    {
        _processMonitoring?.StartUpdater();
    }

    private void OnUpdateProcessChanged()
    {
        RaisePropertyChanged(nameof(CurrentStep));
        RaisePropertyChanged(nameof(CurrentStepText));
        UpdateProgress = null;
        // A check counts as running while the monitor is checking or in the Download step; through
        // RefreshCommands, this also disables the check command. UpdateProgress is cleared on
        // every change.
        IsUpdateCheckRunning = _processMonitoring.IsCheckingForUpdate ||
                               _processMonitoring.CurrentStep == UpdateSteps.Download;
        HasUpdate = _processMonitoring.IsUpdateAvailable;
    }

    public override void Refresh()
    {
        base.Refresh();
        OnUpdateProcessChanged();
    }

    private void RefreshCommands()
    {
        // Raises CanExecuteChanged synchronously on the application dispatcher's thread, so this
        // also works when IsUpdateCheckRunning is set from a non-UI thread.
        Application.Current.Dispatcher.Invoke(
            () =>
            {
                CheckForUpdatesCommand?.RaiseCanExecuteChanged();
                RestartCommand?.RaiseCanExecuteChanged();
            });
    }

    private void RegistCommands()
    {
        CheckForUpdatesCommand = new DelegateCommand(OnCheckForUpdatesCommandExecute, OnCheckForUpdatesCommandCanExecute);
        // Restart can always execute.
        RestartCommand = new DelegateCommand(OnRestartCommandExecute, () => true);
    }

    /// <summary>
    /// Unsubscribes before dropping the commands; a later RefreshCommands call finds null commands,
    /// and the null-conditional calls do nothing.
    /// </summary>
    public override void Reset()
    {
        if (_processMonitoring != null)
        {
            _processMonitoring.UpdateProcessChanged -= OnUpdateProcessChanged;
        }

        UnregistCommands();
        base.Reset();
    }

    private void UnregistCommands()
    {
        CheckForUpdatesCommand = null;
        RestartCommand = null;
    }
}
