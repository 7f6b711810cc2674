using System;

namespace Siemens.Sizer.ConfigurationEngineInterface
{
    /// <summary>
    /// One choice of an IOption; Id is for internal matching and Value is the text shown to the
    /// user.
    /// </summary>
    public interface IOptionValue
    {
        /// <summary>
        /// Identifier of the value. Internal use.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Logic. Description of the value.
        /// </summary>
        string Value { get; }

        /// <summary>
        /// Determines if the value should be visible.
        /// If visible false then the value should not shown in the option list.
        /// Does not force a restart of the configuration.
        /// </summary>            
        bool Visible { get; }

        /// <summary>
        /// Determines if changin the option value should be disabled by the configurato.
        /// </summary>
        bool Changeable { get; }

        /// <summary>
        /// Logic.
        /// Link to an picture for the option. Used in combination with the combobox rendertype.
        /// </summary>
        Uri ImageHelpUri { get; }

        /// <summary>
        /// Logic.
        /// A link to a site with a detailed description of the value.
        /// </summary>
        Uri TextHelpUri { get; }

        /// <summary>
        /// Logic.
        /// Contents are shown in an on-click, mouse-over popup (tooltip) that appears next to the given value.
        /// </summary>
        string TooltipHelpText { get; }


        /// <summary>
        /// Provides Order number information related to a given value
        /// </summary>
        IOrderNumberWithQuantity SecondaryOrderNumberData { get; }

        /// <summary>
        /// Creates a deep copy of the given option value.
        /// </summary>
        IOptionValue Clone();

        /// <summary>
        /// Returns true if the given option value is equal to this one.
        /// </summary>
        bool Equals(IOptionValue other);
    }
}
