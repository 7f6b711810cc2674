/*
 * Holds the settings a catalog view is opened with: which catalog and root item to show, the edit
 * mode, the navigation bar style, a preselection, accessory inputs, and optional callbacks for
 * business filtering and multiplier requests. The copy constructor lets a caller build a new
 * settings object from an existing one and then change single properties on it.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects
{
	using Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;
	using Cyravex.Business.SelectionTool.Constants;
	using System;
	using System.Collections.Generic;
	using Base.ValueObjects;
	using Business.SelectionTool.Model;
	using Collections.Generic;
	using ICatalog = Business.SelectionTool.Model.ICatalog;

	public class CatalogMetaInfos
	{
		public bool IgnoreSubCatalog { get; set; }

		public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> AccessoriesGraphPathValues { get; set; } =
			new List<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();

		/// <summary>
		/// Has no initializer, so it stays null until it is set.
		/// </summary>
		public List<KeyValuePair<string, object>> AccessoriesInputOptions { get; set; }

		/// <summary>
		/// Takes a sequence of catalog items and returns a sequence; it has no default and stays
		/// null unless assigned.
		/// </summary>
		public Func<IEnumerable<ICatalogItem>, IEnumerable<ICatalogItem>> BusinessFilter { get; set; }

		public ICatalog Catalog { get; set; }

		public CatalogConstants.EditModes EditMode { get; set; }

		/// <summary>
		/// Defaults to the breadcrumb bar.
		/// </summary>
		public CatalogConstants.NavigationBars NavigationBar { get; set; } = CatalogConstants.NavigationBars.BreadCrumb;

		public string PreSelectItem { get; set; }

		/// <summary>
		/// Function to handle the request for Multiplier
		/// </summary>
		public Func<ICatalogItem, Multiplier> RequestMultiplier { get; set; }

		public ICatalogItem RootItem { get; set; }

		/// <summary>
		/// Defaults to true; ShowSmartSorting is the only other flag here that starts true.
		/// </summary>
		public bool UseBusinessInformation { get; set; } = true;

		public bool UseNormalImages { get; set; }

		public bool WithAccessories { get; set; }

		/// <summary>
		/// Shows the smart sorting filter
		/// </summary>
		public bool ShowSmartSorting { get; set; } = true;

		/// <summary>
		/// Preselect Item for Catalog
		/// </summary>
		public IItemSelection Selection { get; set; }

		public bool DisableNavigationToRootParents { get; set; }

		/// <summary>
		/// Reference-type settings are assigned, not cloned, so the copy shares the source's
		/// collections, delegates, catalog and selection objects. A null argument throws
		/// NullReferenceException on the first property read.
		/// </summary>
		public CatalogMetaInfos(CatalogMetaInfos metaInfos)
		{
			IgnoreSubCatalog = metaInfos.IgnoreSubCatalog;
			AccessoriesGraphPathValues = metaInfos.AccessoriesGraphPathValues;
			AccessoriesInputOptions = metaInfos.AccessoriesInputOptions;
			BusinessFilter = metaInfos.BusinessFilter;
			EditMode = metaInfos.EditMode;
			NavigationBar = metaInfos.NavigationBar;
			PreSelectItem = metaInfos.PreSelectItem;
			RequestMultiplier = metaInfos.RequestMultiplier;
			UseBusinessInformation = metaInfos.UseBusinessInformation;
			UseNormalImages = metaInfos.UseNormalImages;
			WithAccessories = metaInfos.WithAccessories;
			Catalog = metaInfos.Catalog;
			ShowSmartSorting = metaInfos.ShowSmartSorting;
			Selection = metaInfos.Selection;
			DisableNavigationToRootParents = metaInfos.DisableNavigationToRootParents;
		}

		public CatalogMetaInfos()
		{
		}
	}
}
