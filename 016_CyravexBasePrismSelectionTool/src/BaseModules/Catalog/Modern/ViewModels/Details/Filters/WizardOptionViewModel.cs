/*
 * View model for one configuration wizard option: it reads text, state, numeric range and
 * selection mode from the option business object through the core and the helper, and for list,
 * article and graphic options it builds a list of value view models. The constructor first loads
 * the stored or default value, then builds the value list; for list and article options it then
 * replaces the current value with the selected entry or with the entry that matches the default.
 * Setting Value, or a count change raised by an entry, runs UpdateOption. UpdateOption edits the
 * option through the core according to its type and selection mode, then raises an option-changed
 * notification.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters
{
	using Cyravex.Windows.Prism;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Linq;
	using Base.Services;
	using Business.Model;
	using Helper;
	using ValueObjects;
	using Collections;
	using Collections.Generic;
	using Graph;
	using Windows.Prism;

	[DebuggerDisplay("Option: Text={Text}, IsActiv={IsActiv}, IsActiv={IsVisible}")]
	internal class WizardOptionViewModel : ViewModelBase
	{
		#region Fields

		/// <summary>
		/// IconType returns this for options that are not icon-selection options.
		/// </summary>
		private const string DefaultIconType = "None";
		/// <summary>
		/// These text keys are looked up by StateText for the required-and-empty, required-and-set
		/// and not-required cases.
		/// </summary>
		private const string OptionRequiredWithoutValue = "ConfigurationWizard_Option_Required_WithoutValue";
		private const string OptionRequiredValue = "ConfigurationWizard_Option_Required_WithValue";
		private const string OptionNotRequired = "ConfigurationWizard_Option_NotRequired";
		private readonly ConfigurationWizardCore _core;
		private object _oldValue;
		internal IBusinessObject Option;
		private ObservableCollection<WizardOptionValueViewModel> _optionValues;
		private object _value;

		#endregion Fields

		#region Constructors

		public WizardOptionViewModel(IBusinessObject option, ConfigurationWizardCore core)
		{
			Option = option;
			_core = core;
			Init();
			ManageMultiOption();
		}

		#endregion Constructors

		#region Properties

		public string Description => _core.GetText(Option, TextTypes.Description);

		public string GraphicContent => _core.GetProperty(Option, "GraphicContent")?.ToString();

		public string IconType
		{
			get
			{
				if (!_core.IsOptionType(Option, OptionTypes.IconSelection))
				{
					return DefaultIconType;
				}

				return ConfigurationWizardHelper.GetIconType(Option);
			}
		}

		public bool IsActiv => ConfigurationWizardHelper.GetActivStatus(Option);

		public bool IsVisible => ConfigurationWizardHelper.GetVisibleStatus(Option);

		/// <summary>
		/// Non-numeric options report 0 here, as they do for Min and StepSize.
		/// </summary>
		public double Max
		{
			get
			{
				return _core.IsOptionType(Option, OptionTypes.Numeric)
					       ? ConfigurationWizardHelper.PropertyDoubleValue(Option, "MaxValue")
					       : 0;
			}
		}

		public double Min
		{
			get
			{
				return _core.IsOptionType(Option, OptionTypes.Numeric)
					       ? ConfigurationWizardHelper.PropertyDoubleValue(Option, "MinValue")
					       : 0;
			}
		}

		public ObservableCollection<WizardOptionValueViewModel> OptionValues => _optionValues ??= new ObservableCollection<WizardOptionValueViewModel>();

		public string SelectionMode
		{
			get
			{
				var articleSelection = _core.IsOptionType(Option, OptionTypes.ArticleSelection);
				var listSelection = _core.IsOptionType(Option, OptionTypes.ListSelection);
				// Only article and list options have a selection mode; any other type yields null,
				// which makes ChangeArticleOptions and ChangeListOptions throw if they are
				// reached.
				return articleSelection || listSelection ? ConfigurationWizardHelper.GetSelectionMode(Option) : null;
			}
		}

		public string State => ConfigurationWizardHelper.GetStatus(Option);

		public string StateText
		{
			get
			{
				var required = ConfigurationWizardHelper.PropertyBoolValue(Option, "Required");
				var value = ConfigurationWizardHelper.PropertyStringValue(Option, "Value");
				var stateText = string.Empty;
				// Example: Required true with an empty Value gives the without-value text;
				// Required true with any non-empty Value gives the with-value text; Required false
				// gives the not-required text whatever the value.
				if (required && string.IsNullOrEmpty(value))
				{
					stateText = _core.GetText(OptionRequiredWithoutValue, TextTypes.StateText);
				}
				else if (required && !string.IsNullOrEmpty(value))
				{
					stateText = _core.GetText(OptionRequiredValue, TextTypes.StateText);
				}
				else if (!required)
				{
					stateText = _core.GetText(OptionNotRequired, TextTypes.StateText);
				}

				return stateText;
			}
		}

		public double StepSize
		{
			get
			{
				return _core.IsOptionType(Option, OptionTypes.Numeric)
					       ? ConfigurationWizardHelper.PropertyDoubleValue(Option, "StepSize")
					       : 0;
			}
		}

		public string Text => _core.GetText(Option, TextTypes.Value);

		public string Type => _core.GetProperty(Option, "OptionType")?.ToString();

		public object Value
		{
			get => _value;
			set
			{
				// No equality check is made, so every assignment, even of the same object, edits
				// the option and raises a notification.
				_value = value;
				UpdateOption(_value);
				RaisePropertyChanged(nameof(Value));
			}
		}

		#endregion Properties

		#region Methods

		private void ChangeArticleOptions(WizardOptionViewModel option, WizardOptionValueViewModel articleValue)
		{
		    ArgumentNullException.ThrowIfNull(option);
		    ArgumentNullException.ThrowIfNull(articleValue);
			// The count sent to the core depends on the selection mode. SingleCount sends 1 for a
			// selected entry with Count 0 and 3 for one with Count 3. Single sends 1 when the
			// entry is selected, but 0 for the empty entry with a null OptionValue. MultiCount
			// sends Count even when unselected. Multi sends 1 or 0.
			var optionCount = 0;
			switch (option.SelectionMode)
			{
				case "Single":
					if (articleValue.IsSelected)
					{
						optionCount = 1;
					}

					if (articleValue.OptionValue == null)
					{
						optionCount = 0;
					}

					break;
				case "SingleCount":
					if (articleValue.IsSelected)
					{
						optionCount = articleValue.Count == 0 ? 1 : articleValue.Count;
					}

					break;
				case "MultiCount":
					optionCount = articleValue.Count;
					break;
				case "Multi":
					optionCount = articleValue.IsSelected ? 1 : 0;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(SelectionMode), option.SelectionMode,
					                                      "Unknown selection mode for changing of article option (VALUE: " +
					                                      option.SelectionMode + ")");
			}

			_core.EditOption(Option, articleValue.OptionValue, articleValue.IsSelected, optionCount);
		}

		private void ChangeGraphicOptions(WizardOptionViewModel option, WizardOptionValueViewModel graphicValue)
		{
		    ArgumentNullException.ThrowIfNull(option);
		    ArgumentNullException.ThrowIfNull(graphicValue);
			// Deselecting a graphic value is not forwarded; only a selected value edits the
			// option.
			if (!graphicValue.IsSelected)
			{
				return;
			}

			_core.EditOption(option.Option, graphicValue.OptionValue, graphicValue.IsSelected);
		}

		private void ChangeListOptions(WizardOptionViewModel option, WizardOptionValueViewModel listValue)
		{
		    ArgumentNullException.ThrowIfNull(option);
		    ArgumentNullException.ThrowIfNull(listValue);
			// In Single mode only a selected entry is forwarded; Multi forwards selection and
			// deselection alike.
			switch (option.SelectionMode)
			{
				case "Single":
					if (listValue.IsSelected)
					{
						_core.EditOption(option.Option, listValue.OptionValue, listValue.IsSelected);
					}

					break;
				case "Multi":
					_core.EditOption(option.Option, listValue.OptionValue, listValue.IsSelected);
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(SelectionMode), option.SelectionMode,
					                                      "Unknown selection mode for changing of list option (VALUE: " +
					                                      option.SelectionMode + ")");
			}
		}

		private void CheckSingeCount()
		{
			// For SingleCount options this passes the count of the first entry with a nonzero
			// count to ChangedValueCountWithoutEvents on every entry; if all counts are zero,
			// nothing is called.
			if (("SingleCount" != SelectionMode) || !OptionValues.Any())
			{
				return;
			}

			var maxCountValue = OptionValues.FirstOrDefault(value => value.Count != 0);
			if (maxCountValue != null)
			{
				OptionValues.ForEach(value => value.ChangedValueCountWithoutEvents(maxCountValue.Count));
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			// Each entry's CountChanged handler is removed before the entry is disposed, so the
			// entries keep no reference back to this view model.
			OptionValues.ForEach(
			                     value =>
			                     {
				                     value.CountChanged -= OnOptionValueCountChanged;
				                     value.Dispose();
			                     });
			_optionValues.Clear();
			Option = null;
			_oldValue = null;
			_value = null;
		}

		private void Init()
		{
			var optionValue = ConfigurationWizardHelper.GetOptionValue(Option);
			// The stored value is used when it is non-empty and the default otherwise; _oldValue
			// and _value start equal.
			if (string.IsNullOrEmpty(optionValue))
			{
				_oldValue = ConfigurationWizardHelper.GetOptionDefaultValue(Option);
				_value = _oldValue;
				return;
			}

			_oldValue = optionValue;
			_value = _oldValue;
		}

		private void ManageMultiOption()
		{
			var articleSelection = _core.IsOptionType(Option, OptionTypes.ArticleSelection);
			var listSelection = _core.IsOptionType(Option, OptionTypes.ListSelection);
			var graphicSelection = _core.IsOptionType(Option, OptionTypes.GraphicSelection);

			var optionDefaultValue = _core.GetDefaultValue(Option);
			if (!listSelection && !articleSelection && !graphicSelection)
			{
				return;
			}

			var options = new List<WizardOptionValueViewModel>();
			// Article and list options that allow an empty item get a leading entry with a null
			// option value and an initial selection state of false.
			if ((articleSelection || listSelection) &&
			    ConfigurationWizardHelper.PropertyBoolValue(Option, "AllowEmptyItem"))
			{
				options.Add(new WizardOptionValueViewModel(this, Option, null, _core, false));
			}

			options.AddRange(_core.GetOptionValues(Option)
			                      .Select(optionValue => new WizardOptionValueViewModel(this, Option, optionValue, _core,
			                                                                            _core.GetSelectionState(Option,
				                                                                             optionValue))));

			// Every entry, including the empty one, reports its count changes to this view model.
			options.ForEach(value => value.CountChanged += OnOptionValueCountChanged);
			OptionValues.AddRange(options);
			CheckSingeCount();
			if (articleSelection || listSelection)
			{
				// If no entry is selected, the entry whose OptionValue equals the default becomes
				// the value; if none matches, the value is null and the one loaded in Init is
				// dropped. Graphic options keep the value from Init.
				_value = OptionValues.FirstOrDefault(item => item.IsSelected) ??
				         OptionValues.FirstOrDefault(item => item.OptionValue == optionDefaultValue);
			}
		}

		private void OnOptionValueCountChanged(WizardOptionValueViewModel optionValue)
		{
		    ArgumentNullException.ThrowIfNull(optionValue);
			// An entry that is already the value is applied again without a Value change
			// notification; any other entry becomes the value through the setter, which also
			// updates the option.
			if (optionValue == Value)
			{
				UpdateOption(optionValue);
				return;
			}

			Value = optionValue;
		}

		protected virtual void UpdateOption(object newValue)
		{
			// After disposal, or once Option has been cleared as Dispose does, no edit is made and
			// no change is raised.
			if (IsDisposed)
			{
				return;
			}

			if (Option == null)
			{
				return;
			}

			if (newValue is WizardOptionValueViewModel viewModel)
			{
				// The entry is marked selected before dispatch, so the Change methods see
				// IsSelected as true; a Multi list entry reaching this point is therefore always
				// forwarded as a selection.
				viewModel.IsSelected = true;
				if (_core.IsOptionType(Option, OptionTypes.ListSelection))
				{
					ChangeListOptions(this, viewModel);
				}
				else if (_core.IsOptionType(Option, OptionTypes.ArticleSelection))
				{
					ChangeArticleOptions(this, viewModel);
				}
				else if (_core.IsOptionType(Option, OptionTypes.GraphicSelection))
				{
					ChangeGraphicOptions(this, viewModel);
				}
				else
				{
					// An entry for an option that is none of the three selection types throws.
					throw new ArgumentOutOfRangeException(nameof(Option.Type), Option.Type,
					                                      "Unknown type of option (VALUE: " + Option.Type + ")");
				}
			}
			else
			{
				// Values that are not entries, including null, go to EditOption with a null option
				// value.
				_core.EditOption(Option, null, newValue);
			}

			// This is raised after each edit that does not throw.
			_core.RaiseOptionChanged(this);
		}

		#endregion Methods
	}
}
