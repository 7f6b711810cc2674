/*
 * Ties a panel accessory's selection to its quantity: selecting sets the item's count to one,
 * deselecting sets it to zero.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.ViewModels;

internal sealed class PanelAccessoryViewModel(ILocalizationService localizationService, ArticleListItem item) : ArticleListItemViewModel(localizationService, item)
{
	public override bool IsSelected
	{
		get => this.ListItem.IsSelected;
		set
		{
			// Repeating the current state returns early, leaving any existing count untouched.
			if (this.IsSelected == value)
				return;

			this.ListItem.IsSelected = value;
			this.ListItem.Count = value ? 1 : 0;
		}
	}
}
