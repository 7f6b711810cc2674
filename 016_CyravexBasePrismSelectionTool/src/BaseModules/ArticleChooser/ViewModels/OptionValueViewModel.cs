/*
 * Wraps one option value of an accessory option for display. Its text is chosen once at
 * construction by option type: "Article" fills ArticleText from the accessory type item, and any
 * other type fills ListOptionValueText with the localized name. The other text stays null. Visible
 * and Active are asked of the item on every read.
 */
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels
{
	public class OptionValueViewModel : ViewModelBase
	{
		private readonly AccessoryTypeItem _accessoryTypeItem;

		public OptionValueViewModel(AccessoryTypeItem accessoryTypeItem, IBusinessObject optionValue, string? optionType,
			IAccessoryTypeService accessoryTypeService)
		{
			_accessoryTypeItem = accessoryTypeItem;
			OptionValue = optionValue;

			if (optionType == "Article")
			{
				ArticleText = accessoryTypeItem.GetArticleText(optionValue);
			}
			else
			{
				ListOptionValueText = accessoryTypeService.GetLocaleText(optionValue, TextTypes.Name);
			}
		}

		public string? ArticleText { get; private set; }

		public string? ListOptionValueText { get; private set; }

		internal IBusinessObject OptionValue { get; private set; }

		public bool Visible => _accessoryTypeItem.IsVisible(OptionValue);

		public bool Active => _accessoryTypeItem.IsActive(OptionValue);
	}
}
