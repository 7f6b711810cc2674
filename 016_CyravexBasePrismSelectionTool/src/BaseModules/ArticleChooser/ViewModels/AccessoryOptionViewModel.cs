/*
 * Presents one accessory option of an AccessoryTypeItem for editing and writes the user's choice
 * back to that item. Display values such as limits, step size, flags, info URL and link text are
 * read from the option's business-object properties on every access. The constructor first builds
 * the OptionValueViewModel list and then derives the current value from that list, and Refresh
 * repeats both steps in the same order. Setting AccessoryValue pushes the value into the item
 * through SelectOptionValue or EditOption, while ClearValueCommand removes it through
 * ClearSelection.
 */
using Cyravex.Graph;
using System.ComponentModel;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels
{
	public class AccessoryOptionViewModel : ViewModelBase
	{
		private readonly IAccessoryTypeService _accessoryTypeService;
		private readonly IConfigurationWizardService _configurationWizardService;
		private readonly ILocaleAppComponent _localeAppComponent;
		private IBusinessObject? _accessoryOption;
		private IEnumerable<OptionValueViewModel> _accessoryOptionValues;
		private AccessoryTypeItem? _accessoryTypeItem;
		private object? _accessoryValue;
		/// <summary>
		/// Placeholder text searched for in InfoUrl. Each occurrence is replaced with the current
		/// culture's two-letter language name, so "help/LanguageCode/page" becomes "help/en/page"
		/// under an English culture.
		/// </summary>
		private const string LanguageCode = "LanguageCode";

		public AccessoryOptionViewModel(AccessoryTypeItem? accessoryTypeItem, IBusinessObject? accessoryOption,
			IAccessoryTypeService accessoryTypeService, IConfigurationWizardService configurationWizardService, ILocaleAppComponent localeAppComponent)
		{
			ClearValueCommand = new DelegateCommand(OnClearValueCommandExecute, OnClearValueCommandCanExecute);

			_accessoryTypeItem = accessoryTypeItem;
			_accessoryOption = accessoryOption;
			_accessoryTypeService = accessoryTypeService;
			_configurationWizardService = configurationWizardService;
			_localeAppComponent = localeAppComponent;

			DefineAccessoryOptionValues();
			DefineCurrentAccessoryValue();
		}

		public string AccessoryDescription => _accessoryTypeService.GetLocaleText(_accessoryOption, TextTypes.Description);

		internal IBusinessObject? AccessoryOption => _accessoryOption;

		public IEnumerable<OptionValueViewModel> AccessoryOptionValues
		{
			get => _accessoryOptionValues;
			set
			{
				_accessoryOptionValues = value;
				RaisePropertyChanged(nameof(AccessoryOptionValues));
			}
		}

		public string AccessoryText => _accessoryTypeService.GetLocaleText(_accessoryOption, TextTypes.Name);

		public object? AccessoryValue
		{
			get => _accessoryValue;
			// Null is ignored, so the value can only be cleared through ClearValueCommand. A
			// non-null value is written to the business model before listeners are notified and
			// before the clear command is re-evaluated.
			set
			{
				if (value == null) return;
				_accessoryValue = value;
				ChangedAccessoryValueInBusinessModel();
				RaisePropertyChanged(nameof(AccessoryValue));
				ClearValueCommand.RaiseCanExecuteChanged();
			}
		}

		public DelegateCommand ClearValueCommand { get; private set; }
		/// <summary>
		/// A new command is created on every read. InfoUrl, with its language placeholder replaced,
		/// is evaluated only when the command runs.
		/// </summary>
		public DelegateCommand OpenHyperlinkCommand => new (() => ProcessHelper.StartProcess(InfoUrl));

		public string? GraphicContent
		{
			get
			{
				// Looks up the graphic attached to this option on the accessory type item. When
				// there is no graphic, the result is null.
				var graphic = _accessoryTypeItem!.GetGraphic(AccessoryOption);
				return graphic?.GetPropertyValue<string>("GraphicContent");
			}
		}

		/// <summary>
		/// The hyperlink is shown only when both a URL and its link text are present.
		/// </summary>
		public bool IsInformationWithHyperLink => !string.IsNullOrEmpty(InfoUrl) && !string.IsNullOrEmpty(UrlText);

		public string? InfoUrl => ReplaceLanguagePlaceholder(_accessoryOption!.GetPropertyValue<string>("InfoUrl"));

		private string? ReplaceLanguagePlaceholder(string? infoUrl)
		{
			if (string.IsNullOrEmpty(infoUrl))
			{
				return null;
			}

			if (!infoUrl.Contains(LanguageCode))
			{
				return infoUrl;
			}

			return infoUrl.Replace(LanguageCode, _localeAppComponent.CurrentCulture.TwoLetterISOLanguageName);
		}

		public string? UrlText => _accessoryOption!.GetPropertyValue<string>("UrlText");

		public bool IsAccessoryOptionActive => _accessoryOption!.GetPropertyValue<bool>("Active");

		public bool IsAccessoryOptionVisible => _accessoryOption!.GetPropertyValue<bool>("Visible");

		public double MaxValue => _accessoryOption!.GetPropertyValue<double>("MaxValue");

		public double MinValue => _accessoryOption!.GetPropertyValue<double>("MinValue");

		public string? OptionType => _configurationWizardService.GetOptionType(_accessoryOption);

		public double StepSize => _accessoryOption!.GetPropertyValue<double>("StepSize");

		private void ChangedAccessoryValueInBusinessModel()
		{
			if (_accessoryTypeItem == null || _accessoryOption == null) return;

			// List-type options hold an OptionValueViewModel, which is written as a selection of
			// its underlying option value. Any other object is passed to EditOption unchanged.
			if (AccessoryValue is OptionValueViewModel valueViewModel)
			{
				_accessoryTypeItem.SelectOptionValue(_accessoryOption, valueViewModel.OptionValue);
			}
			else
			{
				_accessoryTypeItem.EditOption(_accessoryOption, AccessoryValue);
			}
		}

		/// <summary>
		/// Builds the value list from the item's list values for this option. Each entry receives
		/// the option type, which decides whether it shows article text or a localized name. If the
		/// item or the option is missing, the existing list is left as it is.
		/// </summary>
		private void DefineAccessoryOptionValues()
		{
			if (_accessoryTypeItem == null || _accessoryOption == null) return;
			var accessoryOptionValues = _accessoryTypeItem.GetListValues(_accessoryOption);

			AccessoryOptionValues = accessoryOptionValues
				.Select(optionValue => new OptionValueViewModel(
					_accessoryTypeItem, optionValue, OptionType, _accessoryTypeService)).ToList();
		}

		/// <summary>
		/// Must run after DefineAccessoryOptionValues, because it picks its value from that list.
		/// </summary>
		private void DefineCurrentAccessoryValue()
		{
			var value = _accessoryOption!.GetPropertyValue<object>("Value");

			// A null Value property leaves the previously held value untouched, which also applies
			// on Refresh.
			if (value == null) return;

			// For list options, the current value is the entry whose option value has Selected
			// set. If no entry is selected and the option is Required, the first entry is used;
			// otherwise the value becomes null. Options without list values take the raw Value
			// property.
			if (AccessoryOptionValues.Any())
			{
				var selectedValue =
					AccessoryOptionValues.FirstOrDefault(item => item.OptionValue.GetPropertyValue<bool>("Selected"));

				if (selectedValue == null && _accessoryOption.GetPropertyValue<bool>("Required"))
				{
					selectedValue = AccessoryOptionValues.First();
				}

				// Assigns the field rather than the property, so nothing is written back to the
				// business model and no notification is raised here.
				_accessoryValue = selectedValue;
			}
			else
			{
				_accessoryValue = value;
			}

			ClearValueCommand.RaiseCanExecuteChanged();
		}

		public override void Dispose()
		{
			base.Dispose();
			_accessoryTypeItem = null;
			_accessoryOption = null;
			_accessoryValue = null;
			// Going through the property raises a change notification for the cleared list.
			AccessoryOptionValues = null;
		}

		/// <summary>
		/// Disabled after Dispose has cleared the references, and whenever no value is held.
		/// </summary>
		private bool OnClearValueCommandCanExecute()
		{
			return _accessoryTypeItem != null && _accessoryOption != null && AccessoryValue != null;
		}

		private void OnClearValueCommandExecute()
		{
			// Clears the selection in the model, then the local value. The property setter cannot
			// be used here because it ignores null.
			_accessoryTypeItem!.ClearSelection(_accessoryOption!);
			_accessoryValue = null;
			RaisePropertyChanged(nameof(AccessoryValue));
			ClearValueCommand.RaiseCanExecuteChanged();
		}

		public override void Refresh()
		{
			base.Refresh();

			RaisePropertyChanged(nameof(IsAccessoryOptionActive));
			RaisePropertyChanged(nameof(IsAccessoryOptionVisible));
			// The values are rebuilt before the current value is derived again. AccessoryValue is
			// raised explicitly because DefineCurrentAccessoryValue only sets the field.
			DefineAccessoryOptionValues();
			DefineCurrentAccessoryValue();
			RaisePropertyChanged(nameof(AccessoryValue));
			ClearValueCommand.RaiseCanExecuteChanged();
		}
	}
}
