/*
 * Holds the output of motion-profile curve creation: a dictionary from a series key to that
 * series' 2D curve points. Clone makes a deep copy down to each point. Equals and the hash are
 * delegated to dictionary and enumerable helper extensions.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using System.Collections.Generic;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves
{
    public class CreateMotionProfileCurvesResult : ICloneable<CreateMotionProfileCurvesResult>, IEquatable<CreateMotionProfileCurvesResult>
    {
        /// <summary>
        /// CurveDataSeriesCollection: Key ... DataPointClassification (style/DataType), Values: curve data points in views.
        /// </summary>
        public Dictionary<string, ICollection<CurvePoint2D>> CurveDataSeriesCollection
        {
            get; set;
        }

        /// <summary>
        /// Keeps the given dictionary by reference, so later changes to it are seen by this result.
        /// </summary>
        public CreateMotionProfileCurvesResult(Dictionary<string, ICollection<CurvePoint2D>> curveDataSeriesCollection)
        {
            this.CurveDataSeriesCollection = curveDataSeriesCollection;
        }

        /// <summary>
        /// Leaves CurveDataSeriesCollection null.
        /// </summary>
        public CreateMotionProfileCurvesResult()
        {
        }

        public CreateMotionProfileCurvesResult Clone()
        {
            // Because the clone starts from the parameterless constructor, a null collection is
            // cloned as null rather than as an empty dictionary.
            CreateMotionProfileCurvesResult clone = new();
            if (CurveDataSeriesCollection != null)
            {
                // The new dictionary is sized to the source count. Every series becomes a new List
                // of cloned points, whatever collection type it had in the source, so editing the
                // clone leaves the original's points untouched.
                clone = new(new(CurveDataSeriesCollection.Count));
                foreach (KeyValuePair<string, ICollection<CurvePoint2D>> dic in CurveDataSeriesCollection)
                {
                    List<CurvePoint2D> list = new(dic.Value.Count);
                    foreach (CurvePoint2D point in dic.Value)
                    {
                        list.Add(point.Clone());
                    }

                    clone.CurveDataSeriesCollection.Add(dic.Key, list);
                }

            }

            return clone;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CreateMotionProfileCurvesResult);
        }

        public bool Equals(CreateMotionProfileCurvesResult? other)
        {
            return other is not null &&
                   this.CurveDataSeriesCollection.DictionariesEqual(other.CurveDataSeriesCollection);
        }

        public override int GetHashCode()
        {
            // Combines only the single enumerable hash of the dictionary.
            return System.HashCode.Combine(this.CurveDataSeriesCollection.GetEnumerableHashCode());
        }
    }
}
