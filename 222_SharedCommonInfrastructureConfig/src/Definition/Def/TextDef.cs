/*
 * Pairs a resource id with a text; ActualConfigData and ArticlePart pass it to the translation
 * helper.
 */
namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def
{

    public class TextDef
    {

        public string Text { get; }
        public string ResourceId { get; }

        public TextDef(string resourceId, string text)
        {
            Text = text;
            ResourceId = resourceId;
        }
        
    }
}
