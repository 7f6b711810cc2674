// Missing from the first commit: the record of one configuration option of a device (slot layout of that option).
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Model;

public class OptionRecord
{
    public OptionRecord(ConfigurationOption configurationOption)
    {
        ConfigurationOption = configurationOption;
    }

    public ConfigurationOption ConfigurationOption { get; }

    /// <summary>
    /// Index of the record in the device's array: options are numbered from their Sort, which starts at 1 with the base
    /// option, so the base option is record 0.
    /// </summary>
    public int ConfigurationOptionIndex => ConfigurationOption.Sort - 1;

    public bool Selected => ConfigurationOption.Selected;

    public Dictionary<Slot, SlotArticle> PluggedModule { get; } = new Dictionary<Slot, SlotArticle>();
}
