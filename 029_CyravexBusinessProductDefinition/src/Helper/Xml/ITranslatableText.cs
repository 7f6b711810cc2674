using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;

namespace Cyravex.Business.ProductDefinition.Helper.Xml
{
    /// <summary>
    ///     Interface for ProductDefinitionGraph elements, which contain texts with multiple translations
    /// </summary>
    public interface ITranslatableText
    {
        /// <summary>
        /// The only member a caller can set from outside.
        /// </summary>
        string ElementId { get; set; }

        string ElementType { get; }

        IEnumerable<string> Languages { get; }

        /// <summary>
        ///     While this method accepts Culture Codes, newly implemented usages should switch to Language Codes in the
        ///     future!
        /// </summary>
        string GetText(string languageIdentifier);

        IEnumerable<TranslatedTextElement> GetTranslationElements();

        /// <summary>
        ///     While this method accepts Culture Codes, newly implemented usages should switch to Language Codes in the
        ///     future!
        /// </summary>
        bool HasEditedText(string languageIdentifier);

        bool HasEditedTexts();

        void PersistTemporaryTexts();

        /// <summary>
        ///     While this method accepts Culture Codes, newly implemented usages should switch to Language Codes in the
        ///     future!
        /// </summary>
        void SetTemporaryText(string languageIdentifier, string text);
    }
}
