/*
 * Holds the result of restoring frequency converters after a load. It is a map from each
 * caller-supplied key to the converter data ID and base type order number that now apply, and the
 * restore service puts in only the entries that changed. Clone rebuilds every value. Equals and
 * GetHashCode compare map contents and treat a null map as a separate state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_RestoreFreqConvAfterLoad
{
    public class RestoreFreqConvAfterLoadResult : EqualityComparerBase<RestoreFreqConvAfterLoadResult>, ICloneable<RestoreFreqConvAfterLoadResult>
    {
        /// <summary>
        ///     Gets a dictionary with ids and the corresponding frequency converter data ids and basetypes.
        /// </summary>
        public IReadOnlyDictionary<string, FreqConvDataIdAndBaseType> FreqConvDataIdsAndBaseTypes { get; }

        #region Constructor

        public RestoreFreqConvAfterLoadResult(IReadOnlyDictionary<string, FreqConvDataIdAndBaseType> dataIdsAndBaseTypes)
        {
            FreqConvDataIdsAndBaseTypes = dataIdsAndBaseTypes;
        }

        #endregion

        #region ICloneable interface

        public RestoreFreqConvAfterLoadResult Clone()
        {
            // A null map is carried over as null, so the clone stays equal to its original.
            if (FreqConvDataIdsAndBaseTypes == null)
            {
                return new RestoreFreqConvAfterLoadResult(null);
            }

            var clonedResult = new Dictionary<string, FreqConvDataIdAndBaseType>();

            foreach (var entry in FreqConvDataIdsAndBaseTypes)
            {
                // Every value becomes a new FreqConvDataIdAndBaseType built from the same DataId
                // and BaseTypeOrderNumber, so the original and the clone share no value instances.
                clonedResult.Add(entry.Key, new FreqConvDataIdAndBaseType(entry.Value.DataId, entry.Value.BaseTypeOrderNumber));
            }

            return new RestoreFreqConvAfterLoadResult(clonedResult);
        }

        #endregion

        #region Equals and hashcode

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is RestoreFreqConvAfterLoadResult other))
            {
                return false;
            }

            // Two null maps are equal, but a null map and a non-null one are not; for example,
            // null compared with an empty map gives false.
            if (FreqConvDataIdsAndBaseTypes == null || other.FreqConvDataIdsAndBaseTypes == null)
            {
                // only one of both is null
                if (!(FreqConvDataIdsAndBaseTypes == null && other.FreqConvDataIdsAndBaseTypes == null))
                {
                    return false;
                }
            }
            else
            {
                if (!FreqConvDataIdsAndBaseTypes.ReadOnlyDictionariesEqual(other.FreqConvDataIdsAndBaseTypes))
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            var hash = default(HashCode);

            if (FreqConvDataIdsAndBaseTypes != null)
            {
                // Keys are sorted first because dictionary enumeration order is undefined, so two
                // maps holding the same entries added in a different order still hash alike. A
                // null map leaves the hash in its empty state.
                var orderedSet = FreqConvDataIdsAndBaseTypes.OrderBy(a => a.Key);
                hash.Add(orderedSet.GetEnumerableHashCode());
            }

            return hash.ToHashCode();
        }

        #endregion
    }
}
