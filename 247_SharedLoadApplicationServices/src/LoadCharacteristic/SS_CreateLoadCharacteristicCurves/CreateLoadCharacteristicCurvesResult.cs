using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;

namespace Shared.Load.ApplicationServices.LoadCharacteristic.SS_CreateLoadCharacteristicCurves
{
    /// <summary>
    /// Result of creating load characteristic curves: point series keyed by series name.
    /// </summary>
    public class CreateLoadCharacteristicCurvesResult : ICloneable<CreateLoadCharacteristicCurvesResult>, IEquatable<CreateLoadCharacteristicCurvesResult>
    {
        /// <summary>
        /// Gets or sets the curve data series collection.
        /// </summary>
        /// <value>The curve data series collection.</value>
        public Dictionary<string, ICollection<CurvePoint2D>> CurveDataSeriesCollection { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateLoadCharacteristicCurvesResult" /> class.
        /// </summary>
        /// <param name="curveDataSeriesCollection">The curve data series collection.</param>
        public CreateLoadCharacteristicCurvesResult(Dictionary<string, ICollection<CurvePoint2D>> curveDataSeriesCollection)
        {
            // Stores the caller's dictionary by reference, so later changes to it show through
            // this result.
            CurveDataSeriesCollection = curveDataSeriesCollection;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateLoadCharacteristicCurvesResult" /> class.
        /// </summary>
        public CreateLoadCharacteristicCurvesResult()
        {
        }
        /// <summary>
        /// Creates the deep copy.
        /// </summary>
        /// <returns>The copied <see cref="CreateLoadCharacteristicCurvesResult" />.</returns>
        public CreateLoadCharacteristicCurvesResult Clone()
        {
            // The parameterless constructor leaves the collection null, so a null collection stays
            // null in the copy.
            var clonedCreateLoadCharacteristicCurvesResult = new CreateLoadCharacteristicCurvesResult();
            if (CurveDataSeriesCollection != null)
            {
                // Keys are reused as they are, and each series becomes a new List of cloned
                // points, whatever collection type it had. The cast through object compiles
                // whatever CloneDictionary declares, but it throws at run time if the returned
                // instance is not this exact Dictionary type.
                clonedCreateLoadCharacteristicCurvesResult.CurveDataSeriesCollection =
                    (Dictionary<string, ICollection<CurvePoint2D>>)(object)CurveDataSeriesCollection.CloneDictionary(
                        a => a,
                        b => (ICollection<CurvePoint2D>)b.CloneEnumerable().ToList()
                    );
            }
            return clonedCreateLoadCharacteristicCurvesResult;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object? obj)
        {
            return Equals(obj as CreateLoadCharacteristicCurvesResult);
        }
        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns><c>true</c> if the current object is equal to the <paramref name="other" /> parameter; otherwise, <c>false</c>.</returns>
        public bool Equals(CreateLoadCharacteristicCurvesResult? other)
        {
            // Equality compares the series content by key rather than the dictionary reference. A
            // null other is unequal.
            return other != null && CurveDataSeriesCollection.DictionariesEqual(other.CurveDataSeriesCollection);
        }
        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Must stay consistent with DictionariesEqual so that equal results give equal hash
            // codes.
            return HashCode.Combine(CurveDataSeriesCollection.GetEnumerableHashCode());
        }
    }
}
