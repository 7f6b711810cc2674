using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;

namespace MitaNia.SizerAdapter.Models
{
    /// <summary>
    /// Class representing a certain option for a primary Order Number, for example Main Box type.
    /// </summary>
    /// <seealso cref="Siemens.Sizer.ConfigurationEngineInterface.IOption" />
    public class Option : IOption
    {
        #region Properties

        /// <summary>
        /// Gets the option identifier.
        /// </summary>
        /// <value>
        /// The option identifier.
        /// </value>
        public string OptionId { get; }

        /// <summary>
        /// Gets the name of the group.
        /// </summary>
        /// <value>
        /// The name of the group.
        /// </value>
        public string GroupName { get; }

        /// <summary>
        /// Gets the name of the option.
        /// </summary>
        /// <value>
        /// The name of the option.
        /// </value>
        public string OptionName { get; }

        /// <summary>
        /// Gets the option values for this option.
        /// </summary>
        /// <value>
        /// The option value list.
        /// </value>
        public IReadOnlyList<IOptionValue> OptionValueList { get; private set; }

        /// <summary>
        /// Gets the selected option value.
        /// </summary>
        /// <value>
        /// The selected.
        /// </value>
        public IOptionValue Selected { get; }

        /// <summary>
        /// Gets the type of the render.
        /// </summary>
        /// <value>
        /// The type of the render.
        /// </value>
        public RenderTypes RenderType { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Option" /> is visible. Invisible options should be hidden in GUI.
        /// </summary>
        /// <value>
        ///   <c>true</c> if visible; otherwise, <c>false</c>.
        /// </value>
        public bool Visible { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Option" /> is read only. Read-Only options should be displayed disabled in GUI.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [read only]; otherwise, <c>false</c>.
        /// </value>
        public bool ReadOnly { get; }

        /// <summary>
        /// Uri for a help page explaining the use of this option. This only references the help page for this element - not any other types of help.
        /// </summary>
        /// <value>
        /// The help page URI.
        /// </value>
        public Uri HelpPageUri { get; }

        /// <summary>
        /// Gets or sets the expected entries for this <see cref="Option"/>.
        /// </summary>
        /// <value>
        /// The expected entries.
        /// </value>
        public List<string> Expected { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Option"/> class.
        /// </summary>
        /// <param name="optionId">The option identifier.</param>
        /// <param name="groupName">Name of the group.</param>
        /// <param name="optionName">Name of the option.</param>
        /// <param name="optionValueList">The option value list.</param>
        /// <param name="selected">The selected option value.</param>
        /// <param name="renderType">The type of the render.</param>
        /// <param name="helpPageUri">The help page URI.</param>
        /// <param name="visible">if set to <c>true</c> [visible].</param>
        /// <param name="readOnly">if set to <c>true</c> [read only].</param>
        public Option(string? optionId = null, string? groupName = null, string? optionName = null, IReadOnlyList<IOptionValue>? optionValueList = null,
            IOptionValue? selected = null, RenderTypes renderType = RenderTypes.None, Uri? helpPageUri = null, bool visible = false, bool readOnly = false)
        {
            // Expected is not set here and starts null. With the defaults, an option is hidden and
            // editable, because visible defaults to false.
            OptionId = optionId;
            GroupName = groupName;
            OptionName = optionName;
            OptionValueList = optionValueList;
            Selected = selected;
            RenderType = renderType;
            Visible = visible;
            ReadOnly = readOnly;
            HelpPageUri = helpPageUri;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public IOption Clone()
        {
            // The clone gets its own list of cloned values and a cloned Selected. HelpPageUri is
            // shared, and Expected is not carried over.
            List<IOptionValue> optionValueListClone = new List<IOptionValue>();

            foreach (IOptionValue optionValue in OptionValueList ?? Array.Empty<IOptionValue>())
            {
                optionValueListClone.Add(optionValue.Clone());
            }

            return new Option(OptionId, GroupName, OptionName, OptionValueList is null ? null : optionValueListClone, Selected?.Clone(), RenderType, HelpPageUri, Visible, ReadOnly);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" />, is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(IOption? other)
        {
            if (other is null)
            {
                return false;
            }

            // Selected is compared by value, and two null selections count as a match.
            if (Selected is null && other.Selected != null || Selected != null && other.Selected is null)
            {
                return false;
            }

            if (Selected != null && other.Selected != null && !Selected.Equals(other.Selected))
            {
                return false;
            }

            // Strings compare by value, and HelpPageUri does too because Uri overloads ==.
            // OptionValueList is compared element by element. Expected
            // is not compared.
            return OptionId == other.OptionId
                && GroupName == other.GroupName
                    && OptionName == other.OptionName
                        && Visible == other.Visible
                            && ReadOnly == other.ReadOnly
                                && ListsEqual(OptionValueList, other.OptionValueList)
                                    && RenderType == other.RenderType
                                        && HelpPageUri == other.HelpPageUri;
        }

        private static bool ListsEqual(IReadOnlyList<IOptionValue>? a, IReadOnlyList<IOptionValue>? b)
        {
            if (a is null || b is null)
            {
                return a is null && b is null;
            }

            if (a.Count != b.Count)
            {
                return false;
            }

            for (int i = 0; i < a.Count; i++)
            {
                if (!(a[i]?.Equals(b[i]) ?? b[i] is null))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
