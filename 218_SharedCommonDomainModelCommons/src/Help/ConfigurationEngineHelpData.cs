/*
 * Immutable help data for one configuration option: the option id, a help page URI, the option's
 * tooltip, and a map from option value keys to label, link and tooltip tuples. Equality and
 * hashing cover the three strings and the map's contents, compared through the
 * ReadOnlyDictionariesEqual and GetEnumerableHashCode extensions.
 */
using System;
using System.Collections.Generic;

namespace Shared.Common.DomainModel.Commons.Help;

public class ConfigurationEngineHelpData : IEquatable<ConfigurationEngineHelpData>
{
    public string OptionId { get; }
    public string HelpPageUri { get; }
    public string TooltipHelpTextForOption { get; }
    public IReadOnlyDictionary<string, (string Label, string LinkUri, string Tooltip)> OptionValues { get; }

    public ConfigurationEngineHelpData(string optionId, string helpPageUri, string tooltipHelpTextForOption, IReadOnlyDictionary<string, (string Label, string LinkUri, string Tooltip)> optionValues)
    {
        OptionId = optionId;
        HelpPageUri = helpPageUri;
        TooltipHelpTextForOption = tooltipHelpTextForOption;
        // The caller's dictionary reference is kept as given, not copied, so later changes made
        // through another reference to it show up here and alter equality and hashing.
        OptionValues = optionValues;
    }

    public override bool Equals(object obj) => Equals(obj as ConfigurationEngineHelpData);

    public bool Equals(ConfigurationEngineHelpData other)
    {
        // The map is compared by content through the extension, not by reference, so two instances
        // built from separately constructed but equal dictionaries compare equal.
        return other != null &&
               string.Equals(OptionId, other.OptionId)
               && string.Equals(HelpPageUri, other.HelpPageUri)
               && string.Equals(TooltipHelpTextForOption, other.TooltipHelpTextForOption)
               && OptionValues.ReadOnlyDictionariesEqual(other.OptionValues);
    }

    public override int GetHashCode() => HashCode.Combine(OptionId, HelpPageUri, TooltipHelpTextForOption, OptionValues.GetEnumerableHashCode());
}
