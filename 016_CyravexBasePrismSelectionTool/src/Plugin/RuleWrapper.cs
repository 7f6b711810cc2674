/*
 * Adapts a calculation result into a conformity rule whose header, description and suggestion are
 * localized texts, looked up by the result's text ids and filled with its format parameters.
 */
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business;
using Cyravex.Rule;
using Cyravex.ServiceLocation;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal class RuleWrapper : Rule.Rule, IConformityRule
{
    private readonly ILocaleAppComponent _locale;
    private readonly ILocaleTextService _localeTextService;

    public RuleWrapper(string calculationId, string ruleType, CalculationResult result)
    {
        Result = result;
        CalculationId = calculationId;
        RuleType = ruleType;

        // For example, calculation id "X" gives the name "Cyravex.SelectionTool.Business.X".
        Name = "Cyravex.SelectionTool.Business." + calculationId;

        _locale = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        _localeTextService = ServiceLocator.Current.GetInstance<ILocaleTextService>();
    }
        
    /// <summary>
    /// Text is fetched in the culture current at each call. A missing text returns the id itself,
    /// and no parameters returns the text as it is. A format failure, such as "{0} and {1}" given
    /// one parameter, returns the unformatted text.
    /// </summary>
    private string Format(string textId, object[] parameters)
    {
        var text = _localeTextService.GetText(textId, _locale.CurrentCulture, EditionsFilterMode.Use);

        if (text == null)
        {
            return textId;
        }

        if (parameters == null || parameters.Length == 0)
        {
            return text;
        }

        try
        {
            return string.Format(text, parameters);
        }
        catch (FormatException)
        {
            return text;
        }
    }

    public string CalculationId { get; }
    /// <summary>
    /// Each of these properties formats anew on every read and gives an empty string when there is
    /// no result.
    /// </summary>
    public string Description => Result != null ? Format(Result.DescriptionTextId, Result.DescriptionFormatStringParameters) : "";
    public string Header => Result != null ? Format(Result.NameTextId, Result.NameFormatStringParameters) : "";
    public CalculationResult Result { get; }

    public string Suggestion => Result != null ? Format(Result.SuggestionTextId, Result.SuggestionFormatStringParameters) : "";
}
