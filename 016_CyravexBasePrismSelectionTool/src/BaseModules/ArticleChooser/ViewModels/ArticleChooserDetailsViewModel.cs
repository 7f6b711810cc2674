/*
 * Shows the name and description of the article identified by Mlfb, looked up through the product
 * service in the current culture. Both are recomputed on each read, and setting Mlfb raises change
 * notifications for every property derived from it.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels
{
	public class ArticleChooserDetailsViewModel : ViewModelBase
	{
		private readonly ILocaleAppComponent _localeAppComponent;
		private readonly IProductService _productService;

		private string? _mlfb;

		public ArticleChooserDetailsViewModel(IProductService productService, ILocaleAppComponent localeAppComponent)
		{
			_productService = productService;
			_localeAppComponent = localeAppComponent;
		}

		public string? Description
		{
			get
			{
				if (string.IsNullOrEmpty(Mlfb))
				{
					return null;
				}

				// Prefers the "DescriptionSpecific" text. That text is rejected when it is empty
				// or merely repeats the Mlfb, and the default description is fetched instead.
				var exchangeDescription = _productService.GetDescription(Mlfb, _localeAppComponent.CurrentCulture, "DescriptionSpecific");
				if (!string.IsNullOrEmpty(exchangeDescription) && exchangeDescription != Mlfb)
				{
					return exchangeDescription;
				}
				return _productService.GetDescription(Mlfb, _localeAppComponent.CurrentCulture);
			}
		}

		/// <summary>
		/// False when the only description available is the Mlfb itself.
		/// </summary>
		public bool HasDescription => !string.IsNullOrEmpty(Description) && Mlfb != Description;

		public string? Mlfb
		{
			get => _mlfb;
			set
			{
				if (value == _mlfb) return;
				_mlfb = value;
				RaisePropertyChanged(nameof(Mlfb));
				RaisePropertyChanged(nameof(Name));
				RaisePropertyChanged(nameof(Description));
				RaisePropertyChanged(nameof(HasDescription));
			}
		}

		public string? Name => !string.IsNullOrEmpty(Mlfb)
			? _productService.GetArticleText(Mlfb, _localeAppComponent.CurrentCulture)
			: null;
	}
}
