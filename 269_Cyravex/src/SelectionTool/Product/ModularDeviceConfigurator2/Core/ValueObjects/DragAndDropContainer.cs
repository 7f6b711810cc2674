/*
 * Carries the payload of a drag-and-drop operation: the catalog items being dragged, articles that
 * already exist, and the source kind, which is fixed when the container is constructed. Both
 * collections start empty.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects
{
	public class DragAndDropContainer
	{
		#region Fields

		private IEnumerable<CatalogItem> _catalogItems = new List<CatalogItem>();
		private IEnumerable<Article> _existingArticles = new List<Article>();

		#endregion Fields

		#region Constructors

		public DragAndDropContainer(DragAndDropSource source) => Source = source;

		#endregion Constructors

		#region Properties

		public IEnumerable<CatalogItem> CatalogItems
		{
			get => _catalogItems;
			// Null is replaced with an empty list, so readers can enumerate without a null check.
			set => _catalogItems = value ?? new List<CatalogItem>();
		}

		public IEnumerable<Article> ExistingArticles
		{
			get => _existingArticles;
			set => _existingArticles = value ?? new List<Article>();
		}

		/// <summary>
		/// The setter is private and only the constructor assigns it, so the source cannot change
		/// after creation.
		/// </summary>
		public DragAndDropSource Source { get; private set; }

		#endregion Properties
	}
}
