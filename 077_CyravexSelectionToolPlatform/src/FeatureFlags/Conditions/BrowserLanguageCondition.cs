/*
 * Condition that is true when the current browser language matches a language pattern in which "*"
 * stands for any run of characters, ignoring case.
 */
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Cyravex.Base.Locale;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    [DataContract]
    public class BrowserLanguageCondition : ConditionBase
    {
        public BrowserLanguageCondition(string languageCode)
        {
            LanguageCode = languageCode;
        }

        public BrowserLanguageCondition()
        {
        }

        [DataMember]
        public string LanguageCode { get; set; }

        /// <inheritdoc cref="ConditionBase.Evaluate" />
        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            string browserLanguage = serviceLocator.GetInstance<ILocaleAppComponent>().CurrentBrowserLanguage;

            if (string.IsNullOrWhiteSpace(browserLanguage))
            {
                return false;
            }
            // Escape turns "*" into "\*", which is then replaced by ".*", and the anchors force a
            // whole-string match: "de*" matches "de-AT" but "de" does not. A null LanguageCode
            // makes Escape throw.
            Regex regex = new Regex('^' + Regex.Escape(LanguageCode).Replace("\\*", ".*") + '$', RegexOptions.IgnoreCase);

            return regex.IsMatch(browserLanguage);
        }

        public override string ToString()
        {
            return $"(BrowserLanguage == {LanguageCode})";
        }
    }
}
