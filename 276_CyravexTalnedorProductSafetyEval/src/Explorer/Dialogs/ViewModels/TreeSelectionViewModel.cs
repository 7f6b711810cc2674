/*
 * One node of a checkable selection tree. Selecting a node selects all its descendants and its
 * direct parent, while deselecting clears only the descendants. The optional listener hears of
 * each node that changes.
 */
using System.Collections.ObjectModel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;
        
internal class TreeSelectionViewModel : ViewModelBase
{
	private readonly TreeSelectionViewModel? _parent;
	private readonly ITreeSelectionListener? _selectionListener;

	private bool _isSelected;

	public TreeSelectionViewModel(object value, string text, TreeSelectionViewModel? parent, bool selected = false, ITreeSelectionListener? selectionListener = null)
	{
		_parent = parent;
		_isSelected = selected;
		_selectionListener = selectionListener;

		Value = value;
		Text = text;
		Children = new ObservableCollection<TreeSelectionViewModel>();
	}

	public ObservableCollection<TreeSelectionViewModel> Children { get; }

	public bool IsSelected
	{
		get => _isSelected;
		set
		{
			if (_isSelected == value)
			{
				return;
			}

			_isSelected = value;
			OnPropertyChanged(nameof(IsSelected));

			SelectParent(value);
			SelectChildren(value);
			_selectionListener?.OnSelectionChanged();
		}
	}

	public string Text { get; }
	public object Value { get; }

	private void SelectChildren(bool selected)
	{
		foreach (var treeSelectionViewModel in Children)
		{
			treeSelectionViewModel.IsSelected = selected;
		}
	}

	private void SelectParent(bool selected)
	{
		// Nothing happens on deselect, for a root node, or when the parent is already selected.
		if (!selected || (_parent?.IsSelected ?? true))
		{
			return;
		}

		// have to set the field, because we only want to call OnPropertyChanged once the desired value has been set
		_parent!._isSelected = true;

		_parent.OnPropertyChanged(nameof(IsSelected));
	}
}
