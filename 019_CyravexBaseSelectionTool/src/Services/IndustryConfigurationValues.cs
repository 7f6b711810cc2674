/*
 * Groups constants for industry configuration XML: the default XML version, the caller attribute
 * names and action values, and the check states passed to IIndustryConfigurationService.Serialize.
 */
namespace Cyravex.Base.SelectionTool.Services;

public readonly struct IndustryConfigurationValues
{
    /// <summary>
    /// This must be const so it can serve as the default of Serialize's optional xmlVersion
    /// parameter.
    /// </summary>
    public const string DefaultXmlVersion = "1.0";

    public readonly struct Caller
    {
        public readonly struct AttributeValues
        {
            public enum ActionTypes
            {
                /// <summary>
                /// Check has value 0, so a default ActionTypes value is Check, not None.
                /// </summary>
                Check,
                Edit,
                None
            }
        }

        public readonly struct Attributes
        {
            public const string Action = "action";
            public const string Name = "name";
            public const string Language = "language";
            public const string Version = "version";
            public const string XmlVersion = "xmlVersion";
        }
    }

    public enum CheckStates
    {
        Failed,
        Succeeded,
        Complete
    }

}
