/*
 * Holds the read-only inputs of one control-unit query: an int ID, CPU validation data and a
 * string-keyed map of int counts. It gives them value semantics. Clone, Equals and GetHashCode
 * each use all three values, so any new property has to be added to all three for a copy to stay
 * equal to its source.
 */
#nullable enable
using System;
using System.Collections.Generic;
using Shared.CE.DomainModel.Validation;
using Shared.Common.DomainModel;

namespace Shared.CE.ApplicationServices.SS_GetControlUnitInAndOutputs;

/// <summary>
/// Input parameters for <see cref="VS_GetControlUnitInAndOutputs"/>.
/// </summary>
/// <paramref name="controlUnitId">The unique ID of the control unit to get the in and outputs for.</paramref>
public sealed class GetControlUnitInAndOutputsInput(int                      controlUnitId, 
                                                    CpuValidationData        cpuValidationData, 
                                                    IDictionary<string, int> terminalModuleCounts
                                                   ) 
    : ICloneable<GetControlUnitInAndOutputsInput>, IEquatable<GetControlUnitInAndOutputsInput>
{
    public int ControlUnitId { get; } = controlUnitId;

    public CpuValidationData CpuValidationData { get; } = cpuValidationData;

    /// <summary>
    /// Only the reference is read-only; callers can still add, remove or change entries in the
    /// dictionary itself.
    /// </summary>
    public IDictionary<string, int> TerminalModuleCounts { get; } = terminalModuleCounts;

    /// <inheritdoc/>
    public GetControlUnitInAndOutputsInput Clone()
    {
        // Builds a new input from the results of CloneSafe and CloneDictionary; the two identity
        // lambdas pass each key and count through unchanged.
        return new GetControlUnitInAndOutputsInput(ControlUnitId,
                                                   CpuValidationData.CloneSafe(),
                                                   TerminalModuleCounts.CloneDictionary(typeKey => typeKey, count=>count));
    }
    
    /// <inheritdoc/>
    public override bool Equals(object? obj)
    {
        return Equals(obj as GetControlUnitInAndOutputsInput);
    }

    /// <inheritdoc/>
    public bool Equals(GetControlUnitInAndOutputsInput? other)
    {
        // Returns false for null, then compares the ID by value, the CPU data through ObjectsEqual
        // and the counts through SequenceEqualSafe.
        return other is not null &&
               ControlUnitId == other.ControlUnitId &&
               CpuValidationData.ObjectsEqual(other.CpuValidationData) &&
               TerminalModuleCounts.SequenceEqualSafe(other.TerminalModuleCounts);
    }
    
    /// <inheritdoc/>
    public override int GetHashCode()
    {
        return HashCode.Combine(ControlUnitId, CpuValidationData, TerminalModuleCounts.GetEnumerableHashCode());
    }
}
