/*
 * Pairs a configuration consequence with a result status, and gives the pair cloning and value
 * equality built on those two parts.
 */
using Bravaza.ECS.ConfigurationPlugin.Helpers;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Diagnostics.CodeAnalysis;

namespace Bravaza.ECS.ConfigurationPlugin;

public class ConfigurationStatus : IConfigurationStatus
{
    public IConfigurationConsequence? ConfigurationConsequence { get; set; }

    public IResultStatus? ResultStatus { get; set; }

    /// <summary>
    /// Carries no consequence, only an Error result holding both messages.
    /// </summary>
    public static ConfigurationStatus NewError(string resultMessage, string internalResultMessage)
    {
        return new ConfigurationStatus
        {
            ResultStatus = new ResultStatus
            {
                State = ResultState.Error,
                Message = resultMessage,
                InternalMessage = internalResultMessage
            }
        };
    }

    /// <summary>
    /// Delegates to the parts' own Clone methods, so how deep the copy goes depends on them; null
    /// parts stay null.
    /// </summary>
    public IConfigurationStatus Clone()
    {
        ConfigurationStatus cloned = new()
        {
            ConfigurationConsequence = ConfigurationConsequence?.Clone(),
            ResultStatus = ResultStatus?.Clone()
        };
        return cloned;
    }

    /// <summary>
    /// Combines the parts' own hash codes; for a ConfigurationConsequence, that hash comes from its
    /// dictionaries.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(ConfigurationConsequence, ResultStatus);
    }

    public override bool Equals(object? other)
    {
        return Equals(this, other as IConfigurationStatus);
    }

    public bool Equals(IConfigurationStatus? other)
    {
        return Equals(this, other);
    }

    /// <summary>
    /// Both parts are compared with object.Equals, which dispatches to each part's Equals override.
    /// Two statuses therefore match when their consequence dictionaries are equal and their result
    /// statuses are equal.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S2334:\"\" subroutine declarations shouldn't have \"\" suffixes, unless overriding, implementing, or used by reference and hidden parent subroutine exists", Justification = "<Pending>")]
    public static bool Equals(ConfigurationStatus? a, IConfigurationStatus? b)
    {
        if (a == null && b == null)
        {
            return true;
        }

        if (a == null || b == null)
        {
            return false;
        }

        bool result = Equals(a.ConfigurationConsequence, b.ConfigurationConsequence) && Equals(a.ResultStatus, b.ResultStatus);
        return result;
    }
}
