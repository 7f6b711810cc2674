/*
 * Bundles the inputs for terminal module validation, which are axis property containers, terminal
 * module containers, supported terminal modules and the CPU type, as an immutable record. Its
 * custom Equals and GetHashCode compare the three sequences item by item through shared extension
 * helpers. Two inputs built from different collection instances with matching items therefore
 * count as equal.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.CE.DomainModel.TerminalModules;

namespace Shared.CE.DomainServices.TerminalModuleValidation;

public sealed record TerminalModuleValidationPipeInput : ICloneable<TerminalModuleValidationPipeInput>, IEquatable<TerminalModuleValidationPipeInput>
{
    public IEnumerable<ExtendedAxisPropertyContainer> AxisPropertyContainers { get; init; }
    public IEnumerable<TerminalModuleContainer> TerminalModuleContainers { get; init; }
    public IEnumerable<TerminalModule> SupportedTerminalModules { get; init; }
    public CpuType CpuType { get; init; }

    /// <summary>
    /// Every sequence defaults to empty and CpuType to None, so a default-built input holds no null
    /// collections.
    /// </summary>
    public TerminalModuleValidationPipeInput()
    {
        AxisPropertyContainers = Enumerable.Empty<ExtendedAxisPropertyContainer>();
        TerminalModuleContainers = Enumerable.Empty<TerminalModuleContainer>();
        SupportedTerminalModules = Enumerable.Empty<TerminalModule>();
        CpuType = CpuType.None;
    }

    /// <summary>
    /// Stores the given sequences as passed, with no copy and no null check.
    /// </summary>
    public TerminalModuleValidationPipeInput(IEnumerable<ExtendedAxisPropertyContainer> axisPropertyContainers, IEnumerable<TerminalModuleContainer> terminalModuleContainers, IEnumerable<TerminalModule> supportedTerminalModules, CpuType cpuType)
    {
        AxisPropertyContainers = axisPropertyContainers;
        TerminalModuleContainers = terminalModuleContainers;
        SupportedTerminalModules = supportedTerminalModules;
        CpuType = cpuType;
    }

    /// <summary>
    /// Replaces the equality a record generates, which would compare sequence references, with an
    /// item-wise comparison of the sequences plus CpuType.
    /// </summary>
    public bool Equals(TerminalModuleValidationPipeInput? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        return AxisPropertyContainers.SequenceEqualSafe(other.AxisPropertyContainers)
            && TerminalModuleContainers.SequenceEqualSafe(other.TerminalModuleContainers)
            && SupportedTerminalModules.SequenceEqualSafe(other.SupportedTerminalModules)
            && CpuType == other.CpuType;
    }

    /// <summary>
    /// This explicit implementation is reachable only through ICloneable. The with expression makes
    /// a shallow copy, so the clone shares the same sequence instances.
    /// </summary>
    TerminalModuleValidationPipeInput ICloneable<TerminalModuleValidationPipeInput>.Clone()
    {
        return this with { };
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(AxisPropertyContainers.GetEnumerableHashCode(),
                                TerminalModuleContainers.GetEnumerableHashCode(),
                                SupportedTerminalModules.GetEnumerableHashCode(),
                                CpuType);
    }
}
