/*
 * Drives the navigation tree. It mirrors the explorer's areas into AreaViewModel nodes, keeps the
 * tree selection and the explorer selection in step in both directions, and offers commands to
 * create areas and functions and to copy and delete. Refresh registers as a selection listener and
 * subscribes to the explorer's load and update events, and Reset undoes both, so the two calls
 * bracket the time the view is active.
 */
using System.Collections.ObjectModel;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.Visitors;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;

internal class NavigationViewModel : ViewModelBase, ISelectionListener
{
    public NavigationViewModel(ISafetyEvaluationExplorer explorer, ITranslatorFactory translator, IReadOnlyGraph graph)
    {
        _explorer = explorer;

        CreateAreaCommand = new DelegateCommand(CreateArea);
        // Creating a function needs at least one area to put it in.
        CreateFunctionCommand = new DelegateCommand(CreateFunction, CanCreateFunction);
        // Copy and delete are offered only for area and function nodes; see
        // CheckDummyNavigationElement.
        CopyCommand = new DelegateCommand(Copy, CheckDummyNavigationElement);
        DeleteCommand = new DelegateCommand(Delete, CheckDummyNavigationElement);

        _translator = translator;
        _graph = graph;

        Update();
    }

    public ObservableCollection<AreaViewModel> Areas { get; } = [];
    public DelegateCommand CopyCommand { get; }
    public DelegateCommand CreateAreaCommand { get; }
    public DelegateCommand CreateFunctionCommand { get; }
    public DelegateCommand DeleteCommand { get; }
    public ProgramText DeleteText { get; } = new("SafetyEvaluation.Navigation.Delete");
    public ProgramText DuplicateText { get; } = new("SafetyEvaluation.Navigation.Duplicate");
    public ProgramText NewAreaText { get; } = new("SafetyEvaluation.Navigation.NewArea");
    public ProgramText NewFunctionText { get; } = new("SafetyEvaluation.Navigation.NewFunction");

    public TreeItemViewModel SelectedItem
    {
        get => _selectedItem;
        set
        {
            // The early return keeps a repeated assignment from selecting in the explorer again
            // and from raising notifications again.
            if (_selectedItem == value)
            {
                return;
            }

            _selectedItem = value;

            if (value == null)
            {
                // Clearing the tree selection also clears the explorer selection, passing null
                // typed as Area to choose that Select overload.
                _explorer.Select(null as Area);
            }
            else
            {
                value.SelectSelf(_explorer);
            }

            OnPropertyChanged();
            // Command availability depends on the selected node, so every change re-evaluates all
            // four commands.
            RaiseCanExecuteChanged();
        }
    }

    private bool CanCreateFunction()
    {
        return _explorer.Root.Areas.Any();
    }

    private bool CheckDummyNavigationElement()
    {
        if (SelectedItem == null)
        {
            return false;
        }

        // Folder and group nodes count as placeholders here, so copy and delete are disabled while
        // one of them is selected.
        if (SelectedItem is FolderViewModel ||
            SelectedItem is GroupViewModel ||
            SelectedItem is TwoChannelViewModel)
        {
            return false;
        }

        return true;
    }

    private void Copy()
    {
        var visitor = new CopyVisitor(_explorer, SelectedItem);
        _explorer.Root.Accept(visitor);
    }

    private void CreateArea()
    {
        _explorer.StartSafetyAreaWizard();
    }

    private void CreateFunction()
    {
        // Uses the selected area when an area node is selected; otherwise, including when a
        // function is selected, it falls back to the first area, which is null when there are
        // none.
        var area = (SelectedItem as AreaViewModel)?.Area ?? _explorer.Root.Areas.FirstOrDefault();

        _explorer.StartFunctionWizard(area);
    }

    private void Delete()
    {
        var visitor = new DeleteVisitor(_explorer, _graph, SelectedItem);
        _explorer.Root.Accept(visitor);

        // Raises the explorer's update after the deletion; while this view model is subscribed,
        // that rebuilds the tree through Update.
        _explorer.Updated();
    }

    private void OnSelected(ModelBase item)
    {
        // Depth-first search over every node, starting from the areas; the first node whose Item
        // is the same object becomes selected. A null item never matches, so the whole tree is
        // walked and the selection is left unchanged.
        var stack = new Stack<TreeItemViewModel>(Areas);
        while (stack.Count > 0)
        {
            var current = stack.Pop();

            if (item != null && current.Item == item)
            {
                SelectedItem = current;
                break;
            }

            foreach (var child in current.Children)
            {
                stack.Push(child);
            }
        }
    }

    private void RaiseCanExecuteChanged()
    {
        CreateAreaCommand.RaiseCanExecuteChanged();
        CreateFunctionCommand.RaiseCanExecuteChanged();
        CopyCommand.RaiseCanExecuteChanged();
        DeleteCommand.RaiseCanExecuteChanged();
    }

    public void Refresh()
    {
        _explorer.Register(this);

        // Removing before adding keeps repeated Refresh calls from attaching the handler twice.
        _explorer.OnUpdated -= Update;
        _explorer.OnUpdated += Update;

        _explorer.OnLoaded -= Update;
        _explorer.OnLoaded += Update;

        RaiseCanExecuteChanged();
    }

    public override void Reset()
    {
        _explorer.Unregister(this);

        _explorer.OnUpdated -= Update;
        _explorer.OnLoaded -= Update;
    }

    private void Update(object sender, EventArgs e)
    {
        Update();
    }

    private void Update()
    {
        // Remembers the selected model rather than the node, because the sync below can replace
        // nodes; the node that then holds the same model is selected again.
        var lastSelectedItem = SelectedItem?.Item;

        NavigationViewModelHelper.UpdateViewModels(
            _explorer.Root?.Areas ?? [],
            Areas,
            area => new AreaViewModel(area, _translator, _explorer),
            vm => vm.Area,
            vm => vm.Update());

        if (lastSelectedItem != null)
        {
            OnSelected(lastSelectedItem);
        }
        RaiseCanExecuteChanged();
    }

    void ISelectionListener.OnSelected(Area area)
    {
        OnSelected(area);
    }

    void ISelectionListener.OnSelected(Function function)
    {
        OnSelected(function);
    }

    void ISelectionListener.OnSelected(Group group)
    {
        OnSelected(group);
    }

    void ISelectionListener.OnSelected(TwoChannelGroup group)
    {
        OnSelected(group);
    }

    private readonly ISafetyEvaluationExplorer _explorer;
    private readonly ITranslatorFactory _translator;
    private readonly IReadOnlyGraph _graph;
    private TreeItemViewModel _selectedItem;
}
