using System;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.UnitHandling.Ids;

namespace Shared.Common.DomainModel.Commons.ProductFilter
{
    /// <summary>
    /// A free-text criterion. TextValue may be null or empty; ProductFilterSettings then does not
    /// count it as an active filter.
    /// </summary>
    public class PureTextFilterCriteria : FilterCriteria
    {
        /// <summary>
        /// Gets the text value.
        /// </summary>
        public string TextValue { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PureTextFilterCriteria"/> class.
        /// </summary>
        /// <param name="criteriaId">The criteria identifier.</param>
        /// <param name="textValue">The text value.</param>
        public PureTextFilterCriteria(string criteriaId, string textValue) : base(criteriaId)
        {
            this.TextValue = textValue;
        }

        /// <summary>
        /// Creates a clone of the current object instance.
        /// </summary>
        /// <returns>
        /// a clone of the current object instance.
        /// </returns>
        public new object Clone()
        {
            // Strings are immutable, so passing the same references gives an independent clone.
            return new PureTextFilterCriteria(this.CriteriaId, this.TextValue);
        }

        /// <copydoc cref="M:System.Object.GetHashCode" />
        public override int GetHashCode()
        {
            int hashCode = 0;

            hashCode = base.GetHashCode();

            // A null text adds nothing to the hash, and null only equals null in Equals, so the
            // two stay consistent.
            if (this.TextValue != null)
            {
                hashCode ^= this.TextValue.GetHashCode();
            }

            return hashCode;
        }

        /// <copydoc cref="M:System.Object.Equals" />
        public override bool Equals(object obj)
        {
            PureTextFilterCriteria pureTextFilterCriteria = obj as PureTextFilterCriteria;

            if (pureTextFilterCriteria == null)
            {
                return false;
            }

            if (!base.Equals(pureTextFilterCriteria))
            {
                return false;
            }

            // String == is ordinal and case-sensitive. Null and empty text are different values
            // here, even though both count as inactive.
            if (this.TextValue != pureTextFilterCriteria.TextValue)
            {
                return false;
            }

            return true;
        }
    }
}
