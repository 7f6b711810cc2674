/*
 * Holds an axis's motor encoder and two Dms endpoints, any of which may be null.
 */
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainModel;

public sealed record AxisEncoderInfo
{
    public DriveCliqEndpoint MotorEncoder { get; init; }
    public DriveCliqEndpoint Dms1 { get; init; }
    public DriveCliqEndpoint Dms2 { get; init; }

    /// <summary>
    /// Skips null endpoints, keeping motor-Dms1-Dms2 order; returns an empty array when none are
    /// set.
    /// </summary>
    public DriveCliqEndpoint[] GetEncoders() => new[] {MotorEncoder, Dms1, Dms2}.Where(e => e != null).ToArray();
}
