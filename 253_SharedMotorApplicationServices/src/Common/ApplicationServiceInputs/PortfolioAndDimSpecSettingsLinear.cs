/*
 * Groups the portfolio selection settings, the linear motor dimensioning specifications and the
 * voltage determination data into one immutable input. It has the same shape as
 * PortfolioAndDimSpecSettings but carries LinearMotorDimSpecs and no geared specs. Clone copies
 * each member through its own Clone, and a null member stays null. Equality and the hash cover all
 * three members.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;

namespace Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;

public class PortfolioAndDimSpecSettingsLinear : EqualityComparerBase<PortfolioAndDimSpecSettingsLinear>, ICloneable<PortfolioAndDimSpecSettingsLinear>
{
    public MotorPortfolioSelectionSettings? MotorPortfolioSelectionSettings { get; }
    public LinearMotorDimSpecs? MotorDimSpecs { get; }
    /// <summary>
    /// Declared non-nullable, unlike the other two members; the constructor stores it without
    /// checking.
    /// </summary>
    public DataToDetermineMotorVoltages DataToDetermineMotorVoltages { get; }
    public PortfolioAndDimSpecSettingsLinear(MotorPortfolioSelectionSettings? motorPortfolioSelectionSettings, LinearMotorDimSpecs? motorDimSpecs, DataToDetermineMotorVoltages dataToDetermineMotorVoltages)
    {
        this.MotorPortfolioSelectionSettings = motorPortfolioSelectionSettings;
        this.MotorDimSpecs = motorDimSpecs;
        this.DataToDetermineMotorVoltages = dataToDetermineMotorVoltages;
    }

    public PortfolioAndDimSpecSettingsLinear Clone()
    {
        // Each member is cloned through its own Clone, and the null-conditional calls let absent
        // members clone to null.
        return new PortfolioAndDimSpecSettingsLinear(this.MotorPortfolioSelectionSettings?.Clone(), this.MotorDimSpecs?.Clone(), this.DataToDetermineMotorVoltages?.Clone());
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not PortfolioAndDimSpecSettingsLinear other) return false;

        // The default comparers treat two nulls as equal and otherwise call each member's Equals.
        // The voltage data is therefore compared by supply system and an IsEqual check on the
        // voltage.
        if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(MotorPortfolioSelectionSettings, other.MotorPortfolioSelectionSettings)) return false;
        if (!EqualityComparer<LinearMotorDimSpecs>.Default.Equals(MotorDimSpecs, other.MotorDimSpecs)) return false;
        if (!EqualityComparer<DataToDetermineMotorVoltages>.Default.Equals(DataToDetermineMotorVoltages, other.DataToDetermineMotorVoltages)) return false;

        return true;
    }

    public override int GetHashCode()
    {
        // Hashes the same three members that Equals compares.
        return HashCode.Combine(MotorPortfolioSelectionSettings, MotorDimSpecs, DataToDetermineMotorVoltages);
    }
}
