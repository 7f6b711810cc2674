using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Product
{
	/// <summary>
	/// Container that contains all projects that are in the library solution
	/// </summary>
	internal class LibraryRootCatalogItem : ICatalogItem
	{
		private readonly CultureInfo _culture;
		private readonly ILibraryService _libraryService;
		private readonly IProductService _productService;

		/// <summary>
		/// Item is a top item of the table
		/// </summary>
		public bool IsTopItem { get; } = true;

		/// <summary>
		/// Id and Mlfb are both fixed to "Library", and the display text is looked up under that
		/// same id in the given culture.
		/// </summary>
		public LibraryRootCatalogItem(IProductService productService, ILibraryService libraryService, CultureInfo culture, string position, ICatalogItem parent)
		{
			_productService = productService;
			_libraryService = libraryService;
			_culture = culture;
			Id = "Library";
			IsSearchable = false;
			Description = null;
			ParentCatalogItem = parent;
			Mlfb = "Library";
			Text = productService.GetIdText("Library", culture, false);
			Position = position;
			// The displayed CatalogItem is built from the already assigned Id and Text, so it must
			// stay after those assignments.
			Item = new CatalogItem(Id, Text, null, "Other", parent, true);

		}

		#region ICatalogItem Members

		public string AdditionalInfoUrl { get; }
		public string CatalogItemType => "Other";
		public string Description { get; }

		public CatalogItemImage Graphic => new CatalogItemImage(Id, ImageTypes.Catalog);

		public string Id { get; }

		/// <summary>
		/// Enumerates children on every read, so each access queries the library service and builds
		/// at least the first child item.
		/// </summary>
		public bool IsEnabled => GetChildren().Any();

		public bool IsFolder => false;

		/// <summary>
		/// Indicates if search is available on this type of item.
		/// </summary>
		public bool IsSearchable { get; }

		/// <summary>
		/// Indicates if smart sorting is available on this type.
		/// </summary>
		public bool IsSmartSortAllowed { get; }

		/// <summary>
		/// Catalog item that was displayed in the catalog itself.
		/// </summary>
		public CatalogItem Item { get; }

		public string Mlfb { get; }
		public ICatalogItem ParentCatalogItem { get; set; }
		public string Position { get; }
		public string SiosId { get; }
		public string Text { get; }
		public CatalogItemImage Thumbnail => new CatalogItemImage(Id, ImageTypes.Catalog);

        /// <summary>
        /// Is "article" type (for product and information)
        /// </summary>
        public bool IsArticle => false;

        /// <summary>
        /// Is "data" (= command) type
        /// </summary>
        public bool IsCommand => false;

        /// <summary>
        /// Is device family type
        /// </summary>
        public bool IsDeviceFamily => false;

        /// <summary>
        /// Is "device type" type
        /// </summary>
        public bool IsDeviceType => false;

        public bool IsFilter => false;

        public bool IsGrouping => false;

        /// <summary>
        /// Gets or sets the IsEnabled text ids.
        /// </summary>
        /// <value>
        /// The IsEnabled text ids.
        /// </value>
        public IEnumerable<string> IsEnabledTextIds { get; set; }

        /// <summary>
        /// Subtype of the article (main device, spare part, accessory)
        /// </summary>
        public string ArticleType => null;

        /// <summary>
        /// Color status of the project.
        /// </summary>
        public string ColorStatus { get; set; }

        /// <summary>
        /// Description text/icon mapping of the color status.
        /// </summary>
        public string ColorStatusText { get; set; }

        /// <summary>
        /// Describing text for tool tips for the user.
        /// </summary>
        public string ColorStatusToolTip { get; set; }

        /// <summary>
        /// The proposed ordering quantity
        /// </summary>
        public int ProposedOrderQuantity { get; set; }

        /// <summary>
        /// Current milestone.
        /// </summary>
		public CatalogItemMilestone Milestone { get; set; }

        #endregion ICatalogItem Members

        public void Create(Project target)
		{
			// The library root only lists existing library content and cannot be created in a
			// project.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Projects are yielded first, then devices, and one counter runs across both lists, so
		/// with two projects and one device the positions are "0", "1" and "2". The sequence is
		/// lazy and queries the library service again each time it is enumerated.
		/// </summary>
		public IEnumerable<ICatalogItem> GetChildren()
		{
			var librarySolution = _libraryService.GetLibrarySolutionGraph();
			// With no library solution graph the root has no children, which also makes IsEnabled
			// false.
			if (librarySolution == null)
			{
				yield break;
			}

			var solution = librarySolution.GetSolution();
			var projects = librarySolution.GetProjects(solution);
			var counter = 0;

			foreach (var project in projects)
			{
				// The position is formatted with the current thread culture, not with _culture.
				yield return new ProjectCatalogItem(_productService, librarySolution, _culture, project, counter.ToString(), this);
				counter++;
			}

			var devices = librarySolution.GetDevices(solution);
			foreach (var device in devices)
			{
				yield return new DeviceCatalogItem(_productService, librarySolution, _culture, device, counter.ToString(), this);
				counter++;
			}
		}
	}
}
