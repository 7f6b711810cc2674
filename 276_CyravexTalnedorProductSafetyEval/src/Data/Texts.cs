/*
 * Pairs text ids with literal texts; the subtitle format takes four string.Format arguments, shown
 * as two "label: value" lines.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data
{
    public static class Texts
    {
        public const string SafetyEvaluationSubTitleFormatId = nameof(SafetyEvaluationSubTitleFormat);
        public const string SafetyEvaluationSubTitleFormat = "{0}: {1}\n{2}: {3}";        

        /// <summary>
        /// nameof names this constant itself, so the id string is "SafetyArticleTextId".
        /// </summary>
        public const string SafetyArticleTextId = nameof(SafetyArticleTextId);
        public const string SafetyArticleText = "SafetyArticle";

        public const string OtherArticleTextId = nameof(OtherArticleTextId);
        public const string OtherArticleText = "Other";
    }
}
