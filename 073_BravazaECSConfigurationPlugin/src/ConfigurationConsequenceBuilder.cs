/*
 * Turns configuration attributes whose id starts with "ECSI_CC_" into entries of a consequence's
 * primary dictionary. The entry name is the id without that prefix. The value is the attribute's
 * selected value, converted by the datatype the app settings map to that name, with a double as
 * the fallback.
 */
using Bravaza.ECS.ConfigurationPlugin.Helpers;
using Bravaza.ProductConfigurator.Core.State;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Globalization;


namespace Bravaza.ECS.ConfigurationPlugin;

internal class ConfigurationConsequenceBuilder
{
    public void AddConfigurationConsequence(IConfigurationConsequence cc, ConfigurationAttribute a)
    {
        string ccName = GetCCName(a);
        object? value = BuildConfigConsequenceValue(ccName, a);

        // On the default Dictionary, a second attribute that yields the same name throws here.
        cc.PrimaryConsequenceDictionary.Add(ccName, value);
    }

    /// <summary>
    /// Ids starting with "ECSI_CC_REASON_" also pass this test and produce names such as
    /// "REASON_X".
    /// </summary>
    public bool IsConfigConsequenceAttribute(ConfigurationAttribute a)
    {
        return a.Id.StartsWith("ECSI_CC_");
    }
    public bool IsConfigConsequenceReasonAttribute(ConfigurationAttribute a)
    {
        return a.Id.StartsWith("ECSI_CC_REASON_");
    }

    /// <summary>
    /// Settings load once, on first use, and are shared by every builder.
    /// </summary>
    private static readonly Lazy<AppSettings> _settings
            = new(valueFactory: () =>
            {
                return AppSettings.LoadConfiguration();
            });
    private object? BuildConfigConsequenceValue(string ccName, ConfigurationAttribute a)
    {
        // Find the datatype for the config consequence

        ConfigConsequences? ccm = _settings.Value.ConfigConsequencesMappings.FirstOrDefault(x => x.Consequence == ccName);
        // A name without a mapping falls to the default branch and is parsed as a double.
        if (ccm == null)
        {
            ccm = new ConfigConsequences
            {
                Datatype = "default"
            };
        }

        // Every branch reads the first selected value. With none selected, int and the default
        // give 0, string gives an empty string, bool gives false and intList gives an empty list;
        // unparseable text also gives 0 in the int and default branches.
        switch (ccm.Datatype)
        {
            case "intList":
            case "intlist":
                {
                    return ParseIntList(Convert.ToString(a.Values.FirstOrDefault(x => x.IsSelected)?.Value, CultureInfo.InvariantCulture)!);
                }
            case "int":
            case "Int":
                {
                    int.TryParse(a.Values.FirstOrDefault(x => x.IsSelected)?.Value?.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value);
                    return value;
                }

            case "string":
                {
                    return Convert.ToString(a.Values.FirstOrDefault(x => x.IsSelected)?.Value, CultureInfo.InvariantCulture);
                }

            case "bool":
                {
                    return ParseBoolean(Convert.ToString(a.Values.FirstOrDefault(x => x.IsSelected)?.Value, CultureInfo.InvariantCulture)!);
                }
            default:
                {
                    double.TryParse(Convert.ToString(a.Values.FirstOrDefault(x => x.IsSelected)?.Value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out double _value);
                    return _value;
                }
        }
    }

    /// <summary>
    /// Blank input, or "0" or "false" in any letter case, gives false. Any other text, such as
    /// "yes" or "2", gives true.
    /// </summary>
    private bool ParseBoolean(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        // 0 and false should result in False, all other values will result in True
        string test = value.Trim().ToLowerInvariant();
        return (test switch
        {
            "0" or "false" => true,
            _ => false
        })
            ? false
            : true;
    }

    /// <summary>
    /// Splits on ';' and parses each piece with int.Parse, so "1;2;3" gives [1, 2, 3], while an
    /// empty or non-numeric piece, as in "1;;2", throws.
    /// </summary>
    private List<int> ParseIntList(string value)
    {
        List<int> result = [];
        if (string.IsNullOrEmpty(value))
        {
            return result;
        }

        string[] values = value.Split(';');
        foreach (string val in values)
        {
            int iVal = int.Parse(val);
            result.Add(iVal);
        }

        return result;
    }

    /// <summary>
    /// For example, "ECSI_CC_Weight" gives "Weight". An id no longer than the prefix gives an empty
    /// name; the prefix itself is not checked.
    /// </summary>
    private string GetCCName(ConfigurationAttribute a)
    {
        if (a.Id.Length <= "ECSI_CC_".Length)
        {
            return "";
        }

        return a.Id[("ECSI_CC_".Length)..a.Id.Length];
    }
}
