/*
 * Holds a load cycle's points together with extremes worked out ahead of time: the largest-torque
 * point, the largest-speed point, the index of each, the maximum power and the minimum speed. The
 * static factories fill these in during one pass, and CreateFromCalculatedLoadPoints first
 * converts calculated points, scaling speed and acceleration and deriving the pause flag and
 * operation mode. The constructors only store what they are given, so their values agree with the
 * points only when they come from a factory. Read-only interface properties expose the same state,
 * and the class round-trips through ISerializable and the JSON constructor.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Newtonsoft.Json.Linq;

namespace Shared.Common.DomainModel.Commons.Load;

/// <summary>
/// Represents a loadcycle used for dimensioning
/// </summary>
[Serializable]
public sealed class LoadCycle4DimensioningMaxValues : EqualityComparerBase<LoadCycle4DimensioningMaxValues>, ICloneable<LoadCycle4DimensioningMaxValues>, ILoadCycle4MaxValues, ISerializable
{
    /// <summary>
    /// Gets the load points.
    /// </summary>
    /// <value>
    /// The load points.
    /// </value>
    public IReadOnlyList<LoadPoint4MaxValues> LoadPoints { get; set; }

    /// <summary>
    /// Indicator whether start stop friction is relevant.
    /// </summary>
    /// <value>
    ///   <c>true</c> if [friction starstop]; otherwise, <c>false</c>.
    /// </value>
    public bool FrictionAtStandstill { get; set; }

    /// <summary>
    /// Gets the absolute maximum torque point.
    /// </summary>
    /// <value>
    /// The absolute maximum torque point.
    /// </value>
    public LoadPoint4MaxValues AbsMaxTorquePoint { get; set; }

    /// <summary>
    /// Gets the index of the maximum torque point.
    /// </summary>
    /// <value>
    /// The index of the maximum torque point.
    /// </value>
    public int Index4MaxTorquePoint { get; set; }
    /// <summary>
    /// Gets the absolute maximum speed point.
    /// </summary>
    /// <value>
    /// The absolute maximum speed point.
    /// </value>
    public LoadPoint4MaxValues AbsMaxSpeedPoint { get; set; }

    /// <summary>
    /// Gets the index of the maximum speed point.
    /// </summary>
    /// <value>
    /// The index of the maximum speed point.
    /// </value>
    public int Index4MaxSpeedPoint { get; set; }

    /// <summary>
    /// Smallest absolute speed in the cycle when built by the factory, which leaves double.MaxValue
    /// if there are no points.
    /// </summary>
    public double MinSpeed { get; set; }

    /// <summary>
    /// These interface members map onto the properties above, so the two views always share the
    /// same state.
    /// </summary>
    public IReadOnlyList<ILoadPoint4MaxValues> LoadPoints4MaxValues => this.LoadPoints;
    public ILoadPoint4MaxValues AbsoluteMaxWorkLoadPoint => this.AbsMaxTorquePoint;
    public int Index4MaxWorkLoadPoint => this.Index4MaxTorquePoint;
    public ILoadPoint4MaxValues AbsoluteMaxWorkSpeedPoint => this.AbsMaxSpeedPoint;
    public int Index4MaxWorkSpeedPoint => this.Index4MaxSpeedPoint;
    /// <summary>
    /// Get-only, so only the two constructors can set it.
    /// </summary>
    public double MaximumPower { get; }
    public double MinimumWorkSpeed => this.MinSpeed;
    public bool IsFrictionAtStandStill => this.FrictionAtStandstill;




    #region Initialization
    /// <summary>
    /// Stores each argument unchanged and recomputes nothing: the caller must pass extremes and
    /// indices that match loadPoints, which CreateLoadCycle4MaxValues does.
    /// </summary>
    [JsonConstructor]
    public LoadCycle4DimensioningMaxValues(IReadOnlyList<LoadPoint4MaxValues> loadPoints,
        bool frictionAtStandstill,
        LoadPoint4MaxValues absMaxTorquePoint,
        int index4MaxTorquePoint,
        LoadPoint4MaxValues absMaxSpeedPoint,
        int index4MaxSpeedPoint,
        double maximumPower,
        double minimumSpeed)
    {
        LoadPoints = loadPoints;
        FrictionAtStandstill = frictionAtStandstill;
        AbsMaxTorquePoint = absMaxTorquePoint;
        Index4MaxTorquePoint = index4MaxTorquePoint;
        AbsMaxSpeedPoint = absMaxSpeedPoint;
        Index4MaxSpeedPoint = index4MaxSpeedPoint;
        MaximumPower = maximumPower;
        MinSpeed = minimumSpeed;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadCycle4DimensioningMaxValues"/> class for serialization.
    /// </summary>
    /// <param name="info">The SerializationInfo.</param>
    /// <param name="context">The StreamingContext.</param>
    /// <remarks>This method is utilized to serialize object according to the .NET Framework.</remarks>
    private LoadCycle4DimensioningMaxValues(SerializationInfo info, StreamingContext context)
    {
        // Only the entries present are read, so any missing one leaves its member at the type
        // default, and names not listed are ignored.
        foreach (SerializationEntry entry in info)
        {
            switch (entry.Name)
            {
                case nameof(LoadPoints):
                    LoadPoints = (IReadOnlyList<LoadPoint4MaxValues>)info.GetValue(nameof(LoadPoints), typeof(IReadOnlyList<LoadPoint4MaxValues>));
                    break;
                case nameof(FrictionAtStandstill):
                    FrictionAtStandstill = (bool)info.GetValue(nameof(FrictionAtStandstill), typeof(bool));
                    break;
                case nameof(AbsMaxTorquePoint):
                    AbsMaxTorquePoint = (LoadPoint4MaxValues)info.GetValue(nameof(AbsMaxTorquePoint), typeof(LoadPoint4MaxValues));
                    break;
                case nameof(Index4MaxTorquePoint):
                    Index4MaxTorquePoint = (int)info.GetValue(nameof(Index4MaxTorquePoint), typeof(int));
                    break;
                case nameof(AbsMaxSpeedPoint):
                    AbsMaxSpeedPoint = (LoadPoint4MaxValues)info.GetValue(nameof(AbsMaxSpeedPoint), typeof(LoadPoint4MaxValues));
                    break;
                case nameof(Index4MaxSpeedPoint):
                    Index4MaxSpeedPoint = (int)info.GetValue(nameof(Index4MaxSpeedPoint), typeof(int));
                    break;
                case nameof(MinSpeed):
                    MinSpeed = (double)info.GetValue(nameof(MinSpeed), typeof(double));
                    break;
                case nameof(MaximumPower):
                    MaximumPower = (double)info.GetValue(nameof(MaximumPower), typeof(double));
                    break;
            }
        }

    }



    #endregion

    #region Members
    /// <summary>
    /// Load points are copied one by one, and the max torque and max speed points are shared with
    /// the original rather than copied.
    /// </summary>
    public LoadCycle4DimensioningMaxValues Clone()
    {
        // A null point list stays null in the clone rather than becoming an empty list.
        List<LoadPoint4MaxValues> clonedLoadPoints = null;
        if (LoadPoints != null)
        {
            clonedLoadPoints = new List<LoadPoint4MaxValues>(LoadPoints.Count);
            foreach (LoadPoint4MaxValues loadPoint in LoadPoints)
            {
                // Each point is rebuilt from all twelve of its values, so changing a point in the
                // clone does not touch the original list.
                clonedLoadPoints.Add(new LoadPoint4MaxValues(loadPoint.Torque,
                    loadPoint.Speed,
                    loadPoint.Acceleration,
                    loadPoint.TorqueGravityRegenerative,
                    loadPoint.TorqueFrictionRegenerative,
                    loadPoint.TorqueGravityWithoutEfficiency,
                    loadPoint.TorqueFrictionWithoutEfficiency,
                    loadPoint.TotalEfficiency,
                    loadPoint.Inertia,
                    torqueOff: loadPoint.TorqueOff,
                    loadPoint.MovementIndex,
                    loadPoint.OperationMode));
            }
        }
        // The extremes, indices, power and minimum speed are passed on as they are, not recomputed
        // from the copied points.
        return new LoadCycle4DimensioningMaxValues(clonedLoadPoints,
            FrictionAtStandstill,
            AbsMaxTorquePoint,
            Index4MaxTorquePoint,
            AbsMaxSpeedPoint,
            Index4MaxSpeedPoint,
            MaximumPower,
            MinSpeed);
    }

    /// <summary>
    /// Adds the hashes of all members; the two extreme points are null-checked and add 0 when
    /// missing.
    /// </summary>
    public override int GetHashCode()
    {
        return 0
            + FrictionAtStandstill.GetHashCode()
            + LoadPoints.GetEnumerableHashCode()
            + (AbsMaxTorquePoint?.GetHashCode() ?? 0)
            + Index4MaxTorquePoint.GetHashCode()
            + (AbsMaxSpeedPoint?.GetHashCode() ?? 0)
            + Index4MaxSpeedPoint.GetHashCode()
            + MaximumPower.GetHashCode()
            + MinSpeed.GetHashCode();
    }

    /// <summary>
    /// Checks members in declaration order and stops at the first difference; the doubles use the
    /// Compare.Double tolerance, while the indices and the flag must match exactly.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (this == obj)
        {
            return true;
        }
        LoadCycle4DimensioningMaxValues other = obj as LoadCycle4DimensioningMaxValues;
        if (other == null)
        {
            return false;
        }

        // The point lists are compared with SequenceEqualSafe before any scalar member is checked.
        if (!this.LoadPoints.SequenceEqualSafe(other.LoadPoints))
        {
            return false;
        }

        if (this.FrictionAtStandstill != other.FrictionAtStandstill)
        {
            return false;
        }

        if (!EqualityComparer<LoadPoint4MaxValues>.Default.Equals(this.AbsMaxTorquePoint, other.AbsMaxTorquePoint))
        {
            return false;
        }

        if (this.Index4MaxTorquePoint != other.Index4MaxTorquePoint)
        {
            return false;
        }
        if (!EqualityComparer<LoadPoint4MaxValues>.Default.Equals(this.AbsMaxSpeedPoint, other.AbsMaxSpeedPoint))
        {
            return false;
        }

        if (this.Index4MaxSpeedPoint != other.Index4MaxSpeedPoint)
        {
            return false;
        }

        // Power and minimum speed are compared with Compare.Double.IsEqual, so values within its
        // tolerance count as equal.
        if (!Compare.Double.IsEqual(this.MaximumPower, other.MaximumPower))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.MinSpeed, other.MinSpeed))
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Returns the same result as GetSortedLoadPoints_ReducedByMinDistance, typed as the interface
    /// list.
    /// </summary>
    public IReadOnlyList<ILoadPoint4MaxValues> GetSortedLoadPointsReducedByMinDistance()
    {
        return GetSortedLoadPoints_ReducedByMinDistance();
    }
    /// <summary>
    /// Returns the loadpoints sorted by speed in descending order, elements with the same speed are filtered down it is better visualisation.
    /// </summary>
    public IReadOnlyList<LoadPoint4MaxValues> GetSortedLoadPoints_ReducedByMinDistance()
    {
        // An empty cycle gives null, not an empty list.
        if (LoadPoints.Count == 0)
        {
            return null;
        }

        // Sorting is by absolute speed, largest first, so speeds -3000 and 3000 sit next to each
        // other.
        List<LoadPoint4MaxValues> nonOrderedLoadPoints = LoadPoints.OrderByDescending(x => Math.Abs(x.Speed)).ToList();
        // The spacing threshold is one tenth of the largest absolute speed: for a top speed of
        // 3000 it is 300.
        double distance = Math.Abs(nonOrderedLoadPoints[0].Speed / 10);
        List<LoadPoint4MaxValues> result = new List<LoadPoint4MaxValues>();
        // With ten or fewer points nothing is dropped; the whole sorted list is returned.
        if (10 >= LoadPoints.Count)
        {
            result = nonOrderedLoadPoints;
        }
        else
        {
            // The fastest point is always kept, and it becomes the reference for the first gap
            // test.
            result.Add(nonOrderedLoadPoints[0]);
            double currentSpeed = nonOrderedLoadPoints[0].Speed;
            for (int i = 1; i < LoadPoints.Count; i++)
            {
                // A point is kept only if its signed speed differs from the last kept speed by
                // more than the threshold. Example with distance 300 and sorted speeds 3000, 2900,
                // 2650, 2600, 2200: 3000 is kept, 2900 is skipped (gap 100), 2650 is kept (gap
                // 350), 2600 is skipped (gap 50) and 2200 is kept (gap 450).
                if (Math.Abs(currentSpeed - nonOrderedLoadPoints[i].Speed) > distance)
                {
                    result.Add(nonOrderedLoadPoints[i]);
                    // The gap is measured from the last kept point, not from its neighbour in the
                    // list, so a slow drift of small steps still keeps one point roughly every
                    // threshold.
                    currentSpeed = nonOrderedLoadPoints[i].Speed;
                }

            }
        }
        return result;
    }

    /// <summary>
    /// Speed and acceleration are multiplied by 60, torqueOff is true only for PauseType.TorqueOff,
    /// and the mode comes from the sign of torque times speed. Torque and the other values are
    /// copied unchanged.
    /// </summary>
    public static LoadCycle4DimensioningMaxValues CreateFromCalculatedLoadPoints(ICalculatedLoadPoints resultingLoadPoints, bool isLinearDriven)
    {
        List<LoadPoint4MaxValues> loadPoints = new List<LoadPoint4MaxValues>(resultingLoadPoints.LoadPoints.Count);
        foreach (LoadPoint loadPoint in resultingLoadPoints.LoadPoints)
        {
            loadPoints.Add(new LoadPoint4MaxValues(loadPoint.Torque,
                loadPoint.Speed * 60,
                loadPoint.Acceleration * 60,
                loadPoint.TorqueGravityRegenerative,
                loadPoint.TorqueFrictionRegenerative,
                loadPoint.TorqueGravityWithoutEfficiency,
                loadPoint.TorqueFrictionWithoutEfficiency,
                loadPoint.TotalEfficiency,
                loadPoint.Inertia,
                torqueOff: loadPoint.PauseType == PauseType.TorqueOff,
                loadPoint.MovementIndex,
                GetOperationMode(loadPoint)));
        }
        // FrictionInBreak of the source becomes the frictionAtStandstill flag, and isLinearDriven
        // chooses the divisor used for power.
        return CreateLoadCycle4MaxValues(loadPoints, resultingLoadPoints.FrictionInBreak, isLinearDriven);
    }

    /// <summary>
    /// Example: torque 5 and speed -100 give -500, so the point is Regenerative; a product that is
    /// zero within the Compare.Double tolerance gives Indecisive.
    /// </summary>
    private static OperationMode GetOperationMode(ILoadPoint point)
    {
        if (Compare.Double.IsGreater(point.Torque * point.Speed, 0))
        {
            return OperationMode.Motoring;
        }
        else if (Compare.Double.IsLower(point.Torque * point.Speed, 0))
        {
            return OperationMode.Regenerative;
        }
        else
        {
            return OperationMode.Indecisive;
        }
    }

    /// <summary>
    /// Same as the three-argument factory with isLinearDriven false, so power uses the
    /// 9549.29658551372 divisor.
    /// </summary>
    public static LoadCycle4DimensioningMaxValues CreateLoadCycle4MaxValues(IReadOnlyList<LoadPoint4MaxValues> loadPoints, bool frictionAtStandstill)
    {
        return CreateLoadCycle4MaxValues(loadPoints, frictionAtStandstill, false);
    }

    /// <summary>
    /// The candidate wins if its absolute torque is greater, or if it is equal within tolerance and
    /// its absolute speed is greater. Example: with a current best of torque 50 and speed 1000, a
    /// candidate with torque -50 and speed -1500 wins and is stored as torque 50, speed 1500.
    /// </summary>
    internal static bool TryGetAbsMaxTorquePoint(LoadPoint4MaxValues pointToCheck, ref LoadPoint4MaxValues absMaxTorquePoint)
    {
        if (Compare.Double.IsGreater(Math.Abs(pointToCheck.Torque), absMaxTorquePoint.Torque)
         || (Compare.Double.IsEqual(Math.Abs(pointToCheck.Torque), absMaxTorquePoint.Torque) && Compare.Double.IsGreater(Math.Abs(pointToCheck.Speed), absMaxTorquePoint.Speed)))
        {
            // The stored point holds absolute torque, speed and acceleration, which is why later
            // candidates are compared against the unsigned values of absMaxTorquePoint.
            absMaxTorquePoint = new LoadPoint4MaxValues(Math.Abs(pointToCheck.Torque),
                                                        Math.Abs(pointToCheck.Speed),
                                                        Math.Abs(pointToCheck.Acceleration),
                                                        pointToCheck.TorqueGravityRegenerative,
                                                        pointToCheck.TorqueFrictionRegenerative,
                                                        pointToCheck.TorqueGravityWithoutEfficiency,
                                                        pointToCheck.TorqueFrictionWithoutEfficiency,
                                                        pointToCheck.TotalEfficiency,
                                                        pointToCheck.Inertia,
                                                        pointToCheck.TorqueOff,
                                                        pointToCheck.MovementIndex,
                                                        pointToCheck.OperationMode);
            // True tells the caller to record the index of this point.
            return true;
        }
        return false;
    }

    /// <summary>
    /// Mirrors TryGetAbsMaxTorquePoint with the roles swapped: speed decides first and absolute
    /// torque breaks a tie, and the stored point again holds absolute values.
    /// </summary>
    internal static bool TryGetAbsMaxSpeedPoint(LoadPoint4MaxValues pointToCheck, ref LoadPoint4MaxValues absMaxSpeedPoint)
    {
        if (Compare.Double.IsGreater(Math.Abs(pointToCheck.Speed), absMaxSpeedPoint.Speed)
         || (Compare.Double.IsEqual(Math.Abs(pointToCheck.Speed), absMaxSpeedPoint.Speed) && Compare.Double.IsGreater(Math.Abs(pointToCheck.Torque), absMaxSpeedPoint.Torque)))
        {
            absMaxSpeedPoint = new LoadPoint4MaxValues(Math.Abs(pointToCheck.Torque),
                                                        Math.Abs(pointToCheck.Speed),
                                                        Math.Abs(pointToCheck.Acceleration),
                                                        pointToCheck.TorqueGravityRegenerative,
                                                        pointToCheck.TorqueFrictionRegenerative,
                                                        pointToCheck.TorqueGravityWithoutEfficiency,
                                                        pointToCheck.TorqueFrictionWithoutEfficiency,
                                                        pointToCheck.TotalEfficiency,
                                                        pointToCheck.Inertia,
                                                        pointToCheck.TorqueOff,
                                                        pointToCheck.MovementIndex,
                                                        pointToCheck.OperationMode);
            return true;
        }
        return false;
    }
    /// <summary>
    /// One pass finds both extremes, the maximum power and the minimum absolute speed. If no point
    /// beats the starting default points, or the list is null or empty, the indices stay -1, the
    /// power stays 0 and the minimum speed stays double.MaxValue.
    /// </summary>
    public static LoadCycle4DimensioningMaxValues CreateLoadCycle4MaxValues(IReadOnlyList<LoadPoint4MaxValues> loadPoints, bool frictionAtStandstill, bool isLinearDriven)
    {
        LoadPoint4MaxValues absMaxTorquePoint = new LoadPoint4MaxValues();
        int index4MaxTorquePoint = -1;
        LoadPoint4MaxValues absMaxSpeedPoint = new LoadPoint4MaxValues();
        int index4MaxSpeedPoint = -1;
        double maximumPower = 0;
        double minSpeed = double.MaxValue;
        if (loadPoints != null)
        {
            for (int i = 0; i < loadPoints.Count; i++)
            {
                LoadPoint4MaxValues pointToCheck = loadPoints[i];
                // A point is compared against the best point found so far, so on exact ties the
                // earlier index is kept.
                if (LoadCycle4DimensioningMaxValues.TryGetAbsMaxTorquePoint(pointToCheck, ref absMaxTorquePoint))
                {
                    index4MaxTorquePoint = i;
                }

                if (LoadCycle4DimensioningMaxValues.TryGetAbsMaxSpeedPoint(pointToCheck, ref absMaxSpeedPoint))
                {
                    index4MaxSpeedPoint = i;
                }
                // Power is the absolute value of torque times speed over 60000 for linear drives
                // or 9549.29658551372 otherwise. Example: torque 100 and speed 3000 on a rotary
                // drive give 300000 / 9549.29658551372, about 31.42.
                double loadPower = Math.Abs(pointToCheck.Torque * pointToCheck.Speed / (isLinearDriven ? 60000 : 9549.29658551372));
                if (Compare.Double.IsGreater(loadPower, maximumPower))
                {
                    maximumPower = loadPower;
                }
                // Tracks the smallest absolute speed, so a cycle containing a standstill point
                // ends with a minimum speed of 0.
                if (Compare.Double.IsLower(Math.Abs(pointToCheck.Speed), minSpeed))
                {
                    minSpeed = Math.Abs(pointToCheck.Speed);
                }
            }
        }

        // The given list is stored as it is, not copied, so later changes to it also show up in
        // LoadPoints.
        return new LoadCycle4DimensioningMaxValues(loadPoints,
            frictionAtStandstill,
            absMaxTorquePoint,
            index4MaxTorquePoint,
            absMaxSpeedPoint,
            index4MaxSpeedPoint,
            maximumPower,
            minSpeed);
    }


    /// <summary>
    /// Determines whether point is between one point which has speed 0. Used for breakgraph calculation.
    /// </summary>
    /// <param name="index">The point index.</param>
    /// <returns></returns>
    public bool IsPointInPause(int index)
    {
        // The cycle is treated as circular: the neighbours of index 0 are the last point and index
        // 1, and the neighbours of the last point are the one before it and index 0. The index
        // must lie in range.
        if (LoadPoints.Count == 0)
        {
            return false;
        }

        int befIndex = index - 1;
        int nextIndex = index + 1;
        // With a single point, both neighbour indices become 0, so the answer depends only on that
        // point's speed.
        if (index == 0)
        {
            befIndex = LoadPoints.Count - 1;
        }
        if (index == LoadPoints.Count - 1)
        {
            nextIndex = 0;
        }
        // All three speeds, the point and both neighbours, must be zero within tolerance. Example
        // with 5 points and index 0: points 4, 0 and 1 are checked.
        return Compare.Double.IsEqual(LoadPoints[befIndex].Speed, 0) && Compare.Double.IsEqual(LoadPoints[index].Speed, 0) && Compare.Double.IsEqual(LoadPoints[nextIndex].Speed, 0);
    }

    /// <summary>
    /// Populates a SerializationInfo with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The SerializationInfo to populate with data.</param> 
    /// <param name="context">The destination for this serialization.</param>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            // A null info throws before anything is written.
            throw new ArgumentNullException(nameof(info));
        }

        // The keys are nameof the properties and match the cases in the deserialization
        // constructor. Renaming a property changes its key, and data stored under the old name is
        // then silently skipped when read back.
        info.AddValue(nameof(LoadPoints), LoadPoints, typeof(IReadOnlyList<LoadPoint4MaxValues>));
        info.AddValue(nameof(FrictionAtStandstill), FrictionAtStandstill, typeof(bool));
        info.AddValue(nameof(AbsMaxTorquePoint), AbsMaxTorquePoint, typeof(LoadPoint4MaxValues));
        info.AddValue(nameof(Index4MaxTorquePoint), Index4MaxTorquePoint, typeof(int));
        info.AddValue(nameof(AbsMaxSpeedPoint), AbsMaxSpeedPoint, typeof(LoadPoint4MaxValues));
        info.AddValue(nameof(Index4MaxSpeedPoint), Index4MaxSpeedPoint, typeof(int));
        info.AddValue(nameof(MinSpeed), MinSpeed, typeof(double));
        info.AddValue(nameof(MaximumPower), MaximumPower, typeof(double));
    }
    #endregion
}
