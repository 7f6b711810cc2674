/*
 * Drives the modal popup shown while calculations run. It builds a tree of project groups, devices
 * and calculation leaves from the pending entries, listens to each root node, and re-sums
 * remaining calculations and errors on every change. The popup closes itself as Closed once
 * nothing remains and there are no errors. Otherwise, when ignoring is allowed, the user can
 * ignore errors (closes as Closed) or, after confirming, ignore pending work (closes as Cancel).
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.Tasks.ViewModels;

using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Base.Text;
using Business.SelectionTool.Model;
using Cyravex.Base.Windows.Prism.Dialogs;
using Microsoft.Practices.Prism.Commands;
using ServiceLocation;
using Cyravex.Windows.Prism.Popup;

internal class PendingOperationsPopupViewModel : BasePopupViewModel
{
    private const string ConfirmIgnorePendingTextId            = "PendingOperations.IgnorePending";
    private const string ConfirmIgnorePendingDescriptionTextId = "PendingOperations.IgnorePendingDescription";

    private readonly IDialogService _dialogService;
    /// <summary>
    /// Fixed at construction and read by both CanExecute methods, so either both ignore commands
    /// are available or neither is.
    /// </summary>
    private readonly bool            _allowErrorIgnore;

    private bool _hasErrors;

    public PendingOperationsPopupViewModel(IDialogService dialogService, IEnumerable<PendingOperationEntry> pendingOperationEntry, bool allowErrorIgnore = true)
    {
        _dialogService    = dialogService;
        _allowErrorIgnore = allowErrorIgnore;
        RootItems         = BuildTree(pendingOperationEntry);

        foreach (PendingItemBaseViewModel rootItem in RootItems)
        {
            rootItem.PropertyChanged += RootItemOnPropertyChanged;
        }

        // The first check is queued on the dispatcher, so it runs once the popup is shown and can
        // close it even when no calculation ever reports a change.
        Application.Current.Dispatcher.BeginInvoke(new Action(UpdateCalculationStatus));

        IgnorePendingCommand = new DelegateCommand(OnIgnorePendingExecute, OnIgnorePendingCanExecute);
        IgnoreErrorCommand   = new DelegateCommand(OnIgnoreErrorExecute, OnIgnoreErrorCanExecute);
    }

    public bool HasErrors
    {
        get => _hasErrors;
        set
        {
            // Raising only on a real change avoids a notification on every status update.
            if (_hasErrors == value)
            {
                return;
            }

            _hasErrors = value;
            OnPropertyChanged(nameof(HasErrors));
        }
    }

    public ICommand IgnoreErrorCommand {get;}
    public ICommand IgnorePendingCommand {get;}
    public ObservableCollection<PendingItemBaseViewModel> RootItems {get;}

    /// <summary>
    /// Each entry yields a path of group nodes from its outermost project down, with the device
    /// node at the bottom. Entries that share projects or a device are merged into the same nodes.
    /// </summary>
    private ObservableCollection<PendingItemBaseViewModel> BuildTree(IEnumerable<PendingOperationEntry> pendingOperationEntry)
    {
        ObservableCollection<PendingItemBaseViewModel> rootItems   = new();
        ISolutionGraph                                 solution    = ServiceLocator.Current.GetInstance<ISolutionGraph>();
        PendingItemGroupViewModel?                     currentGroup;

        foreach (PendingOperationEntry entry in pendingOperationEntry)
        {
            Stack<Project> projects = GetProjects(entry.Id, solution);
            currentGroup = null;

            while (projects.Count > 0)
            {
                Project item       = projects.Pop();
                // The first pop searches the roots, and each later pop searches the children of
                // the group just found. Example: two devices in project B inside project A produce
                // one A > B path with both devices under B.
                var     collection = currentGroup?.Children ?? rootItems;
                currentGroup = collection.OfType<PendingItemGroupViewModel>().FirstOrDefault(r => r.Id == item.Id);

                if (currentGroup is null)
                {
                    currentGroup = new PendingItemGroupViewModel(item);
                    collection.Add(currentGroup);
                }
            }

            // An entry whose object is missing or belongs to no project is left out of the tree.
            if (currentGroup is null) continue;

            // Objects that are not devices get only the project path with no calculation leaf, so
            // they add nothing to the counts that keep the popup open.
            Device? device = solution.GetIdentifiable<Device>(entry.Id);

            if (device != null)
            {
                PendingItemDeviceViewModel? deviceViewModel = currentGroup.Children.OfType<PendingItemDeviceViewModel>().FirstOrDefault(it => it.Id == device.Id);

                if (deviceViewModel is null)
                {
                    deviceViewModel = new PendingItemDeviceViewModel(device);
                    currentGroup.Children.Add(deviceViewModel);
                }

                // Several entries for the same device add several leaves under one device node.
                deviceViewModel.AddCalculation(entry.Task);
            }
        }

        return rootItems;
    }

    private void Close(PopupCloseStates state)
    {
        // Completion updates can start from task continuations off the UI thread, so closing is
        // marshalled to the dispatcher.
        Application.Current.Dispatcher.Invoke(() => ClosePopup(state));
    }

    private static Stack<Project> GetProjects(string id, ISolutionGraph graph)
    {
        Stack<Project> projects = new();

        Identifiable? pendingObject = graph.GetIdentifiable<Identifiable>(id);

        if (null == pendingObject)
        {
            return projects;
        }

        // Walks upward from the object's project through each parent. Pushing in that order puts
        // the outermost project on top, so it pops first.
        for (Project? project = graph.GetProject(pendingObject); project != null; project = graph.GetProject(project))
        {
            projects.Push(project);
        }

        return projects;
    }

    private bool OnIgnoreErrorCanExecute() => _allowErrorIgnore;

    private void OnIgnoreErrorExecute() => Close(PopupCloseStates.Closed);

    /// <summary>
    /// Uses the same flag as ignoring errors.
    /// </summary>
    private bool OnIgnorePendingCanExecute() => _allowErrorIgnore;

    private void OnIgnorePendingExecute()
    {
        var    textProvider = ServiceLocator.Current.GetInstance<ITextAppComponent>();
        string description  = textProvider.GetText(ConfirmIgnorePendingDescriptionTextId);
        string title        = textProvider.GetText(ConfirmIgnorePendingTextId);

        // Skipping waiting needs a Yes confirmation and closes with Cancel, not the Closed state of
        // normal completion.
        if (_dialogService.ShowMessageBox(description, title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
        {
            Close(PopupCloseStates.Cancel);
        }
    }

    private void RootItemOnPropertyChanged(object? sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        UpdateCalculationStatus();
    }

    private void UpdateCalculationStatus()
    {
        // Example: one device with one unfinished calculation and no errors gives 1 remaining, so
        // the popup stays open. When that task finishes, the sum drops to 0 and the popup closes.
        int remainingCalculations = RootItems.Sum(it => it.CalculationsCount);
        int errorCalculations     = RootItems.Sum(it => it.CalculationErrors);
        HasErrors = errorCalculations > 0;

        // When errors exist, the popup stays open even with no work left, and IgnoreErrorCommand
        // is the exit when allowed.
        if (remainingCalculations == 0 && errorCalculations == 0)
        {
            Close(PopupCloseStates.Closed);
        }
    }
}
