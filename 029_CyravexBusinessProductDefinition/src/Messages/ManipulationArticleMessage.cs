/*
 * Message that pairs a ManipulationModes value, Default unless given, with the articles it
 * concerns. Called with no articles, the params array is empty rather than null.
 */
using System.Collections.Generic;
using Cyravex.Business.ProductDefinition.Model.Article;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class ManipulationArticleMessage
    {
        public ManipulationArticleMessage(ManipulationModes manipulationModes = ManipulationModes.Default, params Article[] articles)
        {
            Articles = articles;
            ManipulationModesAction = manipulationModes;
        }

        public IEnumerable<Article> Articles { get; private set; }
        public ManipulationModes ManipulationModesAction { get; private set; }
    }
}
