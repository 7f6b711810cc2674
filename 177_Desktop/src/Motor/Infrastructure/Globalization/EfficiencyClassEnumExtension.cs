using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for EfficienyClass enum
/// </summary>
public static class EfficiencyClassEnumExtension
{
    /// <summary>
    ///     Get the text id for a efficiencyClass enum
    /// </summary>
    /// <param name="efficiencyClass">The efficiencyClass enum to make the text from</param>
    /// <returns>The text id of a EfficiencyClass enum</returns>
    public static string GetTextId(this EfficiencyClass efficiencyClass)
    {
        // None deliberately yields an empty string, and so does any value without a case. Callers
        // cannot tell the two apart.
        var result = string.Empty;
        switch (efficiencyClass)
        {
            case EfficiencyClass.Any:
                result = "ID_Any";
                break;
            case EfficiencyClass.None:
                result = string.Empty;
                break;
            case EfficiencyClass.IE1:
                result = "ID_IE1";
                break;
            case EfficiencyClass.IE2:
                result = "ID_IE2";
                break;
            case EfficiencyClass.IE3:
                result = "ID_IE3";
                break;
            case EfficiencyClass.IE4:
                result = "ID_IE4";
                break;
            case EfficiencyClass.IE5:
                result = "ID_IE5";
                break;
            case EfficiencyClass.NemaStd:
                result = "ID_NemaStandardEfficiency";
                break;
            case EfficiencyClass.NemaHigh:
                result = "ID_NemaHighEfficiency";
                break;
            case EfficiencyClass.NemaPrem:
                result = "ID_NemaPremiumEfficiency";
                break;
            case EfficiencyClass.NemaSuperPrem:
                result = "ID_NemaSuperPremiumEfficiency";
                break;
            case EfficiencyClass.ChinaGrade1:
                result = "ID_ChinaGrade1";
                break;
            case EfficiencyClass.ChinaGrade2:
                result = "ID_ChinaGrade2";
                break;
            case EfficiencyClass.ChinaGrade3:
                result = "ID_ChinaGrade3";
                break;
            case EfficiencyClass.ChinaGrade4:
                result = "ID_ChinaGrade4";
                break;
        }
        return result;
    }

    /// <summary>
    ///     Get the text id for a shortened efficiencyClass enum
    /// </summary>
    /// <param name="efficiencyClass">The efficiencyClass enum to make the text from</param>
    /// <returns>The text id of a EfficiencyClass enum</returns>
    public static string GetShortTextId(this EfficiencyClass efficiencyClass)
    {
        // Each class uses its long key plus "_short". Any is the exception: it keeps ID_Any, and
        // None stays empty.
        var result = string.Empty;
        switch (efficiencyClass)
        {
            case EfficiencyClass.Any:
                result = "ID_Any";
                break;
            case EfficiencyClass.None:
                result = string.Empty;
                break;
            case EfficiencyClass.IE1:
                result = "ID_IE1_short";
                break;
            case EfficiencyClass.IE2:
                result = "ID_IE2_short";
                break;
            case EfficiencyClass.IE3:
                result = "ID_IE3_short";
                break;
            case EfficiencyClass.IE4:
                result = "ID_IE4_short";
                break;
            case EfficiencyClass.IE5:
                result = "ID_IE5_short";
                break;
            case EfficiencyClass.NemaStd:
                result = "ID_NemaStandardEfficiency_short";
                break;
            case EfficiencyClass.NemaHigh:
                result = "ID_NemaHighEfficiency_short";
                break;
            case EfficiencyClass.NemaPrem:
                result = "ID_NemaPremiumEfficiency_short";
                break;
            case EfficiencyClass.NemaSuperPrem:
                result = "ID_NemaSuperPremiumEfficiency_short";
                break;
            case EfficiencyClass.ChinaGrade1:
                result = "ID_ChinaGrade1_short";
                break;
            case EfficiencyClass.ChinaGrade2:
                result = "ID_ChinaGrade2_short";
                break;
            case EfficiencyClass.ChinaGrade3:
                result = "ID_ChinaGrade3_short";
                break;
            case EfficiencyClass.ChinaGrade4:
                result = "ID_ChinaGrade4_short";
                break;
        }
        return result;
    }

    /// <summary>
    ///     Gets the shorten translated energy classes (all available energy class systems)
    /// </summary>
    /// <param name="dimSpecEfficiencyClass">The efficiency class of the DimSpec.</param>
    /// <param name="efficiencyClassEu">The efficiency class EU of the DimSpec.</param>
    /// <param name="efficiencyClassUs">The efficiency class US of the DimSpec.</param>
    /// <param name="efficiencyClassChina">The efficiency class CHN of the DimSpec.</param>
    /// <param name="sizerGlobalization">Localisation service</param>
    /// <returns>
    ///     Translated energy classes (95.0%, 80.0%, 92.0%, ...)
    /// </returns>
    public static string GetShortTextForAllClassSystems(this EfficiencyClass dimSpecEfficiencyClass, EfficiencyClass? efficiencyClassEu, EfficiencyClass? efficiencyClassUs, EfficiencyClass? efficiencyClassChina, ISizerGlobalization sizerGlobalization)
    {
        // The result is built up by appending the classes one by one, joined with ", ".
        var value = string.Empty;

        // Without a globalization service nothing can be translated, so an empty string is
        // returned.
        if (sizerGlobalization == null)
        {
            return value;
        }

        // "None" is shown only when all three systems are missing. A single present class
        // suppresses it.
        if (!efficiencyClassEu.HasValue && !efficiencyClassUs.HasValue && !efficiencyClassChina.HasValue)
        {
            return sizerGlobalization.GetTranslatedText("ID_None", true);
        }

        // Any carries no rating system, so it uses the EU-first order. For example, EU Ie3, no US
        // class and China Grade2 give "<IE3 short>, <Grade2 short>".
        if (dimSpecEfficiencyClass == EfficiencyClass.Any || dimSpecEfficiencyClass.IsEnergyClassSystemEu())
        {
            // EU first
            value = AddTranslatedEfficiencyClassShortText(value, efficiencyClassEu, sizerGlobalization);

            // US second
            value = AddTranslatedEfficiencyClassShortText(value, efficiencyClassUs, sizerGlobalization);

            // CHN at the end
            value = AddTranslatedEfficiencyClassShortText(value, efficiencyClassChina, sizerGlobalization);

            return value;
        }

        // The motor's own system comes first and the other two follow. Missing classes are skipped
        // without leaving an empty slot.
        if (dimSpecEfficiencyClass.IsEnergyClassSystemUs())
        {
            // US first
            value = AddTranslatedEfficiencyClassShortText(value, efficiencyClassUs, sizerGlobalization);

            // EU second
            value = AddTranslatedEfficiencyClassShortText(value, efficiencyClassEu, sizerGlobalization);

            // CHN at the end
            value = AddTranslatedEfficiencyClassShortText(value, efficiencyClassChina, sizerGlobalization);

            return value;
        }

        // In the China order, EU comes before US.
        if (dimSpecEfficiencyClass.IsEnergyClassSystemChina())
        {
            // CHN first
            value = AddTranslatedEfficiencyClassShortText(value, efficiencyClassChina, sizerGlobalization);

            // EU second
            value = AddTranslatedEfficiencyClassShortText(value, efficiencyClassEu, sizerGlobalization);

            // US at the end
            value = AddTranslatedEfficiencyClassShortText(value, efficiencyClassUs, sizerGlobalization);

            return value;
        }

        // This is reached only when the dim-spec class belongs to none of the three systems, for
        // example None. The result is then empty, even if some classes are given.
        return value;
    }

    /// <summary>
    ///     Adds the translated, short efficiency class to the given value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="efficiencyClass">The efficiency class.</param>
    /// <param name="sizerGlobalization">Localisation service</param>
    /// <returns></returns>
    private static string AddTranslatedEfficiencyClassShortText(string value, EfficiencyClass? efficiencyClass, ISizerGlobalization sizerGlobalization)
    {
        // The input string is returned unchanged whenever there is nothing to add.
        var echang = value;
        if (sizerGlobalization == null)
        {
            return echang;
        }

        // A missing class adds neither text nor a separator.
        if (!efficiencyClass.HasValue)
        {
            return echang;
        }

        // The separator goes in only when text is already there, so the first class never starts
        // with ", ".
        if (!string.IsNullOrEmpty(value))
        {
            echang += ", ";
        }

        // The short key is translated. For Any this is ID_Any, and for None it is an empty key.
        echang += sizerGlobalization.GetTranslatedText(GetShortTextId(efficiencyClass.Value), true);
        return echang;
    }

    /// <summary>
    ///     Gets the shorten  translated relevant energy class system value.
    ///     E.g. 95.0%.
    /// </summary>
    /// <param name="dimSpecEfficiencyClass">The efficiency class of the DimSpec.</param>
    /// <param name="efficiencyClassEu">The efficiency class EU of the DimSpec.</param>
    /// <param name="efficiencyClassUs">The efficiency class US of the DimSpec.</param>
    /// <param name="efficiencyClassChina">The efficiency class CHN of the DimSpec.</param>
    /// <param name="sizerGlobalization">Localisation service</param>
    /// <returns>
    ///     Translated relevant energy class (95.0%, G2, Premium, ...)
    /// </returns>
    public static string GetShortTextForRelevantClassSystems(this EfficiencyClass dimSpecEfficiencyClass, EfficiencyClass? efficiencyClassEu, EfficiencyClass? efficiencyClassUs, EfficiencyClass? efficiencyClassChina, ISizerGlobalization sizerGlobalization)
    {
        // Without a globalization service nothing can be translated, so an empty string is
        // returned.
        if (sizerGlobalization == null)
        {
            return string.Empty;
        }

        // The same "None" rule as the all-systems variant: it is shown only when every system is
        // missing.
        if (!efficiencyClassEu.HasValue && !efficiencyClassUs.HasValue && !efficiencyClassChina.HasValue)
        {
            return sizerGlobalization.GetTranslatedText("ID_None", true);
        }

        // Any carries no system to choose by, so every available class is listed instead.
        if (dimSpecEfficiencyClass == EfficiencyClass.Any)
        {
            return GetShortTextForAllClassSystems(dimSpecEfficiencyClass, efficiencyClassEu, efficiencyClassUs, efficiencyClassChina, sizerGlobalization); // not possible to derive the energy class system from 'Any'
        }

        // If the motor's own system has no class, later checks cannot match, because each system
        // test is exclusive. The method then ends with an empty string and never falls back to
        // another system.
        if (dimSpecEfficiencyClass.IsEnergyClassSystemEu() && efficiencyClassEu.HasValue)
        {
            return AddTranslatedEfficiencyClassShortText(string.Empty, efficiencyClassEu.Value, sizerGlobalization);
        }

        if (dimSpecEfficiencyClass.IsEnergyClassSystemUs() && efficiencyClassUs.HasValue)
        {
            return AddTranslatedEfficiencyClassShortText(string.Empty, efficiencyClassUs.Value, sizerGlobalization);
        }

        if (dimSpecEfficiencyClass.IsEnergyClassSystemChina() && efficiencyClassChina.HasValue)
        {
            return AddTranslatedEfficiencyClassShortText(string.Empty, efficiencyClassChina.Value, sizerGlobalization);
        }

        // This is reached when the motor's system has no value, or when the class belongs to no
        // system.
        return string.Empty;
    }
}
