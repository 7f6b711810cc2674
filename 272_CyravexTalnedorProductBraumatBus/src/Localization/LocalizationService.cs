// The implementation of ILocalizationService (missing from the first commit): program texts as the plug-in API makes
// them (the host's texts through its service locator), article texts through the host's translator factory.
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Braumat.Business.Localization
{
    /// <summary>
    /// A text that neither the plug-ins nor the program know reads as its id (ProgramText's fallback), so callers that
    /// show <c>GetProgramText(id).Text</c> always get a string.
    /// </summary>
    public class LocalizationService : ILocalizationService
    {
        private readonly ITranslatorFactory _translatorFactory;

        public LocalizationService(ITranslatorFactory translatorFactory)
        {
            _translatorFactory = translatorFactory;
        }

        public ArticleText GetArticleText(string mlfb) => _translatorFactory.ForArticle(mlfb);

        public ProgramText GetProgramText(string id) => new(id);

        public ProgramText GetProgramText(string id, ProgramTextEffect effect) => new(id, effect);

        public ProgramText GetProgramText(string id, params object[] args) => new(id, args);

        public ProgramText GetProgramText(string id, ProgramTextEffect effect, params object[] args) => new(id, effect, args);
    }
}
