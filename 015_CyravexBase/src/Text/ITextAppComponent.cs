using System;
using Cyravex.Text;

namespace Cyravex.Base.Text
{
    /// <summary>
    /// Stellt Zugriff auf Texte bereit.
    /// </summary>
    public interface ITextAppComponent: ITextProvider<string>, IDisposable
    {
        /// <summary>
        /// Beschafft einen Text zur angegebenen Enum.
        /// </summary>
        /// <param name="enumValue">Das Enum.</param>
        /// <param name="splitter">Der Text-Trenner.</param>
        /// <returns>Der enumbasierte Text.</returns>
        string GetText(Enum enumValue, string splitter = "_");
    }
}
