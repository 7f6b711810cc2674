/*
 * Turns a numeric range filter into bindable bounds, step, decimal places and unit symbol. On each
 * definition update it reads the range from the manager and converts it to the unit of the range
 * minimum. The selected value is not stored here: Value reads and writes the manager's selection
 * each time, and zero or below means no selection.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.ViewModels
{
	internal class RangeFilterViewModel : FilterViewModelBase
	{
		private const int RoundAfterXDigits = 12;

		private readonly IManager _manager;

		private int _decimalPlaces;

		private double _max;

		private double _min;

		private double _stepSize;

		private string _textId;

		private Unit _unit;

		private string _unitSymbol;

		public RangeFilterViewModel(IManager manager, FilterDefinition definition)
			: base(definition)
		{
			_manager = manager;
			ClearSelectionCommand = new SynchronousDelegateCommand<object>(ClearSelection, CanClearSelection);
			Init(definition);
		}

		public SynchronousDelegateCommand<object> ClearSelectionCommand { get; }

		public int DecimalPlaces
		{
			get
			{
				return _decimalPlaces;
			}
			private set
			{
				if (_decimalPlaces != value)
				{
					_decimalPlaces = value;
					OnPropertyChanged("DecimalPlaces");
				}
			}
		}

		public bool IsEnabled => _manager.IsEnabled(base.Definition);

		public double Max
		{
			get
			{
				return _max;
			}
			private set
			{
				// Math.Abs(diff) < double.Epsilon holds only for a zero difference, so any change
				// is stored and notified. Min and StepSize use the same test.
				if (!(Math.Abs(_max - value) < double.Epsilon))
				{
					_max = value;
					OnPropertyChanged("Max");
				}
			}
		}

		public double Min
		{
			get
			{
				return _min;
			}
			private set
			{
				if (!(Math.Abs(_min - value) < double.Epsilon))
				{
					_min = value;
					OnPropertyChanged("Min");
				}
			}
		}

		public double StepSize
		{
			get
			{
				return _stepSize;
			}
			private set
			{
				if (!(Math.Abs(_stepSize - value) < double.Epsilon))
				{
					_stepSize = value;
					OnPropertyChanged("StepSize");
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

		public string UnitSymbol
		{
			get
			{
				return _unitSymbol;
			}
			private set
			{
				if (_unitSymbol != value)
				{
					_unitSymbol = value;
					OnPropertyChanged("UnitSymbol");
				}
			}
		}

		public double Value
		{
			get
			{
				IRangeDefinition range = _manager.GetRange(base.Definition);
				Cyravex.Product.Dalrilin.Configurator.Facts.Filter.FilterValue filterValue = _manager.GetSelectedFilterValue(base.Definition);
				if (filterValue == null)
				{
					// No selection reads as 0, which matches the setter, where 0 or below resets
					// the filter.
					return 0.0;
				}
				return range.GetValueFromSelection(filterValue).AsDouble();
			}
			set
			{
				// The input is rounded to 12 decimals and wrapped in the range's unit before the
				// manager maps it to a FilterValue, e.g. 2.5000000000000004 becomes 2.5.
				Cyravex.Product.Dalrilin.Configurator.Facts.Filter.FilterValue valueForSelection = _manager.GetRange(base.Definition).GetValueForSelection(ValueWithUnit.Create(Math.Round(value, 12), _unit));
				if (value <= 0.0)
				{
					_manager.ResetFilter(base.Definition);
				}
				else
				{
					_manager.SelectFilterValue(valueForSelection);
				}
			}
		}

		private bool CanClearSelection(object arg)
		{
			return _manager.IsEnabled(base.Definition);
		}

		private void ClearSelection(object unused)
		{
			_manager.ResetFilter(base.Definition);
			// The setter raises no change notification itself, so Value is announced explicitly
			// after it is set to 0.
			Value = 0.0;
			OnPropertyChanged("Value");
		}

		private static int GetDecimalPlaces(double stepSize)
		{
			for (int i = 0; i < 20; i++)
			{
				// Scales the step by 10^i until it is whole. For 0.25, i = 0 gives 0.25, i = 1
				// gives 2.5 and i = 2 gives 25, so 2 decimals. A step that is not whole for any i
				// below 20 yields 20.
				decimal scaledStep = (decimal)stepSize * (decimal)Math.Pow(10.0, i);
				if (scaledStep == decimal.Round(scaledStep))
				{
					return i;
				}
			}
			return 20;
		}

		private void Init(FilterDefinition definition)
		{
			UpdateDefinition(definition);
		}

		public override void UpdateDefinition(FilterDefinition filter)
		{
			base.Definition = filter;
			TextId = filter.TextId;
			IRangeDefinition range = _manager.GetRange(filter);
			// Min is read without conversion and defines the unit; Max and StepSize are converted
			// to it so all three share one scale.
			_unit = range.Min.Unit;
			UnitSymbol = ((_unit == Unit.Number) ? string.Empty : ("[" + _unit.Symbol + "]"));
			Min = range.Min.AsDouble();
			Max = range.Max.AsUnit(_unit).AsDouble();
			StepSize = range.StepSize.AsUnit(_unit).AsDouble();
			DecimalPlaces = GetDecimalPlaces(StepSize);
			// IsEnabled and the command's CanExecute are both computed from the manager, so both
			// are announced again after the definition changes.
			OnPropertyChanged("IsEnabled");
			ClearSelectionCommand.RaiseCanExecuteChanged();
		}
	}
}
