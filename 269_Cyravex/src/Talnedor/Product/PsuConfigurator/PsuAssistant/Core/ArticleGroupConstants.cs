// ArticleGroupConstants: the article groups of the selectivity modules that the assistant restores from a device.
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core
{
    internal static class ArticleGroupConstants
    {
        public const string SelectivityModule = ArticleProperties.Values.ArticleGroup.SelectivityModule;

        /// <summary>
        /// The DC 48 V selectivity modules (group name as the callers name it; no catalogue constant declares it).
        /// </summary>
        public const string SelectivityModule48V = nameof(SelectivityModule48V);
    }
}
