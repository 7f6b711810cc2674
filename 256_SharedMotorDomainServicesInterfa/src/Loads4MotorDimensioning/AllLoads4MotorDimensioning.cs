/*
 * Collects every load input needed to dimension a motor into one immutable value that
 * Newtonsoft.Json can rebuild through its constructor. The inputs are the load cycle, load
 * characteristics, discretized load, calculated load points, braking ramp, a flag and two optional
 * numbers. Clone clones each load object that is present and copies the flag and the numbers.
 * Equals compares the members one by one and stops at the first difference, and GetHashCode
 * combines the same eight members. All three methods list the same members, so a new property has
 * to be added to each of them.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Newtonsoft.Json;

namespace Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

public class AllLoads4MotorDimensioning : EqualityComparerBase<AllLoads4MotorDimensioning>, ICloneable<AllLoads4MotorDimensioning>
{
    public LoadCycle4Dimensioning? LoadCycle4Dimensioning { get; }
    public LoadCharacteristicData? LoadCharacteristics { get; }
    public DiscretizedLoad? DiscretizedLoad { get; }
    public CalculatedLoadPoints? CalculatedLoadPoints { get; }
    public ElectricalBrakingRamp? ElectricalBrakingRamp { get; }
    public bool AreMotionProfileAndMechanicsSpecified { get; }
    public double? RadialForce { get; }
    public double? SumOfLoadInertia4Spindle { get; }

    /// <summary>
    /// The motor interface containing the data required for the electro mechanical dimensioning of the motor.
    /// The motor interface holds the necessary data for speed, torque, and power of the load axes to be considered.
    /// In addition it contains the relevant data for determining the structural mechanical dimensioning of the motor.
    /// </summary>
    [JsonConstructor]
    public AllLoads4MotorDimensioning(LoadCycle4Dimensioning? loadCycle4Dimensioning,
                                      LoadCharacteristicData? loadCharacteristics,
                                      DiscretizedLoad? discretizedLoad,
                                      CalculatedLoadPoints? calculatedLoadPoints,
                                      ElectricalBrakingRamp? electricalBrakingRamp,
                                      bool areMotionProfileAndMechanicsSpecified,
                                      double? radialForce,
                                      double? sumOfLoadInertia4Spindle)
    {
        // Newtonsoft.Json calls this constructor when deserializing, matching JSON property names
        // to parameter names. Values are stored unchanged; any load part and both numbers may be
        // null, and no check is made here.
        LoadCycle4Dimensioning = loadCycle4Dimensioning;
        LoadCharacteristics = loadCharacteristics;
        DiscretizedLoad = discretizedLoad;
        CalculatedLoadPoints = calculatedLoadPoints;
        ElectricalBrakingRamp = electricalBrakingRamp;
        AreMotionProfileAndMechanicsSpecified = areMotionProfileAndMechanicsSpecified;
        RadialForce = radialForce;
        SumOfLoadInertia4Spindle = sumOfLoadInertia4Spindle;
    }

    public AllLoads4MotorDimensioning Clone()
    {
        // Each load object is cloned only when present, so null parts stay null; the bool and the
        // two nullable doubles are copied as values.
        return new AllLoads4MotorDimensioning(
            LoadCycle4Dimensioning?.Clone(),
            LoadCharacteristics?.Clone(),
            DiscretizedLoad?.Clone(),
            CalculatedLoadPoints?.Clone(),
            ElectricalBrakingRamp?.Clone(),
            AreMotionProfileAndMechanicsSpecified,
            RadialForce,
            SumOfLoadInertia4Spindle);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
            return true;

        // A null argument or an object of another type fails this pattern and returns false.
        if (obj is not AllLoads4MotorDimensioning other)
            return false;

        // The reference-type parts compared with the default comparer count two nulls as equal and
        // one null against a value as unequal.
        if (!EqualityComparer<LoadCycle4Dimensioning?>.Default.Equals(LoadCycle4Dimensioning, other.LoadCycle4Dimensioning))
            return false;

        if (!EqualityComparer<LoadCharacteristicData?>.Default.Equals(LoadCharacteristics, other.LoadCharacteristics))
            return false;

        if (!DiscretizedLoad.ObjectsEqual(other.DiscretizedLoad))
            return false;

        if (!CalculatedLoadPoints.ObjectsEqual(other.CalculatedLoadPoints))
            return false;

        if (!EqualityComparer<ElectricalBrakingRamp?>.Default.Equals(ElectricalBrakingRamp, other.ElectricalBrakingRamp))
            return false;

        // Value type comparisons
        if (AreMotionProfileAndMechanicsSpecified != other.AreMotionProfileAndMechanicsSpecified)
            return false;

        // Compare Nullable<double> using ObjectsEqual
        if (!RadialForce.ObjectsEqual(other.RadialForce))
            return false;

        if (!SumOfLoadInertia4Spindle.ObjectsEqual(other.SumOfLoadInertia4Spindle))
            return false;

        return true;
    }

    public override int GetHashCode()
    {
        // HashCode.Combine accepts at most eight values, which is exactly the number of members
        // here. A ninth member would need a HashCode instance with Add calls instead.
        return HashCode.Combine(LoadCycle4Dimensioning, LoadCharacteristics, DiscretizedLoad, CalculatedLoadPoints, ElectricalBrakingRamp, AreMotionProfileAndMechanicsSpecified, RadialForce, SumOfLoadInertia4Spindle);
    }
}
