/*
 * Translates between the additional DQ articles stored on a device and DriveCliqAdditionalArticle
 * objects. GetArticles restores a DriveCliqAdditionalArticlesConfig from the device, flattens the
 * articles of every store and converts each one. SaveArticles restores the same config, hands it
 * one "DriveCliqAdditionalArticles" store built from the given list, and writes only if that
 * produces changes, inside a named SizerCommand that uses the graph's writer for the device.
 * IsCustom decides which of the two lengths the single stored Length field stands for.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.DQ.Infrastructure.Adapter.Interfaces;
using Desktop.DQ.PlugIn.Types.Article;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Article;
using Shared.DQ.DomainModel;
using Siemens.Sizer.Significance;
using Shared.DQ.Infrastructure.Adapter.Interfaces;

namespace Desktop.DQ.PlugIn.Types;

/// <summary>
/// Adapter which provides the additional DQ articles.
/// </summary>
public sealed class AdditionalArticleAdapter : IAdditionalArticleAdapter
{
	private readonly IReadOnlyDevice _device;

	/// <inheritdoc />
	public string Id => _device.Id;

	/// <summary>
	/// Initializes a new instance of the <see cref="AdditionalArticleAdapter"/> class.
	/// </summary>
	/// <param name="device">The DQ master.</param>
	public AdditionalArticleAdapter(IReadOnlyDevice device)
	{
		_device = device;
	}

	/// <inheritdoc />
	public IReadOnlyList<DriveCliqAdditionalArticle> GetArticles()
	{
		var config = new DriveCliqAdditionalArticlesConfig();
		config.Restore(_device);
		// Articles whose properties are not DriveCliqAdditionalArticlesProperties become null in
		// ConvertToAdditionalArticle, and OfType drops them.
		return config.Config.SelectMany(x => x.Articles).Select(ConvertToAdditionalArticle).OfType<DriveCliqAdditionalArticle>().ToArray();
	}

	/// <inheritdoc />
	public void SaveArticles(IReadOnlyList<DriveCliqAdditionalArticle> articles)
	{
		var config = new DriveCliqAdditionalArticlesConfig();
		config.Restore(_device);
		config.CreateChanges([ConvertToArticleStore(articles)]);
		// With no changes, no command is created or executed.
		if (!config.HasChanges)
		{
			return;
		}

		new SizerCommand("ID_Command_SaveDriveCliqAdditionalArticle", graph =>
		{
			var writer = graph.GetWriter(_device);
			// If the graph gives no writer for the device, the command still runs but stores
			// nothing.
			if (writer != null)
			{
				config.StoreChanges(writer);
			}
		}).Execute();
	}

	private static DriveCliqAdditionalArticle? ConvertToAdditionalArticle(ArticleWithProperties article)
	{
		if (article.Properties is not DriveCliqAdditionalArticlesProperties properties)
		{
			return null;
		}

		return new DriveCliqAdditionalArticle(article.OrderNumber, ConvertToArticleData(properties), article.Id)
		{
			CreationTime = properties.CreationTime
		};
	}

	private static DriveCliqAdditionalArticleData ConvertToArticleData(DriveCliqAdditionalArticlesProperties properties)
	{
		// Length goes into the second constructor argument when custom and into the third
		// otherwise, and the other argument gets 0. For example, a custom article with Length 2.5
		// gives (description, 2.5, 0, …), and a non-custom one gives ("", 0, 2.5, …).
		var isCustom = properties.IsCustom;
		return new DriveCliqAdditionalArticleData(
			isCustom ? properties.Description : string.Empty,
			isCustom ? properties.Length : new SZDouble(0),
			isCustom ? new SZDouble(0) : properties.Length,
			properties.Comment,
			isCustom
		);
	}

	private static ArticleStore ConvertToArticleStore(IEnumerable<DriveCliqAdditionalArticle> articles)
	{
		return new ArticleStore("DriveCliqAdditionalArticles")
		{
			Articles = articles.Select(ConvertToArticleWithProperties).ToArray()
		};
	}

	private static ArticleWithProperties ConvertToArticleWithProperties(DriveCliqAdditionalArticle article)
	{
		// This reverses ConvertToArticleData by keeping only the length that matches IsCustom. A
		// non-custom description is stored as null, so only one Length value survives a save and
		// restore.
		var isCustom = article.Data.IsCustom;
		return new ArticleWithProperties(article.OrderNumber, ArticleType.AdditionalProduct, article.Id)
		{
			Properties = new DriveCliqAdditionalArticlesProperties
			{
				CreationTime = article.CreationTime,
				Comment = article.Data.Comment,
				IsCustom = isCustom,
				Description = isCustom ? article.Data.Description : null,
				Length = isCustom ? article.Data.CustomLength : article.Data.ConfiguratorLength
			}
		};
	}
}
