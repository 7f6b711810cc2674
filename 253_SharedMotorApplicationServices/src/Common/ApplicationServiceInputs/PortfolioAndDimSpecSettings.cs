/*
 * Groups four inputs for motor selection and dimensioning: portfolio selection settings, motor
 * dimensioning specifications, geared-specific dimensioning specs and the data for determining
 * motor voltages. Instances do not change after construction. Clone copies each member through its
 * own Clone and passes null on for any absent member. Equals checks the four members in
 * declaration order with default comparers, so the voltage data is compared by its value-based
 * Equals on supply system and divergent voltage. The hash combines the same four members.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;

namespace Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;

public class PortfolioAndDimSpecSettings : EqualityComparerBase<PortfolioAndDimSpecSettings>, ICloneable<PortfolioAndDimSpecSettings>
{
    public MotorPortfolioSelectionSettings? MotorPortfolioSelectionSettings { get; }
    public MotorDimensioningSpecifications? MotorDimensioningSpecifications { get; }
    public GearedSpecificDimSpecs? GearedSpecificDimSpecs { get; }
    /// <summary>
    /// Unlike the other three members, this one is declared non-nullable; the constructor assigns
    /// it without checking.
    /// </summary>
    public DataToDetermineMotorVoltages DataToDetermineMotorVoltages { get; }
    public PortfolioAndDimSpecSettings(MotorPortfolioSelectionSettings? motorPortfolioSelectionSettings, MotorDimensioningSpecifications? motorDimensioningSpecifications, GearedSpecificDimSpecs? gearedSpecificDimSpecs, DataToDetermineMotorVoltages dataToDetermineMotorVoltages)
    {
        this.MotorPortfolioSelectionSettings = motorPortfolioSelectionSettings;
        this.MotorDimensioningSpecifications = motorDimensioningSpecifications;
        this.GearedSpecificDimSpecs = gearedSpecificDimSpecs;
        DataToDetermineMotorVoltages = dataToDetermineMotorVoltages;
    }

    public PortfolioAndDimSpecSettings Clone()
    {
        return new PortfolioAndDimSpecSettings(
            this.MotorPortfolioSelectionSettings?.Clone(),
            this.MotorDimensioningSpecifications?.Clone(),
            this.GearedSpecificDimSpecs?.Clone(),
            DataToDetermineMotorVoltages?.Clone());
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not PortfolioAndDimSpecSettings other) return false;

        // Each default comparer treats two nulls as equal and otherwise calls the member's Equals;
        // the first mismatch returns false.
        if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(
                MotorPortfolioSelectionSettings, other.MotorPortfolioSelectionSettings)) return false;
        if (!EqualityComparer<MotorDimensioningSpecifications>.Default.Equals(
                MotorDimensioningSpecifications, other.MotorDimensioningSpecifications)) return false;
        if (!EqualityComparer<GearedSpecificDimSpecs>.Default.Equals(
                GearedSpecificDimSpecs, other.GearedSpecificDimSpecs)) return false;
        // Goes through DataToDetermineMotorVoltages.Equals. Two separate instances with the same
        // supply system, and voltages that IsEqual accepts, therefore compare equal.
        if (!EqualityComparer<DataToDetermineMotorVoltages>.Default.Equals(
                DataToDetermineMotorVoltages, other.DataToDetermineMotorVoltages)) return false;

        return true;
    }

    public override int GetHashCode()
    {
        // Hashes the same four members in the same order as Equals; a null member contributes
        // zero.
        return HashCode.Combine(
            MotorPortfolioSelectionSettings,
            MotorDimensioningSpecifications,
            GearedSpecificDimSpecs,
            DataToDetermineMotorVoltages);
    }
}
