/*
 * Holds a motor's power data for DC link sizing: power values on the motor, power at load points,
 * continuous mechanical power, optional electrical brake peak power and ramp-up data. Properties
 * can be set only through the constructor. Clone, Equals and GetHashCode all cover the same five
 * values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.RampUp;

namespace Shared.DCLink.DomainServices.Interfaces.DomainClasses;

public class MotorPowerDataForDcLink : EqualityComparerBase<MotorPowerDataForDcLink>, ICloneable<MotorPowerDataForDcLink>
{
    public IList<double> PowerOnMotor { get; private set; }
    public double ContinuousMechanicalPower { get; private set; }
    public IList<double> PowerOnMotorLoadPoints { get; private set; }
    public double? ElectricalBrakePeakPower { get; private set; }
    public RampupPowerDataOnMotor RampupPowerDataOnMotor { get; private set; }

    /// <summary>
    /// Stores the lists and the ramp-up object by reference, so later changes to the caller's lists
    /// show through this instance; Clone gives a copy that does not share them.
    /// </summary>
    public MotorPowerDataForDcLink(IList<double> powerOnMotor, IList<double> powerOnMotorLoadPoints, double? electricalBrakePeakPower, double continuousMechanicalPower, RampupPowerDataOnMotor rampupPowerDataOnMotor)
    {
        PowerOnMotor = powerOnMotor;
        ContinuousMechanicalPower = continuousMechanicalPower;
        PowerOnMotorLoadPoints = powerOnMotorLoadPoints;
        ElectricalBrakePeakPower = electricalBrakePeakPower;
        RampupPowerDataOnMotor = rampupPowerDataOnMotor;
    }

    /// <summary>
    /// Copies both lists into new List instances and clones the ramp-up data, so editing the copy's
    /// lists leaves the original untouched; the double and nullable double are copied by value.
    /// </summary>
    public MotorPowerDataForDcLink Clone() => new MotorPowerDataForDcLink(new List<double>(PowerOnMotor), new List<double>(PowerOnMotorLoadPoints), ElectricalBrakePeakPower, ContinuousMechanicalPower, RampupPowerDataOnMotor.Clone());

    public override bool Equals(object? obj)
    {
        if (obj == null) { return false; }
        if (ReferenceEquals(this, obj)) { return true; }
        // The static object.Equals on the doubles boxes them and calls double.Equals, so two NaN
        // values count as equal here, unlike with ==.
        return obj is MotorPowerDataForDcLink cp &&
               PowerOnMotor.SequenceEqualSafe(cp.PowerOnMotor) && Equals(ContinuousMechanicalPower, cp.ContinuousMechanicalPower) &&
               PowerOnMotorLoadPoints.SequenceEqualSafe(cp.PowerOnMotorLoadPoints) && Equals(ElectricalBrakePeakPower, cp.ElectricalBrakePeakPower) &&
               RampupPowerDataOnMotor.Equals(cp.RampupPowerDataOnMotor);
    }

    public override int GetHashCode()
    {
        var hc = new HashCode();
        // Lists are hashed by content through GetEnumerableHashCode, in line with the content
        // comparison in Equals, rather than by reference.
        hc.Add(PowerOnMotor.GetEnumerableHashCode());
        hc.Add(ContinuousMechanicalPower);
        hc.Add(PowerOnMotorLoadPoints.GetEnumerableHashCode());
        hc.Add(ElectricalBrakePeakPower);
        hc.Add(RampupPowerDataOnMotor);

        return hc.ToHashCode();
    }
}
