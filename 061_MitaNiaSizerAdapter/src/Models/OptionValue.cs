using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;

namespace MitaNia.SizerAdapter.Models
{
    /// <seealso cref="Siemens.Sizer.ConfigurationEngineInterface.IOptionValue" />
    public class OptionValue : IOptionValue
    {
        /// <summary>
        /// Only these six values are set. Expected and ContextDependencies start null and must be
        /// assigned by the caller.
        /// </summary>
        public OptionValue(string id, string value, bool visible, bool changeable, IOrderNumberWithQuantity secondaryOrderNumberData, Uri imageHelpUri)
        {
            Id = id;
            Value = value;
            Visible = visible;
            Changeable = changeable;
            SecondaryOrderNumberData = secondaryOrderNumberData;
            ImageHelpUri = imageHelpUri;
        }

        /// <summary>
        /// Gets the unique idenifier used for this <see cref="IOptionValue" />
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; }

        /// <summary>
        /// Gets the String value of the <see cref="IOptionValue" />
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get; }

        /// <summary>
        /// Gets a value indicating whether the option value should be displayed in the client GUI
        /// </summary>
        /// <value>
        ///   <c>true</c> if visible; otherwise, <c>false</c>.
        /// </value>
        public bool Visible { get; }

        /// <summary>
        /// Gets a value indicating whether this option value is changeable
        /// </summary>
        /// <value>
        ///   <c>true</c> if changeable; otherwise, <c>false</c>.
        /// </value>
        public bool Changeable { get; }

        /// <summary>
        /// If the option value is configurable, the order data used is returned as an <see cref="IOrderNumberWithQuantity" />, including the
        /// quantity of this item to get the entire configuration. <seealso cref="IOrderNumberWithQuantity" />
        /// </summary>
        /// <value>
        /// The secondary order number data.
        /// </value>
        public IOrderNumberWithQuantity SecondaryOrderNumberData { get; }

        /// <summary>
        /// Gets the image help URI. The URI to an image supporting the explanation of this option value.
        /// </summary>
        /// <value>
        /// The image help URI.
        /// </value>
        public Uri ImageHelpUri { get; }

        /// <summary>
        /// Gets or sets the expected entries for this option value.
        /// </summary>
        /// <value>
        /// The expected entries.
        /// </value>
        public List<string> Expected { get; set; }

        /// <summary>
        /// Gets or sets the context dependencies.
        /// </summary>
        /// <value>
        /// The context dependencies.
        /// </value>
        public List<Dictionary<string, object>> ContextDependencies { get; set; }

        /// <summary>
        /// Gets the URI to a text based help page, explaining the use of this option value. This only references the help page for this element - not any other types of help.
        /// </summary>
        /// <value>
        /// The text help URI.
        /// </value>
        public Uri TextHelpUri { get; }

        /// <summary>
        /// Gets the tool tip help text.
        /// </summary>
        /// <value>
        /// The tool tip help text.
        /// </value>
        public string TooltipHelpText { get; }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public IOptionValue Clone()
        {
            // SecondaryOrderNumberData is cloned through its own Clone when present, and a null
            // stays null. The image Uri is shared. Expected and ContextDependencies are not
            // carried over.
            return new OptionValue(Id, Value, Visible, Changeable, SecondaryOrderNumberData?.Clone(), ImageHelpUri);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" />, is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(IOptionValue? other)
        {
            if (other is null)
            {
                return false;
            }

            // Order data present on only one side makes the values unequal.
            if (SecondaryOrderNumberData is null && other.SecondaryOrderNumberData != null || SecondaryOrderNumberData != null && other.SecondaryOrderNumberData is null)
            {
                return false;
            }

            // SecondaryOrderNumberData is compared through its own Equals, so separately created
            // order data with equal content matches. ImageHelpUri
            // compares by value through Uri's == operator. Expected, ContextDependencies and the
            // help texts are not compared.
            return (SecondaryOrderNumberData?.Equals(other.SecondaryOrderNumberData) ?? other.SecondaryOrderNumberData is null) && Id == other.Id && Value == other.Value && Visible == other.Visible && Changeable == other.Changeable && ImageHelpUri == other.ImageHelpUri;
        }
    }
}
