/*
 * Maps order-number prefixes to position patterns and turns an order number into a pattern string
 * for matching. Prefix and pattern pairs are loaded into a character tree of IndexNode objects,
 * and each node holds an optional PatternData where a loaded key ends. FindPattern walks that tree
 * along the order number. At each step it follows the exact character, a '_' branch in a stored
 * key, or every branch when the order number has '?' or '.', and it merges all patterns it
 * collects. CreateLikePattern then lays the merged pattern over the order number and writes '_'
 * wherever any character may stand.
 */
using Shared.Database.Infrastructure.Entities.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Shared.Database.Infrastructure.Compare.OrderNumberPattern
{
    /// <summary>
    /// Tree node: Nodes maps the next key character to its child, and Data stays null unless a
    /// loaded key ends exactly at this node.
    /// </summary>
    public class IndexNode<T>
    {
        public IDictionary<char, IndexNode<T>> Nodes { get; } = new Dictionary<char, IndexNode<T>>(1);
        public IOrderNumberData<T> Data { get; set; } = null;
    }

    public class PatternData : IOrderNumberData<string>, IEquatable<IOrderNumberData<string>>
    {
        public PatternData(string value)
        {
            this.Value = value;
        }
        public string Value { get; }

        /// <summary>
        /// Keeps the longer value (this one when lengths are equal) and copies every '_' of the
        /// shorter value into the same position. For example, "XX_X" merged with "X_" gives "X__X".
        /// A null other, or one with a null value, returns this instance unchanged.
        /// </summary>
        public IOrderNumberData<string> Merge(IOrderNumberData<string> other)
        {
            if (other == null || other.Value == null) return this;

            StringBuilder longerString;
            string shorterString;
            if (Value.Length >= other.Value.Length)
            {
                longerString = new StringBuilder(this.Value);
                shorterString = other.Value;
            }
            else
            {
                longerString = new StringBuilder(other.Value);
                shorterString = this.Value;
            }

            for (int i = 0; i < shorterString.Length; i++)
            {
                if (shorterString[i] == OrderNumberPattern.Any)
                {
                    longerString[i] = OrderNumberPattern.Any;
                }
            }

            return new PatternData(longerString.ToString());
        }

        /// <summary>
        /// Equal only when the other value is non-null and the two strings are identical under
        /// ordinal == comparison.
        /// </summary>
        public bool Equals(IOrderNumberData<string> other)
        {
            if (other == null || other.Value == null) return false;

            return Value == other.Value;
        }

        public override string ToString()
        {
            return Value;
        }
    }

    public class OrderNumberPattern
    {
        /// <summary>
        /// Marks a position where any character is accepted; FindPattern also treats it as a
        /// wildcard when it appears inside stored keys.
        /// </summary>
        public const char Any = '_';
        /// <summary>
        /// Used for positions past the end of a pattern, which keep the order number's own
        /// character.
        /// </summary>
        public const char Specific = 'X';

        private IndexNode<string> _root = new IndexNode<string>();

        /// <summary>
        /// Item1 is the key prefix and Item2 its pattern; a later entry whose key is already loaded
        /// replaces the earlier pattern.
        /// </summary>
        public void Load(IList<Tuple<string, string>> input)
        {
            foreach (var tmp in input)
            {
                AddData(tmp.Item1, tmp.Item2);
            }
        }

        public void Load(IList<OrderNumberPatternDb> input)
        {
            foreach (var tmp in input)
            {

                AddData(tmp.OrderNumberPrefix, tmp.Pattern);
            }
        }

        /// <summary>
        /// Walks or creates one node per key character and stores the pattern on the last node; an
        /// empty key stores it on the root.
        /// </summary>
        public void AddData(string key, string pattern)
        {
            var actual = _root;
            foreach (var c in key)
            {
                if (actual.Nodes.ContainsKey(c))
                {
                    actual = actual.Nodes[c];
                }
                else
                {
                    var newNode = new IndexNode<string>();
                    actual.Nodes[c] = newNode;
                    actual = newNode;
                }
            }

            actual.Data = new PatternData(pattern);
        }

        /// <summary>
        /// Returns null when no pattern is found or the pattern is empty. Example: order number
        /// "AB?D1" with pattern "X_X" gives "A__D1", since position 1 is '_' in the pattern,
        /// position 2 is '?' in the order number, and positions 3 and 4 lie past the pattern and
        /// are copied.
        /// </summary>
        public string CreateLikePattern(string orderNumber)
        {
            var pattern = FindPattern(orderNumber);
            if (string.IsNullOrEmpty(pattern))
            {
                return null;
            }

            // Characters beyond the end of the pattern are treated as specific characters.
            StringBuilder sb = new StringBuilder(orderNumber.Length);

            for (int i = 0; i < orderNumber.Length; i++)
            {
                var patternChar = i < pattern.Length ? pattern[i] : OrderNumberPattern.Specific;
                var charToCompare = orderNumber[i];

                if (patternChar == OrderNumberPattern.Any)
                {
                    sb.Append(OrderNumberPattern.Any);
                }
                else
                {
                    if (charToCompare == '?' || charToCompare == '.')
                    {
                        sb.Append(OrderNumberPattern.Any);
                    }
                    else
                    {
                        sb.Append(charToCompare);
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Keeps the set of nodes reached so far and advances all of them by one order-number
        /// character per step; the walk stops early once no node is left.
        /// </summary>
        public string FindPattern(string orderNumber)
        {
            IList<IOrderNumberData<string>> foundPatterns = new List<IOrderNumberData<string>>();
            IList<IndexNode<string>> actualNodes = new List<IndexNode<string>>() { _root };

            foreach (var c in orderNumber)
            {
                if (actualNodes.Count == 0)
                {
                    break;
                }
                List<IndexNode<string>> nodesToProcess = new List<IndexNode<string>>();

                foreach (var node in actualNodes)
                {
                    // A node's pattern is collected when the next character is read, so a key
                    // contributes only if the order number continues past it.
                    if (node.Data != null)
                    {
                        foundPatterns.Add(node.Data);
                    }

                    // An exact child wins. A stored '_' child is taken only if there is no exact
                    // child, and '?' or '.' in the order number fans out to every child only if
                    // neither exists.
                    if (node.Nodes.ContainsKey(c))
                    {
                        nodesToProcess.Add(node.Nodes[c]);
                    }
                    else
                    {
                        if (node.Nodes.ContainsKey(OrderNumberPattern.Any))
                        {
                            nodesToProcess.Add(node.Nodes[OrderNumberPattern.Any]);
                        }
                        else
                        {
                            if (c == '?' || c == '.')
                            {
                                nodesToProcess.AddRange(node.Nodes.Values);
                            }
                        }
                    }
                }

                actualNodes = nodesToProcess;
            }

            // A single match is returned as is, several matches are merged in the order found, and
            // no match gives null.
            if (foundPatterns.Count == 1)
            {
                return foundPatterns[0].Value;
            }

            IOrderNumberData<string> retVal = null;
            foreach (var pattern in foundPatterns)
            {
                if (retVal == null)
                {
                    retVal = pattern;
                }
                else
                {
                    retVal = retVal.Merge(pattern);
                }
            }

            return retVal?.Value;
        }
    }
}
