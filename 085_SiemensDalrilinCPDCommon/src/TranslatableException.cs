/*
 * Carries a text id and optional format parameters so a caller can look up a translated message
 * through an ITextProvider, apart from the plain exception message.
 */
using System;

namespace Siemens.Dalrilin.CPD.Common
{
    [Serializable]
    public class TranslatableException : Exception
    {
        public string ErrorMessageTextId { get; }
        public string[] FormatParameters { get; }

        /// <summary>
        /// Only this constructor sets the text id and parameters; with the other constructors both
        /// stay null, so GetTranslatedErrorMessage returns an empty string.
        /// </summary>
        public TranslatableException(string exceptionMessage, string errorMessageTextId, params string[] formatParameters)
            : base(exceptionMessage)
        {                        
            this.ErrorMessageTextId = errorMessageTextId;
            this.FormatParameters = formatParameters;            
        }        

        public TranslatableException() : base()
        {
        }

        public TranslatableException(string message) : base(message)
        {
        }

        public TranslatableException(string message, Exception innerException) : base(message, innerException) 
        { 
        }

        public string GetTranslatedErrorMessage(ITextProvider textProvider)
        {
            if (string.IsNullOrEmpty(this.ErrorMessageTextId))
            {
                return string.Empty;
            }

            // Calling with no parameters gives an empty params array, so the one-argument GetText
            // below is used.
            if (this.FormatParameters != null && this.FormatParameters.Length > 0)
            {
                // A null provider yields null here, not an empty string.
                return textProvider?.GetText(this.ErrorMessageTextId, this.FormatParameters);
            }

            return textProvider?.GetText(this.ErrorMessageTextId);
        }
    }
}
