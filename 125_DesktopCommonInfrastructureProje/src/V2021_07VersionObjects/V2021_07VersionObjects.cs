/*
 * Reads article entries from a device and its containers into a list grouped by order number and
 * type with counts, writes such lists back as one article per unit, and deletes article entries.
 * Reading and deleting only consider entries whose "Type" property is "Article". Grouping compares
 * order numbers in the hyphen-free form that ArticleWithQuantityLegacy stores, and the struct
 * re-inserts hyphens when the order number is written back. Y options travel inside the order
 * number string: they are appended when reading and split off again when storing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.Persistence;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_07VersionObjects
{
	public static class ArticleSerializationHelperLegacy
	{
		/// <summary>
		/// Defines some special XML node properties.
		/// </summary>
		public static class GraphPropertyValues
		{
			public const string IsPrimaryArticleTrue = "1";
			public const string IsGearboxArticleTrue = "1";
		}

	   
		/// <summary>
		/// The primary flag is checked first, so an article carrying both flags is classed as
		/// PrimaryProduct; any value other than "1", including a missing one, ends up as
		/// AdditionalProduct.
		/// </summary>
		public static ArticleTypeLegacy GetArticleType(IReadOnlyArticle article)
		{
			var isPrimaryArticle = SerializationHelperCommons.RestoreString(article, "isPrimaryArticle");
			if ("1" == isPrimaryArticle)
			{
				return ArticleTypeLegacy.PrimaryProduct;
			}
			
			var isGearboxArticle = SerializationHelperCommons.RestoreString(article, "isGearboxArticle");
			if ("1" == isGearboxArticle)
			{
				return ArticleTypeLegacy.AdapterGearBox;
			}
			
			return ArticleTypeLegacy.AdditionalProduct;
		}

		/// <summary>
		/// A null device yields an empty list. Device-level articles come first, then each
		/// container's articles in enumeration order. Grouping happens separately for each
		/// ConstructArticle call, so the same order number on the device and in a container gives
		/// two entries.
		/// </summary>
		public static IReadOnlyList<ArticleWithQuantityLegacy> RestoreArticles(IReadOnlyDevice? device)
		{
			var allArticles = new List<ArticleWithQuantityLegacy>();

			if (device is not null)
			{
				allArticles = ConstructArticle(device.GetArticles());

				foreach (var articleContainer in device.GetContainers())
				{
					allArticles.AddRange(RestoreArticlesInArticleContainer(articleContainer));
				}
			}
			
			return allArticles;
		}

		public static IEnumerable<ArticleWithQuantityLegacy> RestoreArticlesInArticleContainer(IReadOnlyArticleContainer? articleContainer)
		{
			var allArticles = new List<ArticleWithQuantityLegacy>();
			
			if (articleContainer is not null)
			{
				allArticles = ConstructArticle(articleContainer.GetArticles());
			}

			return allArticles;
		}

		private static List<ArticleWithQuantityLegacy> ConstructArticle(IEnumerable<IReadOnlyArticle> allArticles)
		{
			var result = new List<ArticleWithQuantityLegacy>();
			foreach (var article in allArticles)
			{
				// Entries whose Type property is not exactly "Article" are skipped and neither
				// counted nor typed.
				if ("Article" != SerializationHelperCommons.RestoreString(article, "Type"))
				{
					continue;
				}

				var type = GetArticleType(article);
				var manufacturerName = SerializationHelperCommons.RestoreString(article, "ManufacturerName");

				// The match is on the form without hyphens, including options, because the struct
				// keeps its order number that way.
				var orderNumber = ExtendOrderNumber(article);
				var storedOrderNumber = ArticleWithQuantityLegacy.RemoveHyphens(orderNumber);
				// Example: two articles "1AB2345-6CD78-9EF0" of the same type; the first is added
				// with quantity 1, and the second matches the stored "1AB23456CD789EF0" and is
				// replaced by an entry with quantity 2.
				if (result.Any(m => m.OrderNumber == storedOrderNumber && type == m.Type))
				{
					var foundArticle = result.First(m => m.OrderNumber == storedOrderNumber && type == m.Type);
					// Removing and re-adding moves the grouped entry to the end of the list; the
					// manufacturer name of the latest duplicate replaces the earlier one.
					result.Remove(foundArticle);
					var newQuantity = foundArticle.Quantity + 1;
					result.Add(new ArticleWithQuantityLegacy(foundArticle.OrderNumberWithSeparators, foundArticle.Type, newQuantity, manufacturerName));
				}
				else
				{
					result.Add(new ArticleWithQuantityLegacy(orderNumber, type, 1, manufacturerName));
				}
			}

			return result;
		}

		/// <summary>
		/// Mlfb is returned as is when there are no extension texts; otherwise a space is appended
		/// and each key/value pair is passed to AppendYOption in dictionary enumeration order.
		/// </summary>
		private static string ExtendOrderNumber(IReadOnlyArticle article)
		{
			var orderNumber = article.Mlfb;
			if (article.ExtensionTexts?.Any() == true)
			{
				orderNumber += " ";
				foreach (var keyValuePair in article.ExtensionTexts)
				{
					orderNumber = ArticleYOptionHelper.AppendYOption(orderNumber, keyValuePair.Key, keyValuePair.Value);
				}
			}

			return orderNumber;
		}

		public static IArticle StoreOneArticleInArticleContainer(IArticleContainer container, ArticleWithQuantityLegacy articleWithQuantity)
		{
			var orderNumberWithoutYOptions = string.Empty;
			var yOptions = new Dictionary<string, string>();
			// The order number is split into its base part, which creates the article, and its Y
			// options, which become the article's ExtensionTexts.
			var canBeParsed = ArticleYOptionHelper.TryParseYOption(articleWithQuantity.OrderNumberWithSeparators, out yOptions, out orderNumberWithoutYOptions);

			var article = container.CreateArticle(orderNumberWithoutYOptions);
			
			article.ExtensionTexts = yOptions;

			if (!string.IsNullOrEmpty(articleWithQuantity.ManufacturerName))
			{
				article.StoreString("ManufacturerName", articleWithQuantity.ManufacturerName);
			}

			// Only primary and gearbox articles get a flag; additional products are stored without
			// one, which GetArticleType reads back as AdditionalProduct.
			if (ArticleTypeLegacy.PrimaryProduct == articleWithQuantity.Type)
			{
				article.StoreString("isPrimaryArticle", ArticleSerializationHelperLegacy.GraphPropertyValues.IsPrimaryArticleTrue);
			}
			else if (ArticleTypeLegacy.AdapterGearBox == articleWithQuantity.Type)
			{
				article.StoreString("isGearboxArticle", ArticleSerializationHelperLegacy.GraphPropertyValues.IsGearboxArticleTrue);
			}

			return article;
		}

		public static void StoreArticlesInArticleContainer(IDevice writableDevice, string containerName, IEnumerable<ArticleWithQuantityLegacy> articlesForProducts)
		{
			// Every container whose ContainerType equals containerName receives the full list, so
			// several matching containers each get their own copy of the articles.
			foreach (var articleContainer in writableDevice.GetContainers())
			{
				if (articleContainer.ContainerType == containerName)
				{
					StoreArticlesInArticleContainer(articleContainer, articlesForProducts);
				}
			}
		}

		public static void StoreArticlesInArticleContainer(IArticleContainer container, IEnumerable<ArticleWithQuantityLegacy> articlesForProducts)
		{
			foreach (var articleWithQuantity in articlesForProducts)
			{
				// A quantity of n creates n separate articles; zero or a negative quantity creates
				// none.
				for (var index = 0; index < articleWithQuantity.Quantity; ++index)
				{
					StoreOneArticleInArticleContainer(container, articleWithQuantity);
				}
			}
		}

		public static void DeleteArticles(IDevice writableDevice)
		{
			// The filtered articles are materialised with ToArray before Remove is called.
			// Device-level articles are deleted first, then each container's.
			writableDevice.Remove(writableDevice.GetArticles().Where(m => "Article" == m.GetProperty("Type")).ToArray());

			foreach (var articleContainer in writableDevice.GetContainers())
			{
				DeleteArticles(articleContainer);
			}
		}

		public static void DeleteArticles(IArticleContainer writableContainer)
		{
			writableContainer.Remove(writableContainer.GetArticles().Where(m => "Article" == m.GetProperty("Type")).ToArray());
		}
	}

	/// <summary>
	/// OrderNumber is held without hyphens, except after a "-Z " marker; OrderNumberWithSeparators
	/// rebuilds the hyphenated form from it.
	/// </summary>
	public struct ArticleWithQuantityLegacy
	{
		public readonly string OrderNumber;
		public readonly int Quantity;
		public readonly ArticleTypeLegacy Type;
		public readonly string ManufacturerName;

		public ArticleWithQuantityLegacy(string orderNumber, ArticleTypeLegacy type, int quantity = 1, string manufacturerName = null)
		{
			OrderNumber = RemoveHyphens(orderNumber);
			Quantity = quantity;
			Type = type;
			ManufacturerName = manufacturerName;
		}

		public string OrderNumberWithSeparators => AddHyphens(OrderNumber);

		/// <summary>
		/// True when the fourth character is ':'; such numbers pass unchanged through both
		/// RemoveHyphens and AddHyphens.
		/// </summary>
		private static bool FromSolutionPartner(string orderNumber)
		{
			if (string.IsNullOrEmpty(orderNumber))
			{
				return false;
			}

			if (orderNumber.Length < 4)
			{
				return false;
			}

			return orderNumber[3] == ':';
		}

		/// <summary>
		/// Entfernt die Bindestriche in der MLFB und gibt einen String ohne Bindestriche zurück
		/// </summary>
		/// <param name="orderNumber">Bestellnummer mit Bindestrichen</param>
		/// <returns>Bestellnummer ohne Bindestriche</returns>
		public static string RemoveHyphens(string orderNumber)
		{
			if (FromSolutionPartner(orderNumber))
			{
				return orderNumber;
			}
			if (orderNumber == null)
			{
				return null;
			}

			// Only the first "-Z " splits the string, and everything from it on is kept as is.
			// Example: "1AB2345-6CD78-9EF0-Z Y01" becomes "1AB23456CD789EF0" plus "-Z Y01".
			var specialIndex = orderNumber.IndexOf("-Z ", StringComparison.InvariantCulture);
			string beforeSpecialOption, specialOption;
			if (-1 == specialIndex)
			{
				beforeSpecialOption = orderNumber;
				specialOption = "";
			}
			else
			{
				beforeSpecialOption = orderNumber.Substring(0, specialIndex);
				specialOption = orderNumber.Substring(specialIndex, orderNumber.Length - specialIndex);
			}

			return beforeSpecialOption.Replace("-", "") + specialOption;
		}

		/// <summary>
		/// Fügt MLFB Bindestriche an richtige Stellen ein
		/// </summary>
		public static string AddHyphens(string orderNumber)
		{
			if (FromSolutionPartner(orderNumber))
			{
				return orderNumber;
			}
			if (orderNumber == null)
			{
				return null;
			}
			
			string mlfbFormat;
			string beforeSpecialOption, specialOption;
			var specialIndex = orderNumber.IndexOf("-Z ", StringComparison.InvariantCulture);
			if (-1 == specialIndex)
			{
				beforeSpecialOption = orderNumber;
				specialOption = "";
			}
			else
			{
				beforeSpecialOption = orderNumber.Substring(0, specialIndex);
				specialOption = orderNumber.Substring(specialIndex, orderNumber.Length - specialIndex);
			}

			// Example: "1AB23456CD789EF0" (16 characters) becomes "1AB2345-6CD78-9EF0". A base of
			// 8 to 12 characters gets one hyphen after the seventh character, and 7 or fewer
			// characters are returned unchanged. The input is expected to be hyphen-free, as
			// OrderNumber is.
			if (beforeSpecialOption.Length > 7)
			{
				mlfbFormat = beforeSpecialOption.Substring(0, 7) + "-";
				if (beforeSpecialOption.Length > 12)
				{
					mlfbFormat += beforeSpecialOption.Substring(7, 5) + "-" + beforeSpecialOption.Substring(12);
				}
				else
				{
					mlfbFormat += beforeSpecialOption.Substring(7);
				}
			}
			else
			{
				mlfbFormat = beforeSpecialOption;
			}

			return mlfbFormat + specialOption;
		}
	}
}
