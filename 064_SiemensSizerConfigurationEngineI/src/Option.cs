using System;
using System.Collections.Generic;

namespace Siemens.Sizer.ConfigurationEngineInterface
{
    /// <summary>
    /// Tells the user interface which control to draw an option with; ComboBoxWithPicture goes with
    /// IOptionValue.ImageHelpUri.
    /// </summary>
    public enum RenderTypes
    {
        Combobox,
        Checkbox,
        EditBox,
        RadioBox,
        ComboBoxWithPicture,
        NumericUpDown,
        None,
        Choice = Combobox
    }

    /// <summary>
    /// A single selectable setting; options are grouped into an IOptionCollection and changed
    /// through IConfigurator.ChangeConfiguration.
    /// </summary>
    public interface IOption
    {
        /// <summary>
        /// Unique identifier of the option.
        /// </summary>
        string OptionId { get; }

        /// <summary>
        /// Name of the group the option belongs to.
        /// </summary>
        string GroupName { get; }

        /// <summary>
        /// Name of the option.
        /// </summary>
        string OptionName { get; }

        /// <summary>
        /// The selectable values for the option.
        /// </summary>
        IReadOnlyList<IOptionValue> OptionValueList { get; }

        /// <summary>
        /// The currently selected values.
        /// </summary>
        IOptionValue Selected { get; }

        /// <summary>
        /// Determines how the current option should be rendered.
        /// </summary>
        RenderTypes RenderType { get; }

        /// <summary>
        /// Help Page URI for all options of the option.
        /// </summary>
        Uri HelpPageUri { get; }

        /// <summary>
        /// Determines if the option should be visible.
        /// If visible false then the option should not shown in the option list.
        /// Does not force a restart of the configuration.
        /// </summary>
        bool Visible { get; }

        /// <summary>
        /// Determines if changin the Option should be disabled by the configurator.
        /// </summary>
        bool ReadOnly { get; }


        /// <summary>
        /// Creates a deep copy of the option.
        /// </summary>
        IOption Clone();

        /// <summary>
        /// Returns true if the given option is equal to this one.
        /// </summary>
        bool Equals(IOption other);
    }
}
