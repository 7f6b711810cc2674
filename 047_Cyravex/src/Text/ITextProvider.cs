using System;

using System.Globalization;

namespace Cyravex.Text
{
    /// <summary>
    /// Defines a CulturalInfo-Dependent text provider that provides localized texts.
    /// </summary>
    /// <typeparam name="T">The type of the id of the text representation.</typeparam>
    public interface ITextProvider<in T> : IDisposable
    {
        /// <summary>
        /// Gets the current culture.
        /// </summary>
        CultureInfo CurrentCulture { get; }


        /// <summary>
        /// Gets a regular text.
        /// </summary>
        /// <param name="id">The text's id by reference.</param>
        /// <returns>Returns the text.</returns>
        string GetText(T id);


        /// <summary>
        /// Gets a localized preview text.
        /// </summary>
        /// <param name="id">The text's id by reference.</param>
        /// <returns>Returns the preview text.</returns>
        string GetTextPreview(T id);


        /// <summary>
        /// Occurs when culture has been changed.
        /// </summary>
        event Action<CultureInfo> TextChanged;
    }
}
