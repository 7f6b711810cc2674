namespace Desktop.Converter.UI.Frontend.Common.ViewModels
{
	using System;
	using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
	using Desktop.Common.UI.Frontend;
	using Microsoft.Practices.Prism.Mvvm;

	using global::Desktop.Converter.UI.Backend.Common.Controllers;
	using global::Desktop.Common.UI.Backend.Interfaces;

	/// <summary>
	/// Mirrors the controller's product articles information, which includes the family and article
	/// numbers, and also holds the datasheet link.
	/// </summary>
	public class BaseProductArticlesViewModel : BindableBase, IViewModel
	{
		private readonly BaseProductArticlesController _controller;
		private string _productFamily;
		private IDownloadableDatasheet _downloadableDatasheetLink;
		private ProductArticlesInformation _productArticlesInfo;

		public BaseProductArticlesViewModel(BaseProductArticlesController controller, IDownloadableDatasheet downloadableDatasheetLink)
		{
			_controller = controller;
			DownloadableDatasheetLink = downloadableDatasheetLink;
		}

		private void OnProductArticlesInformationChanged(object sender, EventArgs e)
		{
			// Never true as the code stands, because Initialize and Deinitialize dereference
			// _controller without any check.
			if (_controller == null)
			{
				return;
			}

			ProductFamily = _controller.ProductArticlesInformation.ProductFamily;
			// ProductNumbers is derived from this object but has no setter of its own. Its change
			// notification is raised by the ProductArticlesInfo setter when this is assigned.
			ProductArticlesInfo = _controller.ProductArticlesInformation;
		}

		/// <summary>
		/// Gets the information about the product family
		/// </summary>
		public string ProductFamily
		{
			get
			{
				return _productFamily;
			}

			set
			{
				SetProperty(ref _productFamily, value);
			}
		}

		/// <summary>
		/// Gets the information about the product numbers
		/// </summary>
		public string ProductNumbers
		{
			get
			{
				// Returns null until product article information has arrived from the controller.
				return _productArticlesInfo?.ProductNumbers;
			}
		}

		/// <summary>
		/// Gets the information about product articles
		/// </summary>
		public ProductArticlesInformation ProductArticlesInfo
		{
			get
			{
				return _productArticlesInfo;
			}

			set
			{
				SetProperty(ref _productArticlesInfo, value);
				OnPropertyChanged(nameof(ProductNumbers));
			}
		}

		/// <summary>
		/// Gets the information about the downloadable datasheet link
		/// </summary>
		public IDownloadableDatasheet DownloadableDatasheetLink
		{
			get
			{
				return _downloadableDatasheetLink;
			}

			set
			{
				SetProperty(ref _downloadableDatasheetLink, value);
			}
		}

		public void Deinitialize()
		{
			_controller.ProductArticlesInformationChanged -= OnProductArticlesInformationChanged;
			_controller.Deinitialize();
		}

		public void Initialize()
		{
			_controller.ProductArticlesInformationChanged += OnProductArticlesInformationChanged;
			_controller.Initialize();
		}
	}
}
