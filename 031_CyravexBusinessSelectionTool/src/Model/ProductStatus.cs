/*
 * Holds the status of a product as an original mlfb, a substitute mlfb and a flag string, and
 * turns the flag into boolean checks. Each check compares the flag with a different literal, so at
 * most one of them is true, and a null or unlisted flag makes all of them false. Equality and
 * hashing agree on one special case: every Delete status counts as equal to every other Delete
 * status.
 */
namespace Cyravex.Business.SelectionTool.Model
{
    public class ProductStatus : IProductStatus
    {
        public ProductStatus(string originalMlfb, string substituteMlfb, string flag)
        {
            OriginalMlfb = originalMlfb;
            SubstituteMlfb = substituteMlfb;
            Flag = flag;
        }

        public bool Active
        {
            get
            {
                return Flag == "active";
            }
        }

        public bool Removed
        {
            get
            {
                return Flag == "removed";
            }
        }

        public bool Replaced
        {
            get
            {
                // "replace" maps to Replaced, while "limitedReplace" maps to NeedsAdditionalInfo
                // below; the two are never true together.
                return Flag == "replace";
            }
        }

        public bool NeedsAdditionalInfo
        {
            get
            {
                return Flag == "limitedReplace";
            }
        }

        public bool Unknown
        {
            get
            {
                return Flag == "unknown";
            }
        }

        public bool Delete
        {
            get
            {
                return Flag == "delete";
            }
        }

        public string OriginalMlfb { get; }

        public string SubstituteMlfb { get; }

        public string Flag { get; private set; }

        public override bool Equals(object obj)
        {
            // The as-cast accepts subclasses and turns null into a false result.
            var otherStatus = obj as ProductStatus;
            if (null == otherStatus)
            {
                return false;
            }

            return this.Equals(otherStatus);
        }

        /// <summary>
        /// Any two Delete statuses are equal whatever their numbers, so GetHashCode leaves the
        /// numbers out for Delete statuses.
        /// </summary>
        private bool Equals(ProductStatus other)
        {
            if (this.Delete && other.Delete)
            {
                return true;
            }

            // string.Equals compares ordinally and treats two nulls as equal, so statuses with
            // both mlfbs null can still match.
            return string.Equals(this.OriginalMlfb, other.OriginalMlfb)
                   && string.Equals(this.SubstituteMlfb, other.SubstituteMlfb)
                   && string.Equals(this.Flag, other.Flag);
        }

        public override int GetHashCode()
        {
            // Equal Delete statuses must share a hash code, so only the flag is hashed here; for
            // example, ("A","B","delete") and ("C",null,"delete") both hash as "delete".
            if (this.Delete)
            {
                return this.Flag.GetHashCode();
            }

            // Multiplying by 397 and XOR-ing mixes the three hashes; unchecked lets the
            // multiplication wrap on overflow instead of throwing.
            unchecked
            {
                var hashCode = (this.OriginalMlfb != null ? this.OriginalMlfb.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.SubstituteMlfb != null ? this.SubstituteMlfb.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.Flag != null ? this.Flag.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
