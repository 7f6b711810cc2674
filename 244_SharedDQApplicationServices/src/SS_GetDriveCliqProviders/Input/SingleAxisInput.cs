/*
 * Record describing one axis through AxisProjectPath, FreqConvId, FreqConvSeriesId and
 * FreqConvConfigInputBuilder, all of them optional.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqProviders.Input;

public sealed record SingleAxisInput : ICloneable<SingleAxisInput>
{
    /// <summary>
    /// Needed because declaring the copy constructor removes the implicit parameterless constructor
    /// that object initializers rely on.
    /// </summary>
    public SingleAxisInput() { }

    /// <summary>
    /// A null source gives an all-null instance. The builder goes through CloneSafe instead of
    /// being shared, and because this matches the record copy-constructor signature, with
    /// expressions use it as well.
    /// </summary>
    public SingleAxisInput(SingleAxisInput? other)
    {
        AxisProjectPath = other?.AxisProjectPath;
        FreqConvId = other?.FreqConvId;
        FreqConvSeriesId = other?.FreqConvSeriesId;
        FreqConvConfigInputBuilder = other?.FreqConvConfigInputBuilder.CloneSafe();
    }

    public string? AxisProjectPath { get; init; }
    public string? FreqConvId { get; init; }
    public int? FreqConvSeriesId { get; init; }
    public IConfigInputBuilder? FreqConvConfigInputBuilder { get; init; }

    SingleAxisInput ICloneable<SingleAxisInput>.Clone() => new(this);
}
