namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects
{
	using System;
	using System.Collections.Generic;
	using Business.SelectionTool.Model;
	using Collections.Generic;

	public class CatalogResult
	{
		public IEnumerable<ICatalogItem> Accessories { get; internal set; } = new List<ICatalogItem>();

		public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> AccessoriesGraphPathValues { get; internal set; } =
				new List<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();

		/// <summary>
		/// Gets a function to activate the given filter and trigger a recalculation with the changed filter.
		/// </summary>
		public Action CreationByFilter { get; internal set; }

		public ICatalogItem FinalCatalogItem { get; internal set; }

		public Multiplier Multiplier { get; internal set; } = new Multiplier();

		public CatalogResult()
		{
		}
	}
}
