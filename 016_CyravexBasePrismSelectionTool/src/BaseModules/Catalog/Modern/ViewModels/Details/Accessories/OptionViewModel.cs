/*
 * View model for one accessory option that exposes its numeric range, its graphic and its list of
 * selectable values, and writes user changes back to the accessory type item. The constructor
 * builds the value list before it derives the current value, because the current value is looked
 * up among those list entries. Setting Value pushes the change into the business model before it
 * notifies bindings. Refresh rebuilds both the list and the current value from the business
 * object.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Accessories
{
	using Cyravex.Graph;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Linq;
	using Business.Model;
	using Collections;
	using ServiceLocation;
	using Base.Services;
	using Base.ValueObjects.ModuleAccessories;

	[DebuggerDisplay("Name={Name}, OptionType={OptionType}, IsActiv={IsActiv}, IsVisible={IsVisible}")]
	internal class OptionViewModel : AccessoryItemViewModel
	{
		#region Fields

		private readonly IConfigurationWizardService _configurationWizardService;
		private object _value;
		private ObservableCollection<OptionValueViewModel> _optionValues = new ObservableCollection<OptionValueViewModel>();

		#endregion Fields

		#region Constructors

		public OptionViewModel(IBusinessObject option, AccessoryTypeItem accessoryTypeItem)
			: base(option, accessoryTypeItem)
		{
			_configurationWizardService = ServiceLocator.Current.GetInstance<IConfigurationWizardService>();
			DefineOptionValues();
			DefineCurrentValue();
		}

		#endregion Constructors

		#region Properties

		public string GraphicContent
		{
			get
			{
				var graphic = AccessoryTypeItem.GetGraphic(AccessoryItem);
				return graphic?.GetPropertyValue<string>("GraphicContent");
			}
		}

		public double MaxValue => AccessoryItem.GetPropertyValue<double>("MaxValue");

		public double MinValue => AccessoryItem.GetPropertyValue<double>("MinValue");

		public string OptionType => _configurationWizardService.GetOptionType(AccessoryItem);

		public ObservableCollection<OptionValueViewModel> OptionValues => _optionValues ??= new ObservableCollection<OptionValueViewModel>();

		public double StepSize => AccessoryItem.GetPropertyValue<double>("StepSize");

		public object Value
		{
			get => _value;
			set
			{
				// Assigning the same reference again skips both the business update and the
				// notification.
				if (_value == value)
				{
					return;
				}

				_value = value;
				ChangedValueInBusinessModel();
				RaisePropertyChanged(nameof(Value));
			}
		}

		#endregion Properties

		#region Methods

		private void ChangedValueInBusinessModel()
		{
			if (AccessoryTypeItem == null)
			{
				return;
			}

			if (AccessoryItem == null)
			{
				return;
			}

			// A list entry selects that option value in the model; any other value is passed
			// unchanged to EditOption.
			if (Value is OptionValueViewModel selectedOptionValue)
			{
				AccessoryTypeItem.SelectOptionValue(AccessoryItem, selectedOptionValue.AccessoryItem);
			}
			else
			{
				AccessoryTypeItem.EditOption(AccessoryItem, Value);
			}
		}

		private void DefineCurrentValue()
		{
			var value = AccessoryItem.GetPropertyValue<object>("Value");
			// A null Value property leaves _value untouched, so during Refresh the previous value
			// is kept.
			if (value == null)
			{
				return;
			}

			// With list entries, the current value is the first entry whose business object is
			// flagged Selected, or null when none is; without entries, the raw Value property is
			// used.
			if (OptionValues.Any())
			{
				var optionValue =
					OptionValues.FirstOrDefault(item => item.AccessoryItem.GetPropertyValue<bool>("Selected"));
				_value = optionValue;
			}
			else
			{
				_value = value;
			}
		}

		private void DefineOptionValues()
		{
			if (AccessoryTypeItem == null)
			{
				return;
			}

			if (AccessoryItem == null)
			{
				return;
			}

			var optionValues = AccessoryTypeItem.GetListValues(AccessoryItem);
			// Each value view model gets this option's type, which decides how its name is built.
			_optionValues = new ObservableCollection<OptionValueViewModel>(optionValues.Select(optionValue =>
			                                                                         new OptionValueViewModel(
				                                                                         optionValue,
				                                                                         AccessoryTypeItem, OptionType)).ToList());
		}

		public override void Dispose()
		{
			base.Dispose();
			// Each value view model is disposed before the collection is emptied.
			OptionValues.ForEach(value => value.Dispose());
			_optionValues.Clear();
		}

		public override void Refresh()
		{
			base.Refresh();
			// The list is rebuilt before the current value is derived, so the selected entry is
			// found among the new view models.
			DefineOptionValues();
			DefineCurrentValue();
			RaisePropertyChanged(nameof(Value));
		}

		#endregion Methods
	}
}
