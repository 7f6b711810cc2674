/*
 * Builds a checkable two-level snapshot of a root's areas and their functions, with everything
 * checked at first, and keeps the root's ids for the import dialog. Checking an area cascades to
 * its functions. Checking a function can check its area, but unchecking a function never unchecks
 * it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;

public class SafexpertSelectionInfo : NotificationObject
{
	public SafexpertSelectionInfo(Root root)
	{
		RootId = root.Id;
		FileId = root.FileId;
		Areas = new ObservableCollection<SelectionInfoArea>();

		foreach (var area in root.Areas)
		{
			// When this initializer runs the area has no functions yet, so the cascade in its
			// setter touches nothing; each function below is checked on its own.
			var areaInfo = new SelectionInfoArea(area)
			{
				IsChecked = true
			};

			foreach (var function in area.Functions)
			{
				var functionInfo = new SelectionInfoFunction(areaInfo, function)
				{
					IsChecked = true
				};

				areaInfo.Functions.Add(functionInfo);
			}
			
			Areas.Add(areaInfo);
		}
	}

	public ObservableCollection<SelectionInfoArea> Areas { get; }

	public Guid RootId { get; }
	public Guid FileId { get; }

	public class SelectionInfoArea : NotificationObject
	{
		private bool _isChecked;

		public ObservableCollection<SelectionInfoFunction> Functions { get; } = new();

		public SelectionInfoArea(Business.Model.Area area)
		{
			Area = area;
		}

		public Business.Model.Area Area { get; }

		public string Name => Area.Name;

		public bool IsChecked
		{
			get => _isChecked;
			set
			{
				if (_isChecked == value)
				{
					return;
				}

				_isChecked = value;

				foreach (var function in Functions)
				{
					// Passes false so the functions do not call back into UpdateChecked while the
					// area itself is changing.
					function.SetIsChecked(value, false);
				}

				OnPropertyChanged(nameof(IsChecked));
			}
		}

		public void UpdateChecked()
		{
			// if at least one function is checked, we have to check the parent
			if (Functions.Any(f => f.IsChecked))
			{
				// Sets the field rather than the property, so re-checking the area does not
				// cascade and check all its sibling functions.
				_isChecked = true;
				OnPropertyChanged(nameof(IsChecked));
			}
		}
	}

	public class SelectionInfoFunction : NotificationObject
	{
		private bool _isChecked;
		private readonly SelectionInfoArea _parent;

		public SelectionInfoFunction(SelectionInfoArea parent, Function function)
		{
			_parent = parent;
			Function = function;
		}

		public Function Function { get; }

		public string Name => Function.Name;

		public bool IsChecked
		{
			get => _isChecked;
			set => SetIsChecked(value);
		}

		public void SetIsChecked(bool value, bool notifyParent = true)
		{
			if (_isChecked == value)
			{
				return;
			}

			_isChecked = value;

			if (notifyParent)
			{
				_parent.UpdateChecked();
			}

			OnPropertyChanged(nameof(IsChecked));
		}
	}
}
