/*
 * Builds a tree of article items for the overview from the solution graph. An article item
 * recursively adds one child per direct Article child of that article. A slot item adds the module
 * plugged into the slot as its only child, or no child if the slot is empty. The whole tree is
 * built eagerly during construction. Prices are set afterwards through UpdatePrice, which raises
 * change notifications for both price properties.
 */
namespace Cyravex.Talnedor.Product.Sidoor.Overview.ViewModels
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Cyravex.Base.SelectionTool.Globalization;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Collections;
    using Cyravex.Talnedor.Product.Sidoor.Core;
    using Cyravex.Windows.Prism;

    internal class ItemViewModel : ViewModelBase
	{
		/// <summary>
		/// Shared by every item in the tree; each child receives the same container.
		/// </summary>
		private readonly IServiceContainer _services;
		/// <summary>
		/// Set only by the slot constructor; it stays null for article items.
		/// </summary>
		private readonly Slot _componentSlot;
		/// <summary>
		/// Set only by the article constructor; it stays null for slot items, so Articlenumber is
		/// null and IsEmpty is true for them.
		/// </summary>
		private readonly Article _article;

        public ObservableCollection<ItemViewModel> Children { get; } = new ObservableCollection<ItemViewModel>();

        public ItemViewModel(Article article, IServiceContainer services)
		{
			_services = services;
			_article = article;
			// CreateSubItems is a lazy iterator, so the children (and their own children) are only
			// built when Add enumerates it on the next line.
			var subItems = CreateSubItems(article);
            Add(subItems);
		}

		public ItemViewModel(Slot componentSlot, IServiceContainer services)
		{
			_services = services;
			_componentSlot = componentSlot;
			// _componentSlot and _services must already be assigned here, because CreateSubItem
			// reads both immediately.
			var itemViewModel = CreateSubItem();
			Add(itemViewModel.Yield());
		}

		public string ArticlePrice { get; private set; }

		public PriceMode? PriceMode { get; private set; }

		public string Articlenumber => _article?.Mlfb;

		/// <summary>
		/// For an article item the slot is null, and interpolating null gives an empty string, so
		/// the result is "Sidoor.Type." with nothing after the dot.
		/// </summary>
		public string ComponentSlotType => $"Sidoor.Type.{_componentSlot?.Name}";

		public bool IsEmpty => string.IsNullOrEmpty(Articlenumber);

        private void Add(IEnumerable<ItemViewModel> subItems)
        {
            // Skips the null that CreateSubItem returns for an empty slot, so such a slot ends up
            // with no children rather than a null entry.
            foreach (var item in subItems.Where(item => item != null))
            {
                Children.Add(item);
            }
        }

		private ItemViewModel CreateSubItem()
		{
			var pluggedModule = _componentSlot.PluggedModule(_services.SolutionGraph);
			if (null == pluggedModule)
			{
				// No module is plugged into this slot.
				return null;
			}
			return new ItemViewModel(pluggedModule, _services);
		}

		private IEnumerable<ItemViewModel> CreateSubItems(Identifiable parent)
		{
			var articles = _services.SolutionGraph.GetDirectChildren<Article>(parent);
			foreach (var article in articles)
			{
				var itemViewModel = new ItemViewModel(article, _services);
				yield return itemViewModel;
			}
		}

		public void UpdatePrice(CommercialData commercialData)
		{
			if (commercialData == null)
			{
				ArticlePrice = null;
				PriceMode = null;
			}
			else
			{
				// A price that may not be shown (price on request) shows the on-request text instead.
				ArticlePrice = commercialData.ShowPrice
					? CurrencyHelper.GetDisplayedPrize(commercialData.Currency, commercialData.GetPrice(1))
					: _services.TextProvider.GetText("Order.MasterView.PrizeOnRequest");

				PriceMode = commercialData.PriceMode;
			}
			// Raised in both branches, so bindings also refresh when the price is cleared with a
			// null argument.
			OnPropertyChanged(nameof(ArticlePrice));
			OnPropertyChanged(nameof(PriceMode));
		}

	}
}
