/*
 * Keeps an order number typed for a manually defined drive in step with a list of matching table
 * entries. Edits land in PreviewMlfb, which upper-cases the text and hands a lookup to
 * m_Debouncer; OnPreviewMlfbChangedAsync runs that lookup under m_SemaphoreSlim and keeps its task
 * in m_GetTableEntriesTask. Losing focus copies the preview into Mlfb, and a changed value starts
 * OnMlfbChangedAsync on the thread pool. That method reuses the stored task when it finished
 * successfully, and otherwise blocks user input and waits for a lookup. List and selection updates
 * go through Dispatcher.Invoke inside a m_SavingDisabler scope.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Ui.Helpers;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;
using Cyravex.Plugin;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels;

public class ManuallyDefinedVfdSelectionViewModel : 
    DriveSelectionViewModelBase,
    IVfdSelectionViewModel,
    INotifyDataErrorInfo,
    IDisposable
{
    private readonly InfeedIecModel m_Infeed;
    private readonly IPluginPopupService m_PopupService;
    private DelegateCommand m_MlfbLostFocusCommand;

    private string m_PreviewMlfb;

    private Task<IReadOnlyList<GroupedSinamicsTableEntry>> m_GetTableEntriesTask;

    public ManuallyDefinedVfd ManuallyDefinedVfd { get; set; }

    public string Mlfb
    {
        get
        {
            return ElectricalLoad.OrderNumber;
        }
        set
        {
            // Read before any write, because the getter returns ElectricalLoad.OrderNumber, which
            // is overwritten two lines below.
            var oldValue = Mlfb;

            // Setting the preview as well keeps the text box in line when Mlfb is set from code,
            // though it also starts a debounced lookup.
            PreviewMlfb = value;
            ElectricalLoad.OrderNumber = value;

            if (oldValue != value)
            {
                OnPropertyChanged(nameof(Mlfb));

                // Not awaited; by the time it runs, the getter already returns the new value, so
                // the lookup uses the committed number.
                Task.Run(OnMlfbChangedAsync);
            }
        }
    }

    public string PreviewMlfb
    {
        get
        {
            return m_PreviewMlfb;
        }
        set
        {
            if (SetAndNotify(ref m_PreviewMlfb, value))
            {
                // The text is upper-cased, so "abc" and "ABC" query the same entries.
                m_Debouncer.Debounce(1000, ct => OnPreviewMlfbChangedAsync(m_PreviewMlfb?.ToUpperInvariant(), ct));
                // A lookup started for the earlier text must not serve the new one.
                m_GetTableEntriesTask = null;
            }
        }
    }

    public ICommand MlfbLostFocusCommand => m_MlfbLostFocusCommand ??= new DelegateCommand(OnMlfbLostFocus);

    public ManuallyDefinedVfdSelectionViewModel(ManuallyDefinedVfd manuallyDefinedVfd, ISinamicsLoadHelper sinamicsLoadHelper,
        IPluginCommandFactory pluginCommandFactory, InfeedIecModel infeed, CultureInfo culture,
        ElectricalLoadIecModel electricalLoad, IPluginPopupService popupService, IParamterizedCpdPluginCommand saveCommand,
        SinamicsWildcardSelectionHelper wildcardSelectionHelper, ITextProvider textProvider, ApplicationDispatcher dispatcher)
        : base(sinamicsLoadHelper, pluginCommandFactory, culture, electricalLoad, infeed, saveCommand, wildcardSelectionHelper, textProvider, dispatcher)
    {
        ManuallyDefinedVfd = manuallyDefinedVfd;
        m_Infeed = infeed;
        m_PopupService = popupService;
        Initialize();
    }

    private void Initialize()
    {
        IsLoadingTableEntries = true;
        // The field is written directly so that building the view model starts no debounced
        // lookup; LoadTableEntries does the initial load.
        m_PreviewMlfb = Mlfb;
        Task.Run(LoadTableEntries);
    }

    private void OnMlfbLostFocus()
    {
        Mlfb = PreviewMlfb;
    }

    public async Task OnPreviewMlfbChangedAsync(string mlfbPart, CancellationToken cancellationToken)
    {
        // Cleared before waiting on the semaphore, so a commit made meanwhile starts its own
        // lookup instead of awaiting an older one.
        m_GetTableEntriesTask = null;
        // Empty or null text runs no lookup and never takes the semaphore; the list becomes empty
        // and the selection null.
        if (string.IsNullOrEmpty(mlfbPart))
        {
            Dispatcher.Invoke(() =>
            {
                using (m_SavingDisabler.DisableScope())
                {
                    SinamicsTableEntries = [];
                    SelectedSinamicsTableEntry = SinamicsTableEntries.FirstOrDefault();
                }
            });
            return;
        }

        // The finally block releases only when WaitAsync succeeded; a cancellation while waiting
        // throws before this flag is set.
        var semaphoreAcquired = false;
        try
        {
            await m_SemaphoreSlim.WaitAsync(cancellationToken).ConfigureAwait(false);
            semaphoreAcquired = true;
            IsLoadingTableEntries = true;
            // Stored before it is awaited so that OnMlfbChangedAsync can await the same lookup.
            m_GetTableEntriesTask = WildcardSelectionHelper.GetTableEntriesAsync(mlfbPart, m_Infeed.InfeedSettings, cancellationToken);
            var tableEntries = await m_GetTableEntriesTask.ConfigureAwait(false);
            // A lookup that completes after cancellation still has its result thrown away here.
            cancellationToken.ThrowIfCancellationRequested();

            Dispatcher.Invoke(() =>
            {
                using (m_SavingDisabler.DisableScope())
                {
                    SinamicsTableEntries = tableEntries;
                    SelectedSinamicsTableEntry = SinamicsTableEntries.FirstOrDefault();
                }
                IsLoadingTableEntries = false;
            });
        }
        catch (OperationCanceledException)
        {
            // On cancellation only the loading flag is reset; the shown list stays as it was.
            Dispatcher.Invoke(() =>
            {
                IsLoadingTableEntries = false;
            });
        }
        finally
        {
            if (semaphoreAcquired)
            {
                m_SemaphoreSlim.Release();
            }
        }
    }

    private async Task OnMlfbChangedAsync()
    {
        if (IsDisposed)
        {
            return;
        }

        IReadOnlyList<GroupedSinamicsTableEntry> entries = null;
        var blockInput = false;
        try
        {
            // A faulted or cancelled preview lookup is not reused; a fresh lookup for the committed
            // number runs instead.
            if (m_GetTableEntriesTask is { IsFaulted: true } or { IsCanceled: true })
            {
                m_GetTableEntriesTask = null;
            }

            // A finished task returns at once, so input is blocked only while a lookup still has
            // to be awaited.
            if (m_GetTableEntriesTask == null || !m_GetTableEntriesTask.IsCompleted)
            {
                m_PopupService.BlockUserInput();
                blockInput = true;
            }

            // The fresh lookup is given no cancellation token.
            entries = m_GetTableEntriesTask == null ? await WildcardSelectionHelper.GetTableEntriesAsync(Mlfb, m_Infeed.InfeedSettings).ConfigureAwait(false) : await m_GetTableEntriesTask.ConfigureAwait(false);
        }
        finally
        {
            // Runs in finally so a failed lookup still leaves an empty list, calls OnVfdChanged
            // and releases blocked input; the exception then ends the task started in the Mlfb
            // setter.
            Dispatcher.Invoke(() =>
            {
                using (m_SavingDisabler.DisableScope())
                {
                    // A reference check: when the reused task returned the list already shown, it
                    // is not assigned again.
                    if (SinamicsTableEntries != entries)
                    {
                        SinamicsTableEntries = entries ?? [];
                    }
                    SelectedSinamicsTableEntry = SinamicsTableEntries.FirstOrDefault();
                }
                OnVfdChanged(true);

                if (blockInput)
                {
                    m_PopupService.ReleaseUserInput();
                }
            });
        }
    }

    public override void Save(IGraph graph)
    {
        SaveCommand.Execute(graph, ElectricalLoad);

        // Raised after the save command has run, carrying this drive and the graph.
        m_SinamicsLoadHelper.FrequencyConverterDeviceProviders.Manual.RaiseLineSideDeviceChanged(
            new TransactionalLineSideEventArgs(ManuallyDefinedVfd, graph, false));
    }
}
