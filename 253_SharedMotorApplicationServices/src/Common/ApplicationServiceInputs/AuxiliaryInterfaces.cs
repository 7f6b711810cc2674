/*
 * Bundles four optional service interfaces into one input object that application services receive
 * as a unit: converter data, a motor–converter combination check, axis data and power cable
 * information. The properties are get-only, so a bundle cannot change after it is built. Clone
 * builds a new bundle from each non-null member's own Clone result, and a null member stays null.
 * Equals and GetHashCode work on the values of all four members and defer to each provider's own
 * Equals and GetHashCode. As a result, two distinct bundles built from equal providers compare
 * equal.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.ExtraLowVoltage;

namespace Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;

public class AuxiliaryInterfaces : EqualityComparerBase<AuxiliaryInterfaces>, ICloneable<AuxiliaryInterfaces>
{
    public IConverterDataProvider? ConverterDataProvider { get; }
    public ICheckMotorConverterCombination? CheckMotorConverterCombination { get; }
    public IAxisDataForMotors? AxisData { get; }
    public IPowerCableInfoProvider? PowerCableInfoProvider { get; }
    /// <summary>
    /// Stores the arguments exactly as given, with no null checks, because any of the four
    /// interfaces may be absent.
    /// </summary>
    public AuxiliaryInterfaces(IConverterDataProvider? converterDataProvider, ICheckMotorConverterCombination? checkMotorConverterCombination, IAxisDataForMotors? axisData, IPowerCableInfoProvider? powerCableInfoProvider)
    {
        this.ConverterDataProvider = converterDataProvider;
        this.CheckMotorConverterCombination = checkMotorConverterCombination;
        this.AxisData = axisData;
        this.PowerCableInfoProvider = powerCableInfoProvider;
    }

    public AuxiliaryInterfaces Clone()
    {
        return new AuxiliaryInterfaces(this.ConverterDataProvider?.Clone(), this.CheckMotorConverterCombination?.Clone(), this.AxisData?.Clone(), this.PowerCableInfoProvider?.Clone());
    }


    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not AuxiliaryInterfaces other) return false;

        // EqualityComparer.Default treats two nulls as equal and a null against a non-null as
        // unequal; otherwise it calls the member's Equals. The first member that differs ends the
        // comparison with false.
        if (!EqualityComparer<IConverterDataProvider>.Default.Equals(
                ConverterDataProvider, other.ConverterDataProvider)) return false;
        if (!EqualityComparer<ICheckMotorConverterCombination>.Default.Equals(
                CheckMotorConverterCombination, other.CheckMotorConverterCombination)) return false;
        if (!EqualityComparer<IAxisDataForMotors>.Default.Equals(AxisData, other.AxisData)) return false;
        if (!EqualityComparer<IPowerCableInfoProvider>.Default.Equals(PowerCableInfoProvider, other.PowerCableInfoProvider)) return false;

        return true;
    }

    public override int GetHashCode()
    {
        // Combines the same four members that Equals compares, so bundles that are equal also hash
        // alike; a null member contributes zero.
        return HashCode.Combine(
            ConverterDataProvider,
            CheckMotorConverterCombination,
            AxisData,
            PowerCableInfoProvider);
    }
}
