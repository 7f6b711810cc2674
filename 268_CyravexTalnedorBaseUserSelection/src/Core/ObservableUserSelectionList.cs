using System.ComponentModel;
using Cyravex.Collections;
using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

public class ObservableUserSelectionList : FastObservableCollection<ListElementViewModel>
{
	private readonly UserSelectionConfiguratorComposition _compositionModel;
	private readonly IUserSelectionConfiguratorCore _core;
	private readonly string _name;
	private UserSelectionConfiguratorList _listModel;

	public ObservableUserSelectionList(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition parent, string name)
	{
		_core = core;
		_compositionModel = parent;
		_name = name;
	}

	public string ErrorState => _listModel?.ErrorState;
	public bool IsActive => _listModel?.Active ?? false;
	public bool ShowOption => _listModel?.Visible ?? false;

	private void ClearChildren()
	{
		foreach (var child in this)
		{
			UnregisterEvents(child);
			child.Reset();
		}
		Clear();
	}

	/// <summary>
	/// Adds a new list element to the model.
	/// </summary>
	public UserSelectionConfiguratorListElement CreateNewElement()
	{
		// Only adds to the model; the rows are rebuilt when the list reports the change through
		// ObjectChanged.
		return _core.AddNewListElement(_listModel);
	}

	private void OnCreateElement(object sender, EventArgs e)
	{
		CreateNewElement();
	}

	private void OnRemoveElement(object sender, EventArgs e)
	{
		var row = (ListElementViewModel)sender;
		_core.RemoveListElement(row.ListElementModel);
	}

	public void Refresh()
	{
		if (null != _listModel)
		{
			// The handler is removed before the model is swapped so the old list no longer
			// refreshes this collection.
			_listModel.ObjectChanged -= RefreshChildren;
		}
		// The cast throws when the named child is not a list; the subscription below then expects
		// a non-null model.
		_listModel = (UserSelectionConfiguratorList)_core.GetCompositionChild(_compositionModel, _name);
		_listModel.ObjectChanged += RefreshChildren;
		RefreshChildren();
	}

	private void RefreshChildren(object sender, ObjectChangedEventArgs e)
	{
		// A change to ErrorState alone only raises a notification, so the rows are not rebuilt.
		if (IsOnlyErrorStateChanged(e))
		{
			OnPropertyChanged(new PropertyChangedEventArgs(nameof(ErrorState)));
			return;
		}

		OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowOption)));
		RefreshChildren();
	}

	private bool IsOnlyErrorStateChanged(ObjectChangedEventArgs args)
	{
		if (args?.NotifyCollectionChangedEventArgs == null)
		{
			return false;
		}

		var changedItems = args.NotifyCollectionChangedEventArgs.NewItems;
		// Only a change of exactly one item can be the lone ErrorState change.
		if (null == changedItems || 1 != changedItems.Count)
		{
			return false;
		}

		// Since we know there is only a single item changed the compiler can't know
		// that the "NewItems" are actually items of a IKeyValueContainer.
		// Just catching in case that this assumption should be wrong.
		try
		{
			var changedKvp = (KeyValuePair<string, object>)changedItems[0];
			return nameof(ErrorState) == changedKvp.Key;
		}
		catch (Exception)
		{
			return false;
		}
	}

	private void RefreshChildren()
	{
		// Events are held back while the rows are cleared and rebuilt so the view receives one
		// update instead of one per row.
		using (SuppressEvents())
		{
			// Old rows are unsubscribed and reset before new ones are made, so no stale row can
			// still request creation or removal.
			ClearChildren();

			// Create new children "Rows"
			// - one for each child
			// - in the order returned by the core
			foreach (var rowModel in _core.GetChildren(_listModel))
			{
				var viewModel = _core.CreateNewListElementViewModel(rowModel);
				RegisterEvents(viewModel);
				Add(viewModel);

				viewModel.Refresh();
			}
		}
	}

	private void RegisterEvents(ListElementViewModel moduleRowViewModel)
	{
		moduleRowViewModel.RequestCreateElement += OnCreateElement;
		moduleRowViewModel.RequestRemoveElement += OnRemoveElement;
	}

	/// <summary>
	/// Resets the viewmodel.
	/// </summary>
	/// <remarks>All children are removed.</remarks>
	public void Reset()
	{
		if (null != _listModel)
		{
			_listModel.ObjectChanged -= RefreshChildren;
		}
		ClearChildren();
		// After reset the status properties report null or false until Refresh is called again.
		_listModel = null;
	}

	private void UnregisterEvents(ListElementViewModel moduleRowViewModel)
	{
		moduleRowViewModel.RequestCreateElement -= OnCreateElement;
		moduleRowViewModel.RequestRemoveElement -= OnRemoveElement;
	}

	/// <summary>
	/// Updates the number of children on the list.
	/// </summary>
	/// <param name="count">The new number of children.</param>
	public void UpdateCount(int count)
	{
		_core.UpdateListCount(_listModel, count);
	}
}
