/*
 * Answers three fixed text ids from constants and ignores the culture for them. Every other id
 * goes to the application database service. A database reply equal to the requested id counts as a
 * missing text and comes back as null, so callers must handle null.
 */
using System.Globalization;

using Cyravex.SelectionTool.Platform.Data.DatabaseService;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

public sealed class ApplicationTextAdapterCloud : IApplicationTextAdapter
{
    private readonly IApplicationDatabaseService _databaseService;

    public ApplicationTextAdapterCloud(IApplicationDatabaseService databaseService)
    {
        _databaseService = databaseService;
    }

    public string? Translate(string textId, CultureInfo culture)
    {
        return textId switch
        {
            Texts.SafetyEvaluationSubTitleFormatId => Texts.SafetyEvaluationSubTitleFormat,
            Texts.SafetyArticleTextId => Texts.SafetyArticleText,
            Texts.OtherArticleTextId => Texts.OtherArticleText,
            _ => GetTextFromDatabase(textId, culture)
        };
    }

    private string? GetTextFromDatabase(string textId, CultureInfo culture)
    {
        var applicationText = _databaseService.GetApplicationText(textId, culture);
        // Example: asking for "Foo" and getting "Foo" back yields null; any other reply is
        // returned as is.
        return applicationText == textId ? null : applicationText;
    }

    private static class Texts
    {
        public const string SafetyEvaluationSubTitleFormatId = "SafetyEvaluationSubTitleFormat";
        /// <summary>
        /// Takes four format arguments and spreads them over two lines.
        /// </summary>
        public const string SafetyEvaluationSubTitleFormat = "{0}: {1}\n{2}: {3}";

        public const string SafetyArticleTextId = "SafetyArticleTextId";
        public const string SafetyArticleText = "SafetyArticle";

        public const string OtherArticleTextId = "OtherArticleTextId";
        public const string OtherArticleText = "Other";
    }
}
