/*
 * Bundles the assigned line modules and axes with optional axis-count limits, encoder data, combi
 * settings, CPU type and hub count into one init-only record that travels as a single value.
 */
using System.Collections.Generic;

using Shared.CE.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.CE.DomainServices.AssignmentValidation;

public sealed record AssignmentValidationPipeInput
{
    /// <summary>
    /// Defaults to an empty sequence, so it can be enumerated without a null check when an
    /// initializer omits it.
    /// </summary>
    public IEnumerable<ExtendedLineModulePropertyContainer> AssignedLineModules { get; init; } = [];
    public IEnumerable<ExtendedAxisPropertyContainer> AssignedAxes { get; init; } = [];
    /// <summary>
    /// Null means no limit was supplied for this axis kind, which stays distinct from a limit of
    /// zero.
    /// </summary>
    public int? AllowedUfAxisCount { get; init; }
    public int? AllowedServoAxisCount { get; init; }
    public int? AllowedVectorAxisCount { get; init; }
    public MaxEncoderCounts EncoderData { get; init; }
    public int? AllowedHighPerformanceAxisCount { get; init; }
    public bool IsCombiSupported { get; init; }
    public int? CombiExpansionPulseFrequencyLimit { get; init; }
    public CpuType CpuType { get; init; }
    public int DriveCliqHubCount { get; init; }
    public int? ControlUnitInternalId { get; init; }
}
