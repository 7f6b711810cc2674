/*
 * Edits a block list through modal popups. Adding asks the option for a new item, shows it in an
 * editor, and keeps it only if the popup is confirmed. Editing first snapshots the wrapped
 * target's view model through the master. It then applies the edited view model on confirmation,
 * or re-applies the snapshot on cancel. Deleting removes an entry by GUID. Adding and deleting act
 * on the option's edited list, while editing writes through the master.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Cyravex.Base.SelectionEngine.Options.BlockList;
using Cyravex.Base.SelectionEngine.Wpf.Services;
using Cyravex.Base.SelectionEngine.Wpf.Views;
using Cyravex.SelectionEngine.Core;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;

namespace Cyravex.Base.SelectionEngine.Wpf.ViewModel.Tst.BlockList;

public class BlockListOptionViewModel :
    BaseCollectionOptionViewModel<BlockListOption>
{
    private readonly IOptionViewModelFactory _viewModelFactory;
    private readonly IDesktopSpecificServiceWrapper _desktopSpecificServiceWrapper;
    private readonly IMaster _master;

    public ObservableCollection<IOptionViewModel> WrappedChildren { get; } = [];

    public BlockListOptionViewModel(BlockListOption listOption,
        IOptionViewModelFactory viewModelFactory,
        IDesktopSpecificServiceWrapper desktopSpecificServiceWrapper,
        IMaster master)
        : base(listOption, viewModelFactory)
    {
        _viewModelFactory = viewModelFactory;
        _desktopSpecificServiceWrapper = desktopSpecificServiceWrapper;
        _master = master;
        
        AddNewItemCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(CreateNewItem);
        EditItemCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<IOptionViewModel>(EditItem);
        DeleteItemCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<IOptionViewModel>(DeleteItem);
    }
    
    //Needed for decoration
    public BlockListOptionViewModel()
    {
    }

    public ICommand AddNewItemCommand { get; }
    public ICommand EditItemCommand { get; }
    public ICommand DeleteItemCommand { get; }

    private void CreateNewItem()
    {
        BlockListOption? option = Option();
        if (option is null) return;
        // The new item exists only as a configuration part until the popup closes. It joins the
        // edited list only on confirmation.
        IConfigurationPart newItem = option.CreateNewItem();
        IOptionViewModel newItemViewModel = _viewModelFactory.Produce(newItem);

        var popUpViewModel = new BlockListItemEditorPopUpViewModel(newItemViewModel);
        PopupResult result = _desktopSpecificServiceWrapper.PopupService
            .ShowModal<BlockListItemEditorPopUpView>(popUpViewModel);
        // The editor view model is disposed as soon as the modal returns, in both branches. Only
        // the configuration part itself may survive.
        newItemViewModel.Dispose();
        
        // Canceled and NoAction both count as rejection. Any other close state adds the item, so
        // closing without a choice discards it.
        if (result.ResultState == PopupCloseStates.Canceled ||
            result.ResultState == PopupCloseStates.NoAction)
        {
            // A rejected item is disposed because no list holds it.
            newItem.Dispose();
        }
        else
        {
            option.AddToEditedList(newItem);
        }
    }

    private void EditItem(IOptionViewModel wrapperViewModel)
    {
        // The row's OptionGuid locates the wrapper in the option. The editor works on the
        // wrapper's Target, not on the wrapper itself.
        IWrappingOption? wrapper =
            Option()?.Wrapper(wrapperViewModel.OptionGuid);
        
        if(wrapper is null) return;
        IConfigurationPart itemToEdit = wrapper.Target;
        IOptionViewModel itemToEditViewModel = _viewModelFactory.Produce(itemToEdit);

        // The state is serialized before the popup opens, because the editor changes
        // itemToEditViewModel in place and cancel needs the earlier state.
        string stateBeforeEditing =
            _master.SerializeViewModels([itemToEditViewModel]);

        var popUpViewModel = new BlockListItemEditorPopUpViewModel(itemToEditViewModel);
        PopupResult result = _desktopSpecificServiceWrapper.PopupService
            .ShowModal<BlockListItemEditorPopUpView>(popUpViewModel);

        if (result.ResultState == PopupCloseStates.Canceled ||
            result.ResultState == PopupCloseStates.NoAction)
        {
            UndoChanges(stateBeforeEditing, itemToEditViewModel);
        }
        else
        {
            // On confirmation, the master applies the edited view model's values.
            _master.ApplyChangedViewModels([itemToEditViewModel]);
        }
    }

    private void UndoChanges(string stateBeforeEditing, IOptionViewModel itemToEditViewModel)
    {
        // The snapshot is deserialized into fresh view models and applied, which overwrites any
        // edits made in the popup. The edited view model is then disposed.
        IEnumerable<IOptionViewModel> unchangedState = _master.DeserializeViewModels(stateBeforeEditing);
        _master.ApplyChangedViewModels(unchangedState);
        itemToEditViewModel.Dispose();
    }

    /// <summary>
    /// If the option is null, the delete is ignored.
    /// </summary>
    private void DeleteItem(IOptionViewModel viewModel) =>
        Option()?.RemoveFromEditedList(viewModel.OptionGuid);
}
