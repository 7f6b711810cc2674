/*
 * Converts articles with quantity between the domain form and the persisted form. On the way to
 * storage, a Siemens-style order number is split into a base number and a dictionary of Y options.
 * On the way back, each stored option is appended to the order number as " {key:value}".
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Shared.Common.DomainModel.Commons;

namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

public static class ArticleWithQuantityMapper
{
    public static PersistedArticleWithQuantity ToPersisted(this ArticleWithQuantity article)
    {
        string orderNumber = article.OrderNumber;
        IReadOnlyDictionary<string, string> yOptions = new Dictionary<string, string>();
        // Articles that are not Siemens-style keep their OrderNumber unchanged and store an empty
        // option dictionary.
        if (article.IsSiemensStyle)
        {
            // The bool result is not checked, and orderNumber takes whatever the out parameter
            // assigns.
            ArticleYOptionHelper.TryParseYOption(article.OrderNumberWithSeparators, out var yDictionary, out orderNumber);
            yOptions = yDictionary;
        }
        return new PersistedArticleWithQuantity(orderNumber, yOptions, article.Type.ToPersisted(), article.Quantity, article.ManufacturerName);
    }

    public static ArticleWithQuantity ToDomain(this PersistedArticleWithQuantity persistedArticle)
    {
        var orderNumber = persistedArticle.OrderNumber;
        foreach (var extensionText in persistedArticle.ExtensionTexts)
        {
            orderNumber = AppendExtensionText(orderNumber, extensionText);
        }
        return new ArticleWithQuantity(orderNumber, persistedArticle.Type.ToDomain(), persistedArticle.Quantity, persistedArticle.ManufacturerName);
    }

    internal static string AppendExtensionText(string orderNumber, KeyValuePair<string, string> extensionText)
    {
        var builder = new StringBuilder(orderNumber);
        // The doubled braces produce literal braces, so number "A" with key "Z" and value "1"
        // becomes "A {Z:1}".
        builder.Append($" {{{extensionText.Key}:{extensionText.Value}}}");
        return builder.ToString();
    }
}
