/*
 * Keeps exact name strings in one internal place so every use shares one spelling. The four
 * reliability names come first, then the regions for structure elements, which include the
 * language tags, and attribute names. Values are case-sensitive text and sometimes differ from the
 * constant names.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

internal static class VdmaXmlConstants
{
    public const string MTTF = "MTTF";

    /// <summary>
    /// The value has an underscore and lowercase d, unlike the constant name.
    /// </summary>
    public const string MTTFD = "MTTF_d";

    public const string MTBF = "MTBF";

    public const string RDF = "RDF";

    #region Structure Elements

    public const string Hierarchy1 = "Hierarchy1";

    public const string Hierarchy2 = "Hierarchy2";

    public const string Hierarchy3 = "Hierarchy3";

    public const string Hierarchy4 = "Hierarchy4";

    public const string Hierarchy5 = "Hierarchy5";

    public const string Parameter = "Parameter";

    public const string DeviceType1 = "DeviceType1";

    public const string DeviceType2 = "DeviceType2";

    public const string DeviceType3 = "DeviceType3";

    public const string Constraints = "Constraints";

    public const string InputFunction = "InputFunction";

    public const string LogicFunction = "LogicFunction";

    public const string OutputFunction = "OutputFunction";

    public const string Function = "Function";

    public const string PL = "PL";

    public const string SILCL = "SILCL";

    /// <summary>
    /// The value is TM_T1 with an underscore, not the Pascal-cased constant name.
    /// </summary>
    public const string TmT1 = "TM_T1";

    /// <summary>
    /// Value PFH_d carries an underscore that the constant name lacks.
    /// </summary>
    public const string PFHD = "PFH_d";

    public const string LambdaD = "LambdaD";

    public const string B10 = "B10";
    /// <summary>
    /// B10 and B10d differ only by the trailing lowercase d, so the two must not be swapped.
    /// </summary>
    public const string B10d = "B10d";

    // Language tags
    public const string LanguageKey = "LanguageKey";

    /// <summary>
    /// Plural LanguageKeys is a separate name from the singular LanguageKey above.
    /// </summary>
    public const string LanguageKeys = "LanguageKeys";

    public const string LanguageDef = "LanguageDef";

    public const string Key = "Key";

    public const string Language = "Language";

    public const string Text = "Text";

    #endregion Structure Elements

    #region Attribute Names

    public const string Device = "Device";

    public const string PartNumber = "PartNumber";

    public const string Group = "Group";

    public const string Identifier = "Identifier";

    public const string Name = "Name";

    public const string UseCase = "UseCase";

    public const string Archive = "Archive";

    public const string Manufacturer = "Manufacturer";

    public const string Version = "Version";

    public const string DBFileName = "DBFileName";

    public const string IconFileName = "IconFileName";

    /// <summary>
    /// Named Url, but the value is the all-uppercase URL.
    /// </summary>
    public const string Url = "URL";

    public const string Informations = "Informations";

    #endregion Attribute Names
}
