using System.Globalization;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using CR = Shared.Common.Infrastructure.ConfigurationEngine.Resources;


namespace Shared.Common.Infrastructure.ConfigurationEngine.Classes
{
    /// <summary>
    /// Resolves localized definition texts and error messages for a fixed culture, which falls back
    /// to the current culture when null is passed.
    /// </summary>
    internal class TranslationHelper : ITranslationHelper
    {
        private readonly CultureInfo _cultureInfo;

        public TranslationHelper(CultureInfo cultureInfo)
        {
            _cultureInfo = cultureInfo ?? CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// Returns the text for the given <see cref="TextDef"/>.
        /// </summary>
        /// <param name="def">The <see cref="TextDef"/>.</param>
        /// <returns>The text as string.</returns>
        public string GetText(TextDef def)
        {
            string text = null;
            if (!string.IsNullOrEmpty(def.ResourceId))
            {
                // A resource id with no matching entry gives null, and the inline Text of the
                // definition is used instead.
                text = CR.ConfigEngineDataTexts.ResourceManager.GetString(def.ResourceId, _cultureInfo);
            }
            if (string.IsNullOrEmpty(text))
            {
                text = def.Text;
            }
            return text;
        }

        /// <summary>
        /// Returns the error text for the given error resource id.
        /// </summary>
        /// <param name="errorResourceId">The error resource id.</param>
        /// <param name="args">The formatting args.</param>
        /// <returns>The error text.</returns>
        public string GetErrorText(string errorResourceId, params object[] args)
        {
            // An unknown or empty error id gives an empty string, not null.
            var errorString = string.Empty;
            if (!string.IsNullOrEmpty(errorResourceId))
            {
                errorString = CR.ConfigEngine.ResourceManager.GetString(errorResourceId,
                    _cultureInfo);
            }

            // Formatting only happens when args are passed, so a message containing literal braces
            // and no args is returned as it is.
            if (!string.IsNullOrEmpty(errorString) &&
                (args != null && args.Length > 0))
            {
                errorString = string.Format(errorString, args);
            }

            return errorString;
        }
    }
}
