namespace Shared.Common.DomainModel.Commons.Axis
{
    #region Using directives

    using System;
    using System.Collections.Generic;

    using DomainModel.Commons.Enums;

    #endregion

    #region Class definition

    /// <summary>
    /// ViewModel for an axis type
    /// </summary>
    public sealed class AxisTypeModel : IEquatable<AxisTypeModel?>
    {
        /// <summary>
        /// Gets the TstAxisType property.
        /// </summary>
        public AxisType? TstAxisType { get; set; }

        /// <summary>
        /// Axis text id
        /// </summary>
        public string? TextId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisTypeModel"/> class.
        /// </summary>
        /// <param name="tstAxisType">The tst axis type.</param>
        /// <param name="textId">The text id.</param>
        public AxisTypeModel(AxisType? tstAxisType, string? textId)
        {
            this.TstAxisType = tstAxisType;
            this.TextId = textId;
        }

        /// <summary>
        /// Converts an axis type to its string representation
        /// </summary>
        /// <returns>string representation of the axis</returns>
        public override string? ToString()
        {
            // Display shows the text id, and null when none was given.
            return this.TextId;
        }

        /// <summary>
        /// equals operator
        /// </summary>
        /// <param name="obj">The object</param>
        /// <returns>True, if equal</returns>
        public override bool Equals(object? obj)
        {
            // A non-AxisTypeModel argument becomes null here and so compares unequal.
            return this.Equals(obj as AxisTypeModel);
        }

        /// <summary>
        /// equals operator
        /// </summary>
        /// <param name="other">The other AxisTypeModel</param>
        /// <returns>True, if equal</returns>
        public bool Equals(AxisTypeModel? other)
        {
            // Equal only when both the axis type and the text id match; two null axis types count
            // as equal.
            return other != null &&
                   EqualityComparer<AxisType?>.Default.Equals(this.TstAxisType, other.TstAxisType) &&
                   this.TextId == other.TextId;
        }

        /// <summary>
        /// Gets the Hash Code
        /// </summary>
        /// <returns>The hash code</returns>
        public override int GetHashCode()
        {
            // Hashes the same two members that Equals compares, so equal models hash alike.
            // Changing either property while the model is a key in a hash set or dictionary breaks
            // lookups.
            return HashCode.Combine(this.TextId, this.TstAxisType);
        }
    }

    #endregion
}
