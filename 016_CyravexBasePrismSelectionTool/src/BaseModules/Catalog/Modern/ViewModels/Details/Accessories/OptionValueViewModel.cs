/*
 * View model for one selectable value of an accessory option; it keeps the base behaviour and
 * changes only how the display name is built.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Accessories
{
    using Business.Model;
    using Base.ValueObjects.ModuleAccessories;

	internal class OptionValueViewModel : AccessoryItemViewModel
	{
		#region Fields

		private readonly string _parentOptionType;

		#endregion Fields

		#region Constructors

		public OptionValueViewModel(IBusinessObject optionValue, AccessoryTypeItem accessoryTypeItem, string parentOptionType)
			: base(optionValue, accessoryTypeItem)
		{
			_parentOptionType = parentOptionType;
		}

		#endregion Constructors

		#region Properties

		public override string Name
		{
			get
			{
				// Values under an option whose type is "Article" take the article text; any other
				// option type uses the localized value text.
				return _parentOptionType == "Article"
					       ? AccessoryTypeItem.GetArticleText(AccessoryItem)
						   : AccessoryTypeService.GetLocaleText(AccessoryItem, Base.Services.TextTypes.Value);
			}
		}

		#endregion Properties
	}
}
