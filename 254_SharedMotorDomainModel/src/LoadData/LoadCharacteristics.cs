/*
 * LoadCharacteristics is an immutable holder for load curves: baseload and overload point lists in
 * relevant, additional and current-calculation variants, three extreme points, a baseload work
 * load, a simple-selection flag and a characteristic type. CreateLoadCharacteristics takes the raw
 * lists and merges the relevant and additional lists to find the extreme points, then hands
 * everything to the private constructor. CreatePowerCharacteristicsFromTorque and
 * CreatePowerCharacteristicsFromForce derive a new instance by passing every point through SZMath,
 * keeping null members null and leaving the source untouched. Clone deep-copies lists and points,
 * and Equals and GetHashCode cover every member so instances compare by content.
 * GetSpeedAtOperationPoint reads a speed from the stored points, with the rule chosen by the
 * simple-selection flag and the characteristic type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainModel.LoadData {
    /// <summary>
    /// All members are get-only and set once in the private constructor, so a changed variant is
    /// always a new instance. When adding a member, it must also be threaded through the
    /// constructor, the factory, both power conversions, Clone, Equals and GetHashCode, or copies
    /// and comparisons will silently drop it.
    /// </summary>
    public class LoadCharacteristics : EqualityComparerBase<LoadCharacteristics>, ICloneable<LoadCharacteristics>, ILoadCharacteristics {
        public IReadOnlyList<CurvePoint2D> RelevantBaseloadCurvePoints { get; }
        public IReadOnlyList<CurvePoint2D> RelevantOverloadCurvePoints { get; }
        public IReadOnlyList<CurvePoint2D> AdditionalBaseloadPoints { get; }
        public IReadOnlyList<CurvePoint2D> AdditionalOverloadPoints { get; }
        /// <summary>
        /// The two current-calculation lists are stored, converted, cloned and compared like the
        /// others, but they never feed the extreme-point search in the factory.
        /// </summary>
        public IReadOnlyList<CurvePoint2D> RelevantBaseloadCurvePointsForCurrentCalculation { get; }
        public IReadOnlyList<CurvePoint2D> RelevantOverloadCurvePointsForCurrentCalculation { get; }
        /// <summary>
        /// The three extreme points are computed once by the factory from the four relevant and
        /// additional lists. After a power conversion they hold the converted images of those
        /// points and are not searched again.
        /// </summary>
        public CurvePoint2D AbsMaxWorkLoadPoint { get; }
        public CurvePoint2D AbsMaxWorkSpeedPoint { get; }
        public CurvePoint2D AbsMinWorkSpeedPoint { get; }
        /// <summary>
        /// Filled from the factory's baseLoadTorque argument. In an instance made by a power
        /// conversion it holds the converted value, or null if either input was missing.
        /// </summary>
        public double? BaseLoadWorkLoad { get; }
        public bool IsSimpleSelection { get; }
        public CharacteristicType CharacteristicType { get; }

        /// <summary>
        /// Creates a new load points object based on other load points with changed relevant baseload and overload curve points.
        /// </summary>
        /// <param name="relevantBaseloadCurvePoints">Contains the points for the (M)Baseload</param>
        /// <param name="relevantOverloadCurvePoints">Contains the points for the (M)Overload</param>
        /// <param name="additionalBaseloadPoints">Contains the points for the (M)Additional Baseload</param>
        /// <param name="additionalOverloadPoints">Contains the points for the (M)Additional Overload</param>
        /// <param name="relevantBaseloadCurvePointsForCurrentCalculation">Contains the points for the (M)Baseload for the current calculation</param>
        /// <param name="relevantOverloadCurvePointsForCurrentCalculation">Contains the points for the (M)Overload for the current calculation</param>
        /// <param name="absMaxWorkLoadPoint">Contains the point of the maximum torque</param>
        /// <param name="absMaxWorkSpeedPoint">Contains the point of the maximum speed</param>
        /// <param name="absMinWorkSpeedPoint">Contains the point of the minimum speed</param>
        /// <param name="baseLoadWorkLoad">Contains the torque of the baseload</param>
        /// <param name="isSimpleSelection">Indicates whether the selection to which these load characteristics belong was created as a simple selection. If so, this is taken into account in the calculation.</param>
        /// <param name="characteristicType">Contains the type of load characteristics</param>
        private LoadCharacteristics(IReadOnlyList<CurvePoint2D> relevantBaseloadCurvePoints, IReadOnlyList<CurvePoint2D> relevantOverloadCurvePoints, IReadOnlyList<CurvePoint2D> additionalBaseloadPoints, IReadOnlyList<CurvePoint2D> additionalOverloadPoints, IReadOnlyList<CurvePoint2D> relevantBaseloadCurvePointsForCurrentCalculation, IReadOnlyList<CurvePoint2D> relevantOverloadCurvePointsForCurrentCalculation, CurvePoint2D absMaxWorkLoadPoint, CurvePoint2D absMaxWorkSpeedPoint, CurvePoint2D absMinWorkSpeedPoint, double? baseLoadWorkLoad, bool isSimpleSelection, CharacteristicType characteristicType) {
            // Only references are stored. The lists are not copied, so a caller that keeps and
            // mutates a concrete list it passed in will change this instance too. Clone is the way
            // to get independent data.
            RelevantBaseloadCurvePoints = relevantBaseloadCurvePoints;
            RelevantOverloadCurvePoints = relevantOverloadCurvePoints;
            AdditionalBaseloadPoints = additionalBaseloadPoints;
            AdditionalOverloadPoints = additionalOverloadPoints;
            RelevantBaseloadCurvePointsForCurrentCalculation = relevantBaseloadCurvePointsForCurrentCalculation;
            RelevantOverloadCurvePointsForCurrentCalculation = relevantOverloadCurvePointsForCurrentCalculation;
            AbsMaxWorkLoadPoint = absMaxWorkLoadPoint;
            AbsMaxWorkSpeedPoint = absMaxWorkSpeedPoint;
            AbsMinWorkSpeedPoint = absMinWorkSpeedPoint;
            BaseLoadWorkLoad = baseLoadWorkLoad;
            IsSimpleSelection = isSimpleSelection;
            CharacteristicType = characteristicType;
        }

        /// <summary>
        /// The extremes are derived from the relevant baseload, relevant overload, additional
        /// baseload and additional overload lists only. The current-calculation lists pass straight
        /// through. Any of the lists may be null; the search steps skip nulls.
        /// </summary>
        public static LoadCharacteristics CreateLoadCharacteristics(IReadOnlyList<CurvePoint2D> relevantBaseloadCurvePoints, IReadOnlyList<CurvePoint2D> relevantOverloadCurvePoints,
            IReadOnlyList<CurvePoint2D> additionalBaseloadPoints, IReadOnlyList<CurvePoint2D> additionalOverloadPoints,
            IReadOnlyList<CurvePoint2D> relevantBaseloadCurvePointsForCurrentCalculation, IReadOnlyList<CurvePoint2D> relevantOverloadCurvePointsForCurrentCalculation,
            double? baseLoadTorque, bool isSimpleSelection, CharacteristicType characteristicType) {
            CurvePoint2D absMaxWorkSpeedPoint = DetermineAbsMaxSpeed(relevantBaseloadCurvePoints, relevantOverloadCurvePoints, additionalBaseloadPoints, additionalOverloadPoints);
            CurvePoint2D absMaxWorkLoadPoint = DetermineAbsMaxTorque(relevantBaseloadCurvePoints, relevantOverloadCurvePoints, additionalBaseloadPoints, additionalOverloadPoints);
            CurvePoint2D absMinWorkSpeedPoint = DetermineAbsMinSpeed(relevantBaseloadCurvePoints, relevantOverloadCurvePoints, additionalBaseloadPoints, additionalOverloadPoints);
            return new LoadCharacteristics(relevantBaseloadCurvePoints, relevantOverloadCurvePoints, additionalBaseloadPoints, additionalOverloadPoints, relevantBaseloadCurvePointsForCurrentCalculation, relevantOverloadCurvePointsForCurrentCalculation, absMaxWorkLoadPoint, absMaxWorkSpeedPoint, absMinWorkSpeedPoint, baseLoadTorque, isSimpleSelection, characteristicType);
        }

        /// <summary>
        /// Finds the point with the largest Y, breaking ties on Y by the larger X. The start value
        /// (0,0) is returned when every list is null or empty, so the result is never null, and
        /// points with negative Y can never replace it. Example: (100,50), (200,50), (150,40) gives
        /// (100,50) first, then (200,50) through the tie branch, and (150,40) is lower, so the
        /// result is (200,50).
        /// </summary>
        private static CurvePoint2D DetermineAbsMaxTorque(IReadOnlyList<CurvePoint2D> relevantBaseloadCurvePoints, IReadOnlyList<CurvePoint2D> relevantOverloadCurvePoints, IReadOnlyList<CurvePoint2D> additionalBaseloadPoints, IReadOnlyList<CurvePoint2D> additionalOverloadPoints) {
            CurvePoint2D absMaxTorque = new CurvePoint2D(0, 0);
            List<CurvePoint2D> allTorquePoints = new List<CurvePoint2D>();
            if (relevantBaseloadCurvePoints != null) {
                allTorquePoints.AddRange(relevantBaseloadCurvePoints);
            }
            if (relevantOverloadCurvePoints != null) {
                allTorquePoints.AddRange(relevantOverloadCurvePoints);
            }
            if (additionalBaseloadPoints != null) {
                allTorquePoints.AddRange(additionalBaseloadPoints);
            }
            if (additionalOverloadPoints != null) {
                allTorquePoints.AddRange(additionalOverloadPoints);
            }
            // Lists are scanned in the order baseload, overload, additional baseload, additional
            // overload. The winner is stored as a fresh CurvePoint2D, not as the caller's
            // instance.
            foreach (var torquePoint in allTorquePoints) {
                if (torquePoint.Y.IsGreater(absMaxTorque.Y)) {
                    absMaxTorque = new CurvePoint2D(torquePoint.X, torquePoint.Y);
                }
                else if (torquePoint.Y.IsEqual(absMaxTorque.Y) && torquePoint.X.IsGreater(absMaxTorque.X)) {
                    // If torques are equal use the higher speed
                    absMaxTorque = new CurvePoint2D(torquePoint.X, torquePoint.Y);
                }
            }
            return absMaxTorque;
        }

        /// <summary>
        /// Finds the point with the largest X. The comparison is strict, so when two points share
        /// the top X, the one met first in list order wins. Example: (300,10) in the baseload list
        /// and (300,80) in the overload list gives (300,10). With no points, or only negative X
        /// values, the result is (0,0).
        /// </summary>
        private static CurvePoint2D DetermineAbsMaxSpeed(IReadOnlyList<CurvePoint2D> relevantBaseloadCurvePoints, IReadOnlyList<CurvePoint2D> relevantOverloadCurvePoints, IReadOnlyList<CurvePoint2D> additionalBaseloadPoints, IReadOnlyList<CurvePoint2D> additionalOverloadPoints) {
            var absMaxSpeed = new CurvePoint2D(0, 0);
            List<CurvePoint2D> allSpeedPoints = new List<CurvePoint2D>();
            if (relevantBaseloadCurvePoints != null) {
                allSpeedPoints.AddRange(relevantBaseloadCurvePoints);
            }
            if (relevantOverloadCurvePoints != null) {
                allSpeedPoints.AddRange(relevantOverloadCurvePoints);
            }
            if (additionalBaseloadPoints != null) {
                allSpeedPoints.AddRange(additionalBaseloadPoints);
            }
            if (additionalOverloadPoints != null) {
                allSpeedPoints.AddRange(additionalOverloadPoints);
            }
            foreach (var speedPoint in allSpeedPoints) {
                if (speedPoint.X.IsGreater(absMaxSpeed.X)) {
                    absMaxSpeed = new CurvePoint2D(speedPoint.X, speedPoint.Y);
                }
            }
            return absMaxSpeed;
        }

        /// <summary>
        /// Same scan as the maximum-speed search but for the smallest X, starting from X =
        /// double.MaxValue. When every list is null or empty, that start point (double.MaxValue, 0)
        /// is returned unchanged, so callers must not read its X as a real speed. Unlike the
        /// maximum search, negative X values can win here. Ties keep the first point met.
        /// </summary>
        private static CurvePoint2D DetermineAbsMinSpeed(IReadOnlyList<CurvePoint2D> relevantBaseloadCurvePoints, IReadOnlyList<CurvePoint2D> relevantOverloadCurvePoints, IReadOnlyList<CurvePoint2D> additionalBaseloadPoints, IReadOnlyList<CurvePoint2D> additionalOverloadPoints) {
            var absMinSpeed = new CurvePoint2D(double.MaxValue, 0);
            List<CurvePoint2D> allSpeedPoints = new();
            if (relevantBaseloadCurvePoints != null) {
                allSpeedPoints.AddRange(relevantBaseloadCurvePoints);
            }
            if (relevantOverloadCurvePoints != null) {
                allSpeedPoints.AddRange(relevantOverloadCurvePoints);
            }
            if (additionalBaseloadPoints != null) {
                allSpeedPoints.AddRange(additionalBaseloadPoints);
            }
            if (additionalOverloadPoints != null) {
                allSpeedPoints.AddRange(additionalOverloadPoints);
            }
            foreach (var speedPoint in allSpeedPoints) {
                if (speedPoint.X.IsLower(absMinSpeed.X)) {
                    absMinSpeed = new CurvePoint2D(speedPoint.X, speedPoint.Y);
                }
            }
            return absMinSpeed;
        }

        /// <summary>
        /// The additional lists are converted point by point into new lists. The relevant and
        /// current-calculation lists use the list overload of SZMath.PowerFromTorque. A null list
        /// stays null rather than becoming empty.
        /// </summary>
        public LoadCharacteristics CreatePowerCharacteristicsFromTorque(double? ratedWorkSpeedAdjusted) {
            List<CurvePoint2D> AdditionalBaseloadPointsTransformed = null;
            if (this.AdditionalBaseloadPoints != null) {
                AdditionalBaseloadPointsTransformed = new List<CurvePoint2D>();
                foreach (CurvePoint2D curvePoint2D in this.AdditionalBaseloadPoints) {
                    AdditionalBaseloadPointsTransformed.Add(SZMath.PowerFromTorque(curvePoint2D));
                }
            }
            List<CurvePoint2D> AdditionalOverloadPointsTransformed = null;
            if (this.AdditionalOverloadPoints != null) {
                AdditionalOverloadPointsTransformed = new List<CurvePoint2D>();
                foreach (CurvePoint2D curvePoint2D in this.AdditionalOverloadPoints) {
                    AdditionalOverloadPointsTransformed.Add(SZMath.PowerFromTorque(curvePoint2D));
                }
            }
            // Arguments follow the constructor order: the converted AbsMaxWorkLoadPoint goes in
            // the max-load slot. The baseload value is converted with ratedWorkSpeedAdjusted as
            // its speed, and only when both values are present; otherwise it becomes null. The
            // flag and the type are carried over unchanged.
            return new LoadCharacteristics(
                this.RelevantBaseloadCurvePoints != null ? SZMath.PowerFromTorque(this.RelevantBaseloadCurvePoints) : null,
                this.RelevantOverloadCurvePoints != null ? SZMath.PowerFromTorque(this.RelevantOverloadCurvePoints) : null,
                AdditionalBaseloadPointsTransformed, 
                AdditionalOverloadPointsTransformed, 
                this.RelevantBaseloadCurvePointsForCurrentCalculation != null ? SZMath.PowerFromTorque(this.RelevantBaseloadCurvePointsForCurrentCalculation) : null,
                this.RelevantOverloadCurvePointsForCurrentCalculation != null ? SZMath.PowerFromTorque(this.RelevantOverloadCurvePointsForCurrentCalculation) : null,
                this.AbsMaxWorkLoadPoint != null ? SZMath.PowerFromTorque(this.AbsMaxWorkLoadPoint) : null,
                this.AbsMaxWorkSpeedPoint != null ? SZMath.PowerFromTorque(this.AbsMaxWorkSpeedPoint) : null,
                this.AbsMinWorkSpeedPoint != null ? SZMath.PowerFromTorque(this.AbsMinWorkSpeedPoint) : null,
                (this.BaseLoadWorkLoad != null && ratedWorkSpeedAdjusted != null) ? SZMath.PowerFromTorque((double)ratedWorkSpeedAdjusted, (double)this.BaseLoadWorkLoad) : null, 
                this.IsSimpleSelection, 
                this.CharacteristicType);
        }

        /// <summary>
        /// Mirrors the torque conversion step for step but calls SZMath.PowerFromForce, so the two
        /// methods must be kept in step when members change.
        /// </summary>
        public LoadCharacteristics CreatePowerCharacteristicsFromForce(double? ratedWorkSpeedAdjusted) {
            List<CurvePoint2D> AdditionalBaseloadPointsTransformed = null;
            if (this.AdditionalBaseloadPoints != null) {
                AdditionalBaseloadPointsTransformed = new List<CurvePoint2D>();
                foreach (CurvePoint2D curvePoint2D in this.AdditionalBaseloadPoints) {
                    AdditionalBaseloadPointsTransformed.Add(SZMath.PowerFromForce(curvePoint2D));
                }
            }
            List<CurvePoint2D> AdditionalOverloadPointsTransformed = null;
            if (this.AdditionalOverloadPoints != null) {
                AdditionalOverloadPointsTransformed = new List<CurvePoint2D>();
                foreach (CurvePoint2D curvePoint2D in this.AdditionalOverloadPoints) {
                    AdditionalOverloadPointsTransformed.Add(SZMath.PowerFromForce(curvePoint2D));
                }
            }
            // As in the torque version, the extreme points are converted rather than searched
            // again, and BaseLoadWorkLoad is converted only when both it and
            // ratedWorkSpeedAdjusted are non-null.
            return new LoadCharacteristics(
                this.RelevantBaseloadCurvePoints != null ? SZMath.PowerFromForce(this.RelevantBaseloadCurvePoints) : null,
                this.RelevantOverloadCurvePoints != null ? SZMath.PowerFromForce(this.RelevantOverloadCurvePoints) : null,
                AdditionalBaseloadPointsTransformed, 
                AdditionalOverloadPointsTransformed, 
                this.RelevantBaseloadCurvePointsForCurrentCalculation != null ? SZMath.PowerFromForce(this.RelevantBaseloadCurvePointsForCurrentCalculation) : null,
                this.RelevantOverloadCurvePointsForCurrentCalculation != null ? SZMath.PowerFromForce(this.RelevantOverloadCurvePointsForCurrentCalculation) : null,
                this.AbsMaxWorkLoadPoint != null ? SZMath.PowerFromForce(this.AbsMaxWorkLoadPoint) : null,
                this.AbsMaxWorkSpeedPoint != null ? SZMath.PowerFromForce(this.AbsMaxWorkSpeedPoint) : null,
                this.AbsMinWorkSpeedPoint != null ? SZMath.PowerFromForce(this.AbsMinWorkSpeedPoint) : null,
                (this.BaseLoadWorkLoad != null && ratedWorkSpeedAdjusted != null) ? SZMath.PowerFromForce((double)ratedWorkSpeedAdjusted, (double)this.BaseLoadWorkLoad) : null, 
                this.IsSimpleSelection, 
                this.CharacteristicType);
        }

        #region Clone

        /// <summary>
        /// Each non-null list is rebuilt as a new List of cloned points, and each non-null extreme
        /// point is cloned. Null members stay null. The nullable double, the flag and the enum are
        /// value types, so they are copied as is.
        /// </summary>
        public LoadCharacteristics Clone() {
            return new LoadCharacteristics(RelevantBaseloadCurvePoints?.CloneEnumerable()?.ToList(), RelevantOverloadCurvePoints?.CloneEnumerable()?.ToList(), AdditionalBaseloadPoints?.CloneEnumerable()?.ToList(), AdditionalOverloadPoints?.CloneEnumerable()?.ToList(), RelevantBaseloadCurvePointsForCurrentCalculation?.CloneEnumerable()?.ToList(), RelevantOverloadCurvePointsForCurrentCalculation?.CloneEnumerable()?.ToList(),
                AbsMaxWorkLoadPoint?.Clone(), AbsMaxWorkSpeedPoint?.Clone(), AbsMinWorkSpeedPoint?.Clone(), BaseLoadWorkLoad, IsSimpleSelection, CharacteristicType);
        }

        #endregion



        /// <summary>
        /// Public so other code can hash point lists the same way this class does. A null list
        /// gives 0. Because HashCode.Add combines in order, the same points in a different order
        /// normally give a different hash, in line with the ordered list comparison in Equals.
        /// </summary>
        public static int GetHashCodeCurvePointList(IReadOnlyList<CurvePoint2D> list) {
            if (list == null) {
                return 0;
            }

            var hash = new HashCode();
            // to add 3 as a protection against 0 curvepoints in list
            hash.Add(list.Count + 3);

            foreach (var point in list) {
                hash.Add(point);
            }

            return hash.ToHashCode();
        }

        /// <summary>
        /// Returns false for null or any object that is not a LoadCharacteristics. The members are
        /// then checked one by one and the method returns false at the first mismatch. The six
        /// lists are compared with SequenceEqualSafe in the same order as in GetHashCode.
        /// </summary>
        public override bool Equals(object obj) {
            var loadCharacteristics = obj as LoadCharacteristics;
            if (loadCharacteristics == null) {
                return false;
            }

            if (!RelevantBaseloadCurvePoints.SequenceEqualSafe(loadCharacteristics.RelevantBaseloadCurvePoints)) {
                return false;
            }

            if (!RelevantOverloadCurvePoints.SequenceEqualSafe(loadCharacteristics.RelevantOverloadCurvePoints)) {
                return false;
            }

            if (!AdditionalBaseloadPoints.SequenceEqualSafe(loadCharacteristics.AdditionalBaseloadPoints)) {
                return false;
            }

            if (!AdditionalOverloadPoints.SequenceEqualSafe(loadCharacteristics.AdditionalOverloadPoints)) {
                return false;
            }

            if (!RelevantBaseloadCurvePointsForCurrentCalculation.SequenceEqualSafe(loadCharacteristics.RelevantBaseloadCurvePointsForCurrentCalculation)) {
                return false;
            }

            if (!RelevantOverloadCurvePointsForCurrentCalculation.SequenceEqualSafe(loadCharacteristics.RelevantOverloadCurvePointsForCurrentCalculation)) {
                return false;
            }

            // Each extreme point is checked in two steps. The first catches the case where this
            // side is null but the other is not. The second, run only when this side is non-null,
            // delegates to CurvePoint2D.Equals. If both are null, neither step fires and the pair
            // counts as equal.
            if (AbsMaxWorkLoadPoint == null && loadCharacteristics.AbsMaxWorkLoadPoint != null) {
                return false;
            }

            if (AbsMaxWorkLoadPoint != null && !AbsMaxWorkLoadPoint.Equals(loadCharacteristics.AbsMaxWorkLoadPoint))
                return false;

            if (AbsMaxWorkSpeedPoint == null && loadCharacteristics.AbsMaxWorkSpeedPoint != null) {
                return false;
            }

            if (AbsMaxWorkSpeedPoint != null && !AbsMaxWorkSpeedPoint.Equals(loadCharacteristics.AbsMaxWorkSpeedPoint))
                return false;

            if (AbsMinWorkSpeedPoint == null && loadCharacteristics.AbsMinWorkSpeedPoint != null) {
                return false;
            }

            if (AbsMinWorkSpeedPoint != null && !AbsMinWorkSpeedPoint.Equals(loadCharacteristics.AbsMinWorkSpeedPoint))
                return false;

            // The nullable baseload value is compared with IsNullableEqual rather than ==, and the
            // flag and the enum are then compared directly.
            if (!BaseLoadWorkLoad.IsNullableEqual(loadCharacteristics.BaseLoadWorkLoad)) {
                return false;
            }

            if (IsSimpleSelection != loadCharacteristics.IsSimpleSelection) {
                return false;
            }

            if (CharacteristicType != loadCharacteristics.CharacteristicType) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes the same twelve members that Equals compares. Each list goes through
        /// GetHashCodeCurvePointList, and the points and scalars are added directly to the
        /// HashCode.
        /// </summary>
        public override int GetHashCode() {
            var hash = new HashCode();
            hash.Add(GetHashCodeCurvePointList(RelevantBaseloadCurvePoints));
            hash.Add(GetHashCodeCurvePointList(RelevantOverloadCurvePoints));
            hash.Add(GetHashCodeCurvePointList(AdditionalBaseloadPoints));
            hash.Add(GetHashCodeCurvePointList(AdditionalOverloadPoints));
            hash.Add(GetHashCodeCurvePointList(RelevantBaseloadCurvePointsForCurrentCalculation));
            hash.Add(GetHashCodeCurvePointList(RelevantOverloadCurvePointsForCurrentCalculation));
            hash.Add(AbsMaxWorkLoadPoint);
            hash.Add(AbsMaxWorkSpeedPoint);
            hash.Add(AbsMinWorkSpeedPoint);
            hash.Add(BaseLoadWorkLoad);
            hash.Add(IsSimpleSelection);
            hash.Add(CharacteristicType);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Returns the speed at the operation point of the load characteristic, or null if it cannot be determined.
        /// </summary>
        public double? GetSpeedAtOperationPoint() {
            // Simple selections take precedence over the characteristic type: the speed is the X
            // of the first additional baseload point, or null when that list is empty.
            if (IsSimpleSelection) {
                var firstadditionalBaseloadPoint = AdditionalBaseloadPoints.FirstOrDefault();
                return firstadditionalBaseloadPoint?.X;
            }
            // The characteristic type decides which stored point carries the operating speed. A
            // type with no case here falls through to null.
            switch (CharacteristicType) {
                case CharacteristicType.ConstantTorque:
                // For constant and linear torque, the operating speed is the X of the last
                // relevant baseload point, and only when there are at least two points. Example:
                // points at X 0 and 1500 give 1500. A single point breaks out and yields null.
                case CharacteristicType.LinearTorque: {
                    if (RelevantBaseloadCurvePoints.Count > 1) {
                        return RelevantBaseloadCurvePoints[RelevantBaseloadCurvePoints.Count - 1].X;
                    }
                    break;
                }
                // For square torque and constant power, the operating speed is the X of the first
                // relevant baseload point. Example: points at X 1500 and 3000 give 1500. An empty
                // list yields null.
                case CharacteristicType.SquareTorque:
                case CharacteristicType.ConstantPower: {
                    if (RelevantBaseloadCurvePoints.Count > 0) {
                        return RelevantBaseloadCurvePoints[0].X;
                    }

                break;
                }
                // For load-points-only characteristics, the largest X among the additional
                // baseload points is returned. Example: X values 800, 1200 and 1000 give 1200. An
                // empty list gives null.
                case CharacteristicType.OnlyLoadPoints: {
                    return AdditionalBaseloadPoints.Count > 0 ? AdditionalBaseloadPoints.Select(pt => pt.X).Max() : null;
                }
            }
            
            // Reached when the type has no case above or its point list is too short to give a
            // speed.
            return null;
        }
    }
}
