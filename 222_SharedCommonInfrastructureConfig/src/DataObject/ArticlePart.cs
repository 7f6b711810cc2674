/*
 * Carries a choice's value and its translated article and manufacturer texts; the parameterless
 * constructor leaves all three null for callers that set them directly.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.DataObject
{
    internal class ArticlePart : IArticlePart
    {
        public ArticlePart()
        {
        }

        public ArticlePart(ChoiceDef choice, ITranslationHelper translationHelper)
        {
            // Value is copied unchanged; only the two texts go through the translation helper.
            Value = choice.Value;
            ArticleText = translationHelper.GetText(choice.ArticleText);
            ManufacturerText = translationHelper.GetText(choice.ManufacturerText);
        }
        public string Value { get; set; }
        public string ArticleText { get; set; }
        public string ManufacturerText { get; set; }
    }
}
