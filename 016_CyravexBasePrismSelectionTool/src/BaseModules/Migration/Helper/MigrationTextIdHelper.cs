/*
 * Turns text ids into display strings for migration messages. LocalizedFormattedText looks up the
 * id through the product service and, when the text's braces balance, fills the placeholders from
 * the given objects. TextWithTextIdArticle tries the text provider first and falls back to the
 * product service when the provider returns the id itself. When that text has exactly two
 * placeholders, it fills them with an article's article text and mlfb.
 * TextFromRuleConstraintViolation unpacks a text id and an identifiable from an object array for
 * this second path, and formatting errors are logged, leaving the text unformatted.
 */
using System;
using System.Linq;

using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;

public static class MigrationTextIdHelper
{
    private static string FormatWithArticleTextMlfb(string mlfb, IProductService productService, ILocaleAppComponent localeAppComponent, string localizedText)
    {
        // A null or empty mlfb returns three question marks instead of the text.
        if (string.IsNullOrEmpty(mlfb))
        {
            return "???";
        }

        try
        {
            var articleText = productService.GetArticleText(mlfb, localeAppComponent.CurrentCulture);

            // Placeholder {0} receives the article text and {1} the mlfb, so a text of the form
            // "{0} ({1})" becomes the article text followed by the mlfb in parentheses.
            localizedText = string.Format(localizedText, articleText, mlfb);
        }
        catch (Exception ex)
        {
            // A failure in either the article text lookup or the formatting is logged, and the
            // unformatted text is returned.
            GLog.Warning("MigrationTextIdHelper", ex, localizedText);
        }

        return localizedText;
    }

    public static string LocalizedFormattedText(TextId textId, object[] involvedObjects, ITextProvider<string> textAppComponent)
    {
        // A null id, or a locale component or product service that cannot be resolved, gives an
        // empty string rather than an exception.
        if (textId == null)
        {
            return string.Empty;
        }

        var localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        if (localeAppComponent == null)
        {
            return string.Empty;
        }

        var productService = ServiceLocator.Current.GetInstance<IProductService>();
        if (productService == null)
        {
            return string.Empty;
        }

        var localizedText = productService.GetIdText(textId.Id, textAppComponent.CurrentCulture);

        // Text with no '{', or with unequal counts of '{' and '}', is returned as it is; so is any
        // text when no objects are given.
        if (!StringHasFormatItems(localizedText) || involvedObjects == null)
        {
            return localizedText;
        }

        try
        {
            // A placeholder index beyond the length of involvedObjects throws FormatException,
            // which the catch logs.
            localizedText = string.Format(localizedText, involvedObjects);
        }
        catch (Exception ex)
        {
            GLog.Warning("MigrationTextIdHelper", ex, localizedText);
        }

        return localizedText;
    }

    private static bool StringHasFormatItems(string localizedText)
    {
        // Only counts braces and does not parse them: "a {0} b" counts as formatted, while "{{x}"
        // has two openings and one closing and does not.
        if (!localizedText.Any(ch => ch == '{'))
        {
            return false;
        }

        return localizedText.Count(ch => ch == '{') == localizedText.Count(ch => ch == '}');
    }

    private static bool StringHasTwoFormatItems(string ruleText)
    {
        // Example: "{0} is replaced by {1}" has two of each and passes, while "{0}" and
        // "{0}{1}{2}" do not.
        var countClosing = ruleText.Count(ch => ch == '}');
        var countOpening = ruleText.Count(ch => ch == '{');

        return countClosing == countOpening && countClosing == 2;
    }

    public static string TextFromRuleConstraintViolation(object[] involvedObjects, ITextAppComponent textAppComponent)
    {
        if (involvedObjects == null)
        {
            return string.Empty;
        }

        // The array needs at least two entries, a TextId at index 0 and an identifiable at index
        // 1; a first entry of any other type gives an empty string.
        if (involvedObjects[0] is not TextId textId)
        {
            return string.Empty;
        }

        // 'as' turns a second entry that is not an Identifiable into null, which leads to the
        // question-mark result when the text has two placeholders.
        var identifiable = involvedObjects[1] as Business.SelectionTool.Model.Identifiable;

        return TextWithTextIdArticle(textId, identifiable, textAppComponent);
    }

    public static string TextWithTextIdArticle(TextId textId, Business.SelectionTool.Model.Identifiable identifiable, ITextProvider<string> textAppComponent)
    {
        if (textId == null)
        {
            return string.Empty;
        }

        var localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        if (localeAppComponent == null)
        {
            return string.Empty;
        }

        var productService = ServiceLocator.Current.GetInstance<IProductService>();
        if (productService == null)
        {
            return string.Empty;
        }

        var localizedText = textAppComponent.GetText(textId.Id);
        // A provider result equal to the id is taken to mean no text was found, so the product
        // service is asked using the locale component's culture.
        if (localizedText == textId.Id)
        {
            localizedText = productService.GetIdText(textId.Id, localeAppComponent.CurrentCulture);
        }
        if (StringHasTwoFormatItems(localizedText))
        {
            // Only an Article supplies an mlfb; any other identifiable, or null, gives the
            // question-mark result.
            return FormatWithArticleTextMlfb(((identifiable as Business.SelectionTool.Model.Article)?.Mlfb), productService, localeAppComponent, localizedText);
        }
        return localizedText;
    }
}
