/*
 * Record holding a required CuId and an optional project representation path. Clone is a with copy
 * that can only be called through ICloneable<MultiAxisInput>.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqProviders.Input;

public sealed record MultiAxisInput : ICloneable<MultiAxisInput>
{
    public required string CuId { get; init; }
    public string? CuProjectRepresentationPath { get; init; }

    MultiAxisInput ICloneable<MultiAxisInput>.Clone() => this with { };
}
