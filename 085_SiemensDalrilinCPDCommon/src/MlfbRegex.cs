// Missing type of this part, written from its callers (090's device providers, device data and SINAMICS assignment tables):
// a regular expression over order numbers (MLFBs), e.g. "^3RV2011-1.A10$" or "^3VA".
using System;
using System.Text.RegularExpressions;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// An order-number pattern as written, with the dashes of the order number and the anchors ("terminals") ^ and $;
    /// the other forms drop the anchors or the dashes (the product data stores order numbers without dashes).
    /// </summary>
    public sealed class MlfbRegex : IEquatable<MlfbRegex>
    {
        public MlfbRegex(string regex)
        {
            DashedWithTerminals = regex ?? throw new ArgumentNullException(nameof(regex));
        }

        public MlfbRegex(MlfbRegex mlfbRegex) : this(mlfbRegex?.DashedWithTerminals)
        {
        }

        public string DashedWithTerminals { get; }

        public string DashedWithoutTerminals => DashedWithTerminals.TrimStart('^').TrimEnd('$');

        public string UndashedWithTerminals => DashedWithTerminals.Replace("-", string.Empty, StringComparison.Ordinal);

        public string UndashedWithoutTerminals => DashedWithoutTerminals.Replace("-", string.Empty, StringComparison.Ordinal);

        /// <summary>
        /// Whether an order number written with dashes matches the pattern.
        /// </summary>
        public bool IsMatchDashed(string mlfb) => mlfb != null && Regex.IsMatch(mlfb, DashedWithTerminals);

        public static explicit operator MlfbRegex(string regex) => regex == null ? null : new MlfbRegex(regex);

        public static implicit operator string(MlfbRegex mlfbRegex) => mlfbRegex?.DashedWithTerminals;

        public bool Equals(MlfbRegex other) => other is not null && DashedWithTerminals == other.DashedWithTerminals;

        public override bool Equals(object obj) => obj is MlfbRegex other && Equals(other);

        public override int GetHashCode() => DashedWithTerminals.GetHashCode(StringComparison.Ordinal);

        public override string ToString() => DashedWithTerminals;

        /// <summary>
        /// The pattern as a user reads an order number with placeholders: without anchors, each
        /// wildcard ("." or ".*") shown as "*".
        /// </summary>
        public string ToUserFriendlyString() => Regex.Replace(DashedWithoutTerminals, @"\.\*|\.", "*");
    }
}
