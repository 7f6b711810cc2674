/*
 * Shows one filter's possible values as a list of FilterValueViewModel items and passes selection
 * through to the manager, which holds the selected value. On each definition update the main
 * module's filter values are sorted, passed through
 * DalrilinConfiguratorHelper.GetControlSupplyVoltageTypeFilters and merged into Values. The
 * properties derived from Values and the manager are then announced again.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Talnedor.Product.DalrilinConfigurator.Core;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.ViewModels
{
	internal class SelectionFilterViewModel : FilterViewModelBase
	{
		private readonly IManager _manager;
		private string _textId;

		public ObservableCollection<FilterValueViewModel> Values { get; } = new ObservableCollection<FilterValueViewModel>();

		public SelectionFilterViewModel(IManager manager, FilterDefinition definition)
			: base(definition)
		{
			_manager = manager;
			ClearSelectionCommand = new SynchronousDelegateCommand<object>(ClearSelection, CanClearSelection);
			Init(definition);
		}

		public SynchronousDelegateCommand<object> ClearSelectionCommand { get; }

		/// <summary>
		/// Disabled when no values are available, whatever the manager reports.
		/// </summary>
		public bool IsEnabled => Values.Count > 0 && _manager.IsEnabled(base.Definition);

		public bool OnlyOneOption => Values.Count == 1;

		public FilterValueViewModel SelectedValue
		{
			get
			{
				Cyravex.Product.Dalrilin.Configurator.Facts.Filter.FilterValue selectedFilterValue = _manager.GetSelectedFilterValue(base.Definition);
				// Finds the item whose Value equals the manager's selection by ==. It returns null
				// when nothing is selected or the selection is not in Values.
				return Values.FirstOrDefault((FilterValueViewModel v) => v.Value == selectedFilterValue);
			}
			set
			{
				// Null is ignored, so deselecting goes through ClearSelectionCommand instead.
				if (value != null)
				{
					_manager.SelectFilterValue(value.Value);
				}
			}
		}

		public string TextId
		{
			get
			{
				return _textId;
			}
			private set
			{
				if (_textId != value)
				{
					_textId = value;
					OnPropertyChanged("TextId");
				}
			}
		}

		private bool CanClearSelection(object arg)
		{
			return _manager.IsEnabled(base.Definition);
		}

		private void ClearSelection(object unused)
		{
			// Checks enablement again because the command's execute delegate does not itself
			// consult CanExecute.
			if (CanClearSelection(unused))
			{
				_manager.ResetFilter(base.Definition);
			}
		}

		private void Init(FilterDefinition definition)
		{
			UpdateDefinition(definition);
		}

		public override void UpdateDefinition(FilterDefinition filter)
		{
			void Updater(FilterValueViewModel vm, Cyravex.Product.Dalrilin.Configurator.Facts.Filter.FilterValue filterValue)
			{
				vm.Value = filterValue;
			}
			FilterValueViewModel Factory(Cyravex.Product.Dalrilin.Configurator.Facts.Filter.FilterValue value)
			{
				return new FilterValueViewModel(value);
			}
			base.Definition = filter;
			TextId = filter.TextId;
			List<Cyravex.Product.Dalrilin.Configurator.Facts.Filter.FilterValue> filterValues = GetFilterValues(filter);
			// Updater puts the new FilterValue into an item UpdateCollection keeps, and Factory
			// wraps a value for which a new item is needed.
			CollectionUpdater.UpdateCollection(Values, filterValues, Updater, Factory);
			// SelectedValue, OnlyOneOption and IsEnabled depend on the refreshed Values and the
			// manager, so they are announced after the merge.
			OnPropertyChanged("SelectedValue");
			OnPropertyChanged("OnlyOneOption");
			OnPropertyChanged("IsEnabled");
			ClearSelectionCommand.RaiseCanExecuteChanged();
		}

		private List<Cyravex.Product.Dalrilin.Configurator.Facts.Filter.FilterValue> GetFilterValues(FilterDefinition definition)
		{
			return DalrilinConfiguratorHelper.GetControlSupplyVoltageTypeFilters(definition, _manager, from x in _manager.GetMainModuleFilterValues(definition)
				orderby x
				select x).ToList();
		}
	}
}
