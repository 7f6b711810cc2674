// Missing type of this part, written from its callers: an order number (MLFB) cast from and shown as its text.
namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// An article order number (MLFB).
    /// </summary>
    public readonly record struct Mlfb(string Value)
    {
        public static explicit operator Mlfb(string value) => new Mlfb(value);

        public static explicit operator string(Mlfb mlfb) => mlfb.Value;

        public override string ToString() => Value ?? string.Empty;

        /// <summary>
        /// The order number in its dashed form, e.g. 3RV2011-1AA10.
        /// </summary>
        public string FormattedString => Format(Value);

        /// <summary>
        /// The order number without dashes, e.g. 3RV20111AA10.
        /// </summary>
        public string MlfbStringWithoutDashes => Unformat(Value);

        /// <summary>
        /// Writes an order number in its dashed form: a dash after the 7th and after the 12th character of the
        /// undashed number (3RV20111AA10 gives 3RV2011-1AA10). Null stays null.
        /// </summary>
        public static string Format(string mlfb)
        {
            var undashed = Unformat(mlfb);
            if (undashed == null || undashed.Length <= 7)
                return undashed;
            var formatted = undashed.Substring(0, 7) + "-" + undashed.Substring(7, Math.Min(5, undashed.Length - 7));
            return undashed.Length > 12 ? formatted + "-" + undashed.Substring(12) : formatted;
        }

        /// <summary>
        /// The order number with its dashes and surrounding blanks removed. Null stays null.
        /// </summary>
        public static string Unformat(string mlfb) => mlfb?.Trim().Replace("-", string.Empty, StringComparison.Ordinal);
    }
}
