/*
 * Builds a text identifier for a graph element from its TextId property, qualified by a prefix
 * when one is given.
 */
using Cyravex.Graph;

namespace Cyravex.Base.Services
{
    public class NormalizedTextService : INormalizedTextService
    {
        public const string PropertyKeyTextId = "TextId";
        public const string BaseCatTextId = "ConfigurationWizard";

        public string GetCatTextId(string prefix, IGraphElement? graphElement, string postfix)
        {
            if (graphElement == null) return string.Empty;

            var textValue = graphElement.GetProperty(PropertyKeyTextId);
            var textId = textValue == null ? string.Empty : textValue.ToString();

            // With prefix "Step" and TextId "Title" the result is
            // "ConfigurationWizard.Step.Title"; a missing TextId still yields
            // "ConfigurationWizard.Step.".
            if (!string.IsNullOrEmpty(prefix))
            {
                textId = $"{BaseCatTextId}.{prefix}.{textId}";
            }

            return textId;
        }
    }
}
