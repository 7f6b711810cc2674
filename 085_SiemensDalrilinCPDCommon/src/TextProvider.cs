/*
 * Looks up localized strings by text id from the resource manager and fills in placeholders.
 * Parameters are either passed explicitly or appended to the id after '|' separators. The instance
 * GetText takes the culture from the culture provider when one is present and otherwise uses the
 * current thread culture. Tst texts and article names or descriptions come from the translator
 * factory, falling back to the given id or article number when nothing is found.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
namespace Siemens.Dalrilin.CPD.Common
{
    public class TextProvider : ITextProvider
    {
        private readonly ICultureProvider m_CultureProvider;
        private readonly ITranslatorFactory m_TranslatorFactory;
        public TextProvider(ICultureProvider cultureProvider, ITranslatorFactory translatorFactory)
        {
            m_CultureProvider = cultureProvider;
            m_TranslatorFactory = translatorFactory;
        }
        public static string GetText(string textId, CultureInfo culture, params string[] parameter)
        {
            if (textId == null)
            {
                return null;
            }
            string mainTextId = textId;
            string[] translationParams;
            bool hasTranslationParams = false;
            // Explicit parameters win; the id is then not split, so any '|' stays part of the
            // resource key.
            if (parameter != null && parameter.Length > 0)
            {
                translationParams = parameter;
                hasTranslationParams = true;
            }
            else if (textId.Contains('|', StringComparison.InvariantCulture))
            {
                // Example: "Msg|A|B" looks up "Msg" with parameters A and B; "Msg|" yields one
                // empty parameter, so no formatting is attempted.
                string[] splittedParams = textId.Split('|');
                mainTextId = splittedParams[0];
                translationParams = splittedParams.Skip(1).ToArray();
                if (translationParams.Any(p => p.Length > 0))
                {
                    hasTranslationParams = true;
                }
            }
            else
            {
                translationParams = null;
            }
            var translatedText = Strings.ResourceManager.GetString(mainTextId, culture);
            // Texts without '{' are returned unformatted even when parameters are given.
            if (translatedText != null && hasTranslationParams && translatedText.Contains('{', StringComparison.InvariantCulture))
            {
                try
                {
                    translatedText = string.Format(culture, translatedText, translationParams);
                }
                catch (FormatException ex)
                {
                    // On a bad format string or too few parameters, the error is logged and the
                    // unformatted translated text is kept.
                    CPDLogger.Error(ex, $"Formating translated text failed (textId: '{textId}', translatedText: '{translatedText}', paramters: '{string.Join('|', translationParams)}");
                }
            }
            // Missing and whitespace-only resources both become null, giving callers one 'not
            // found' value.
            if (string.IsNullOrWhiteSpace(translatedText))
            {
                translatedText = null;
            }
            return translatedText;
        }
        public string GetText(string textId, params string[] parameter)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            if (m_CultureProvider != null)
            {
                culture = m_CultureProvider.GetCurrentCulture();
            }
            return GetText(textId, culture, parameter);
        }
        public CultureInfo GetCurrentCulture()
        {
            return m_CultureProvider.GetCurrentCulture();
        }
        public string GetTstText(string id)
        {
            // Null or empty ids return an empty string; a null translator, a null Text or a
            // missing translation file all fall back to the id itself.
            string tstText = string.Empty;
            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    tstText = m_TranslatorFactory.ForText(id)?.Text ?? id;
                }
                catch (FileNotFoundException)
                {
                    tstText = id;
                }
            }
            return tstText;
        }
        public string GetArticleName(string mlfb)
        {
            return m_TranslatorFactory.ForArticle(mlfb)?.Name ?? mlfb;
        }
        public string GetArticleDescription(string mlfb)
        {
            return m_TranslatorFactory.ForArticle(mlfb)?.Description ?? mlfb;
        }
    }
}
