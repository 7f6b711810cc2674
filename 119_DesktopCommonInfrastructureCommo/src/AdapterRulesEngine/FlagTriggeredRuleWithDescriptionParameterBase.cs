/*
 * Lets the flag rule's description carry a value from storage: GetDescription translates
 * Description and fills its first placeholder with the stored string.
 */
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

/// <summary>
/// Add base class for logical checking rules (status)
/// Flag triggered rule base.
/// </summary>
public abstract class FlagTriggeredRuleWithDescriptionParameterBase : FlagTriggeredRuleBase
{
    private readonly ISizerGlobalization _globalization;
    protected override string GetDescription(IPersistentStorage storage, string relevantBusinessObjectId)
    {
        // Without a parameter property name (the default), globalization or storage, the
        // untranslated Description is returned, as it is when the value is missing.
        if (string.IsNullOrEmpty(DescriptionParameterPropertyName) == true ||
             _globalization == null ||
             storage == null)
        {
            return Description;
        }

        if (storage.TryGetValue(relevantBusinessObjectId, DescriptionParameterPropertyName, out string? parameterString))
        {
            return string.Format(_globalization.GetTranslatedText(Description, true)!, parameterString);
        }

        return Description;
    }
    protected virtual string DescriptionParameterPropertyName { get; } = string.Empty;

    protected FlagTriggeredRuleWithDescriptionParameterBase(ISizerGlobalization globalization)
    {
        _globalization = globalization;
    }
}
