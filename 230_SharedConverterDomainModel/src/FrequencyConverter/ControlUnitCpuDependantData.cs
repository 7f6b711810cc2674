/*
 * Holds one control unit CPU's capability data and gives it value semantics: an id, five lists
 * (control modes, two sets of function modules, axis types, fieldbus interfaces), a combi flag and
 * a per-CU axis count. Equals and GetHashCode both work over all eight members, and Clone builds a
 * new instance with its own list copies. The properties are get-only, but the constructor stores
 * the lists exactly as given, so a caller that keeps a reference to one can still change it.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;

namespace Shared.Converter.DomainModel.FrequencyConverter;

public class ControlUnitCpuDependantData : EqualityComparerBase<ControlUnitCpuDependantData>, ICloneable<ControlUnitCpuDependantData>
{
    public int Id { get; }

    public IList<ControlMode> SupportedControlModes { get; }

    public IList<FunctionModule> DriveControlFunctionModules { get; }

    public IList<FunctionModule> CpuControlFunctionModules { get; }

    public IList<AxisType> AxisTypes { get; }

    public IList<TechnologyFieldbus> FieldbusInterfaces { get; }

    public bool SupportsCombi { get; }

    public int HighPerformanceAxisPerCU { get; }

    public ControlUnitCpuDependantData(int id, IList<ControlMode> supportedControlModes,
        IList<FunctionModule> driveControlFunctionModules, IList<FunctionModule> cpuControlFunctionModules,
        IList<AxisType> axisTypes, IList<TechnologyFieldbus> fieldbusInterfaces,
        bool supportsCombi, int highPerformanceAxisPerCU)
    {
        Id = id;
        SupportedControlModes = supportedControlModes;
        DriveControlFunctionModules = driveControlFunctionModules;
        CpuControlFunctionModules = cpuControlFunctionModules;
        AxisTypes = axisTypes;
        FieldbusInterfaces = fieldbusInterfaces;
        SupportsCombi = supportsCombi;
        HighPerformanceAxisPerCU = highPerformanceAxisPerCU;
    }

    /// <summary>
    /// Lists are compared through SequenceEqualsSafeOrderNoMatters rather than by reference, so two
    /// instances built from separately created lists can still be equal.
    /// </summary>
    protected bool Equals(ControlUnitCpuDependantData other)
    {
        return other != null
               && Id == other.Id
               && SupportedControlModes.SequenceEqualsSafeOrderNoMatters(other.SupportedControlModes)
               && DriveControlFunctionModules.SequenceEqualsSafeOrderNoMatters(other.DriveControlFunctionModules)
               && CpuControlFunctionModules.SequenceEqualsSafeOrderNoMatters(other.CpuControlFunctionModules)
               && AxisTypes.SequenceEqualsSafeOrderNoMatters(other.AxisTypes)
               && FieldbusInterfaces.SequenceEqualsSafeOrderNoMatters(other.FieldbusInterfaces)
               && SupportsCombi == other.SupportsCombi
               && HighPerformanceAxisPerCU == other.HighPerformanceAxisPerCU;
    }

    public ControlUnitCpuDependantData Clone()
    {
        // Each non-null list is spread into a new list, so adding to or removing from the clone's
        // lists leaves the source untouched. The elements are carried over as they are, not
        // cloned, and a null list stays null.
        return new ControlUnitCpuDependantData(Id, SupportedControlModes == null ? null : [.. SupportedControlModes],
            DriveControlFunctionModules == null ? null : [.. DriveControlFunctionModules],
            CpuControlFunctionModules == null ? null : [.. CpuControlFunctionModules],
            AxisTypes == null ? null : [.. AxisTypes],
            FieldbusInterfaces == null ? null : [.. FieldbusInterfaces],
            SupportsCombi, HighPerformanceAxisPerCU);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Requires the exact same runtime type, so a subclass instance is never equal to a base
        // instance even when every field matches.
        return obj.GetType()== GetType() && Equals((ControlUnitCpuDependantData)obj);
    }

    public override int GetHashCode()
    {
        // Covers the same eight members Equals compares, with each list reduced to one value by
        // GetEnumerableHashCode; a member added to Equals must also be added here.
        HashCode hash = new HashCode();
        hash.Add(Id);
        hash.Add(SupportedControlModes.GetEnumerableHashCode());
        hash.Add(DriveControlFunctionModules.GetEnumerableHashCode());
        hash.Add(CpuControlFunctionModules.GetEnumerableHashCode());
        hash.Add(AxisTypes.GetEnumerableHashCode());
        hash.Add(FieldbusInterfaces.GetEnumerableHashCode());
        hash.Add(SupportsCombi);
        hash.Add(HighPerformanceAxisPerCU);
        return hash.ToHashCode();
    }
}
