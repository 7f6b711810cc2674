/*
 * Immutable set of references to a basis cable, an adapter cable and additional articles for one
 * connection variant; ConnectionVariantInfo nests it and clones it together with its own data.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.ApplicationServices.Common
{
    public class ConnectionCableRefs : EqualityComparerBase<ConnectionCableRefs>, ICloneable<ConnectionCableRefs>
    {
        /// <summary>
        /// The 7 / 13 signal basis cable/line
        /// </summary>
        public string BasicCable { get; }

        /// <summary>
        /// The 7 / 13 signal adapter
        /// </summary>
        public string AdapterCable { get; }

        /// <summary>
        /// The 7 / 13 signal additional articles
        /// </summary>
        public IEnumerable<string> AdditionalArticles { get; }

        public ConnectionCableRefs(string basicCable, string adapterCable, IEnumerable<string> additionalArticles)
        {
            BasicCable = basicCable;
            AdapterCable = adapterCable;
            AdditionalArticles = additionalArticles;
        }


        /// <summary>
        /// The additional articles are copied into a new List, so the clone holds its own
        /// collection; the two strings are shared.
        /// </summary>
        public ConnectionCableRefs Clone()
        {
            return new ConnectionCableRefs(BasicCable, AdapterCable, new List<string>(AdditionalArticles));
        }


        /// <summary>
        /// There is no GetType check here: any object castable to ConnectionCableRefs, including a
        /// derived type, is compared field by field.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            var o = obj as ConnectionCableRefs;
            if (o == null)
            {
                return false;
            }

            if (!Equals(BasicCable, o.BasicCable)) return false;
            if (!Equals(AdapterCable, o.AdapterCable)) return false;
            if (!AdditionalArticles.SequenceEqualSafe(o.AdditionalArticles)) return false;

            return true;
        }


        /// <summary>
        /// Mixes both strings with GetEnumerableHashCode of the articles, the same fields that
        /// Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(BasicCable,
                AdapterCable,
                AdditionalArticles.GetEnumerableHashCode());
        }
    }
}
