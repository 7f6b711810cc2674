/*
 * Init-only record of three parallel-motor maximums and one flag, with value equality over all
 * four.
 */
namespace Shared.Axis.DomainModel.GroupDrive;

public sealed record GroupDriveLimits
{
    public int MaxParallelMotorsUf { get; init; }

    public int MaxParallelMotorsVector { get; init; }

    public int MaxParallelMotorsServo { get; init; }

    public bool MaxParallelMotorsIsWarning { get; init; }
}
