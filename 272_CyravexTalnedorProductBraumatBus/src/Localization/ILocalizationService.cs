using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Braumat.Business.Localization
{
    /// <summary>
    /// Service for getting product texts of this program
    /// </summary>
    public interface ILocalizationService
    {
        /// <summary>
        /// Gets article text from item
        /// </summary>
        /// <returns><see cref="ArticleText"/> object if <paramref name="mlfb"/> was found, otherwise null</returns>
        ArticleText GetArticleText(string mlfb);

        /// <summary>
        /// Gets lng file text from item
        /// </summary>
        /// <returns><see cref="ProgramText"/> object if <paramref name="id"/> was found, otherwise null</returns>
        ProgramText GetProgramText(string id);

        /// <summary>
        /// Gets lng file text from item with effect
        /// </summary>
        /// <returns><see cref="ProgramText"/> object if <paramref name="id"/> was found, otherwise null</returns>
        ProgramText GetProgramText(string id, ProgramTextEffect effect);

        /// <summary>
        /// Gets lng file text from item with arguments
        /// </summary>
        /// <returns><see cref="ProgramText"/> object if <paramref name="id"/> was found, otherwise null</returns>
        ProgramText GetProgramText(string id, params object[] args);

        /// <summary>
        /// Gets lng file text from item with effect and arguments
        /// </summary>
        /// <returns><see cref="ProgramText"/> object if <paramref name="id"/> was found, otherwise null</returns>
        ProgramText GetProgramText(string id, ProgramTextEffect effect, params object[] args);
    }
}
