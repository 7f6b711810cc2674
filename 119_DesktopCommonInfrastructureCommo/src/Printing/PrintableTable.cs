/*
 * Makes a table with string headers and typed rows comparable by value. The constructor starts
 * with empty header and row collections. Two tables are equal when their header text, headers and
 * rows match, and the hash code is built from the same three parts.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;

namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class PrintableTable<T> : GeneralData, IEquatable<PrintableTable<T>>
    {
        public Dictionary<string, string> Headers { get; set; }

        public List<T> Rows { get; set; }

        public PrintableTable()
        {
            Headers = new Dictionary<string, string>();
            Rows = new List<T>();
        }

        public bool Equals(PrintableTable<T> other)
        {
            if (other == null)
            {
                return false;
            }

            // The same instance is equal without comparing any contents.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // HeaderText is the inherited caption, and it is compared before the collections.
            if (!string.Equals(this.HeaderText, other.HeaderText))
            {
                return false;
            }

            if (!Headers.SequenceEqualSafe(other.Headers))
            {
                return false;
            }

            if (!this.Rows.SequenceEqualSafe(other.Rows))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // This uses the same parts as Equals, so equal tables give equal hash codes.
            return HashCode.Combine(this.HeaderText, this.Headers.GetEnumerableHashCode(), this.Rows.GetEnumerableHashCode()    );
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a PrintableTable of the same T casts to null, which returns
            // false.
            return this.Equals(obj as PrintableTable<T>);
        }
    }
}
