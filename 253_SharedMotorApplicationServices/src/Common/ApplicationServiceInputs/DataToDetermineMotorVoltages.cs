/*
 * Holds a standard supply system and a permanently divergent supply voltage, the two values this
 * input carries for determining motor voltages. Clone builds a new instance from the same two
 * values. Equals compares the supply system with its Equals method. It compares the voltage with
 * the IsEqual extension from the imported Compare namespace instead of exact ==. The hash combines
 * both raw values.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;

public class DataToDetermineMotorVoltages : EqualityComparerBase<DataToDetermineMotorVoltages>, ICloneable<DataToDetermineMotorVoltages>
{
    public StandardSupplySystem StandardSupplySystem { get; }
    public double PermanentlyDivergentSupplyVoltage { get; }
    public DataToDetermineMotorVoltages(StandardSupplySystem standardSupplySystem, double permanentlyDivergentSupplyVoltage)
    {
        this.StandardSupplySystem = standardSupplySystem;
        this.PermanentlyDivergentSupplyVoltage = permanentlyDivergentSupplyVoltage;
    }

    public DataToDetermineMotorVoltages Clone()
    {
        // Both members are passed straight to the constructor; no nested Clone is called.
        return new DataToDetermineMotorVoltages(this.StandardSupplySystem, this.PermanentlyDivergentSupplyVoltage);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not DataToDetermineMotorVoltages other) return false;

        if (!this.StandardSupplySystem.Equals(other.StandardSupplySystem)) return false;
        // The double is compared through IsEqual, not ==, so the outcome follows that extension's
        // rule for comparing doubles.
        if (!this.PermanentlyDivergentSupplyVoltage.IsEqual(other.PermanentlyDivergentSupplyVoltage)) return false;

        return true;
    }

    public override int GetHashCode()
    {
        // The hash takes the raw double exactly as stored, while Equals compares it through
        // IsEqual.
        return HashCode.Combine(
            this.StandardSupplySystem,
            this.PermanentlyDivergentSupplyVoltage);
    }
}
