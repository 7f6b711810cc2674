/*
 * Builds an article's search string by lower-casing its localized name, its description and the
 * Mlfb itself and joining them without separators. A query can therefore match across their
 * boundaries; for example, a name ending in "ab" followed by a description starting with "cd"
 * matches "bc".
 */
using System.Runtime.CompilerServices;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Data
{
    internal class SinumerikSearchTextProvider : ISinumerikSearchTextProvider
    {
        private readonly ILocalizationService _localizationService;

        public SinumerikSearchTextProvider(ILocalizationService localizationService)
        {
            _localizationService = localizationService;
        }

        public string GetSearchTexts(string mcu)
        {
            var text = _localizationService.GetArticleText(mcu);
            var name = text.Name.ToLowerInvariant();
            var description = text.Description.ToLowerInvariant();  
            var lowerMcu = mcu.ToLowerInvariant();
            return name + description + lowerMcu;
        }
    }
}
