/*
 * Pairs a ControlUnitCpuDependantData entry, kept both as an id and as an object, with a terminal
 * module given by name and optionally by data. It also carries two maximum counts, one with a
 * combination and one without. Properties are get-only and set by the constructor. Clone, Equals
 * and GetHashCode cover the same six properties: the two nested objects go through CloneSafe and
 * ObjectsEqual, while the id, name and counts are copied and compared directly.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.FrequencyConverter;

public sealed class ControlUnitCombinationData : ICloneable<ControlUnitCombinationData>, IEquatable<ControlUnitCombinationData>
{
    public int ControlUnitCpuDependantDataId { get; }

    public ControlUnitCpuDependantData CuCpuDependantData { get; }

    public string TerminalModuleName { get; }

    /// <summary>
    /// May be null. Clone and Equals pass it to CloneSafe and ObjectsEqual, and HashCode.Add hashes
    /// a null as 0.
    /// </summary>
    public TerminalModuleData? TerminalModuleData { get; }

    public int MaxAmountWithCombi { get; }

    public int MaxAmountWithoutCombi { get; }

    public ControlUnitCombinationData(int controlUnitCpuDependantDataId, ControlUnitCpuDependantData cuCpuDependantData, 
                                      string terminalModuleName, TerminalModuleData? terminalModuleData, int maxAmountWithCombi, int maxAmountWithoutCombi)
    {
        this.ControlUnitCpuDependantDataId = controlUnitCpuDependantDataId;
        this.CuCpuDependantData = cuCpuDependantData;
        this.TerminalModuleName = terminalModuleName;
        this.TerminalModuleData = terminalModuleData;
        this.MaxAmountWithCombi = maxAmountWithCombi;
        this.MaxAmountWithoutCombi = maxAmountWithoutCombi;
    }

    public ControlUnitCombinationData Clone()
    {
        return new ControlUnitCombinationData(this.ControlUnitCpuDependantDataId, this.CuCpuDependantData.CloneSafe(),
                                              this.TerminalModuleName, this.TerminalModuleData.CloneSafe(),
                                              this.MaxAmountWithCombi, this.MaxAmountWithoutCombi);
    }

    /// <summary>
    /// Null and the same reference are settled first; for any other type, "as" yields null, which
    /// the typed Equals rejects.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;

        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return Equals(obj as ControlUnitCombinationData);
    }

    public bool Equals(ControlUnitCombinationData? other)
    {
        return other is not null
               && this.ControlUnitCpuDependantDataId == other.ControlUnitCpuDependantDataId
               && this.CuCpuDependantData.ObjectsEqual(other.CuCpuDependantData)
               && string.Equals(this.TerminalModuleName, other.TerminalModuleName)
               && this.TerminalModuleData.ObjectsEqual(other.TerminalModuleData)
               && this.MaxAmountWithCombi == other.MaxAmountWithCombi
               && this.MaxAmountWithoutCombi == other.MaxAmountWithoutCombi;
    }

    /// <summary>
    /// Hashes the nested objects through their own GetHashCode. Equal combinations therefore hash
    /// alike only as far as those types' hashes agree with what ObjectsEqual treats as equal.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
 
        hashCode.Add(this.ControlUnitCpuDependantDataId);
        hashCode.Add(this.CuCpuDependantData);
        hashCode.Add(this.TerminalModuleName);
        hashCode.Add(this.TerminalModuleData);
        hashCode.Add(this.MaxAmountWithCombi);
        hashCode.Add(this.MaxAmountWithoutCombi);

        return hashCode.ToHashCode();
    }
}
