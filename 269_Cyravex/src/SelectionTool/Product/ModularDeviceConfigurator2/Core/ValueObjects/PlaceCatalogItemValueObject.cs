/*
 * Carries one catalog article for placement, together with its accessory numbers, a multiplier and
 * a property dictionary. The article's number and type are read through from the article itself.
 */
using System.Collections.Generic;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;

public class PlaceCatalogItemValueObject
{
	public PlaceCatalogItemValueObject(CatalogItem article, IEnumerable<string> accessoryMlfbs, int articleMultiplier,
		Dictionary<string, string> properties)
	{
		Article = article;
		// Null accessories become an empty list, so callers can enumerate without a null check.
		// Properties is kept as passed and may be null.
		AccessoryMlfbs = accessoryMlfbs ?? new List<string>();
		ArticleMultiplier = articleMultiplier;
		Properties = properties;
	}

	public AccessoriesSelectionItem AccessoriesSelection { get; set; }
	public IEnumerable<string> AccessoryMlfbs { get; private set; }

	public CatalogItem Article { get; }
	/// <summary>
	/// Reading this with a null Article throws.
	/// </summary>
	public string ArticleMlfb => Article.Mlfb;
	public int ArticleMultiplier { get; private set; }
	public string ArticleType => Article.ArticleType;
	public Dictionary<string, string> Properties { get; }
}
