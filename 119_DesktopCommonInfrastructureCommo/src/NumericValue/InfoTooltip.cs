/*
 * Builds a localized tooltip string whose placeholders are filled with parameter values converted
 * to a suitable unit. The constructor only stores its inputs. Each read of TooltipText translates
 * the text id, converts every parameter through its unit group, appends the translated unit name
 * and formats the result.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling.Ids;
using UnitParameter = System.Collections.Generic.KeyValuePair<Siemens.Sizer.Significance.SZDouble, Siemens.Sizer.UnitHandling.Ids.UnitGroupId>;
using Shared.Common.Infrastructure.Globalization;


namespace Desktop.Common.Infrastructure.Commons.NumericValue
{
    public class InfoTooltip
    {
        private readonly ISizerGlobalization _globalization;
        private readonly UnitParameter[] _parameters;

        private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();

        public bool IsVisible { get; }
        public string TextId { get; }
        /// <summary>
        /// Recomputed on every read, because nothing is cached.
        /// </summary>
        public string TooltipText => CreateTooltipText();

        public InfoTooltip(bool isVisible, string tooltipTextId, ISizerGlobalization globalization, params UnitParameter[] parameters)
        {
            IsVisible = isVisible;
            TextId = tooltipTextId;
            _globalization = globalization;
            // A null params array becomes empty, so the tooltip is the translated text with no
            // substitutions.
            _parameters = parameters ?? [];
        }

        private string CreateTooltipText()
        {
            // Without a globalization object the text is empty, and the later format call returns
            // an empty string.
            string translatedText = _globalization?.GetTranslatedText(TextId, true) ?? string.Empty;
            object[] convertedParameters = new object[_parameters.Length];
            for (int i = 0; i < _parameters.Length; i++)
            {
                (string value, string unitId) = UnitGlobalization.ConvertValueToOptimalUnit(_parameters[i].Key, _parameters[i].Value);
                // With no globalization object the unit text is null, and the entry ends in the
                // value plus a trailing space.
                string unitText = _globalization?.GetTranslatedText(unitId, true);
                convertedParameters[i] = $"{value} {unitText}";
            }
            // If the text has more placeholders than there are parameters, string.Format throws a
            // FormatException. For example, "Max {0}" with one parameter puts that value, a space
            // and its unit name at {0}.
            translatedText = string.Format(translatedText, convertedParameters);
            return translatedText;
        }
    }
}
