/*
 * Two directions: Forward, the zero default, and Backward.
 */
namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core;

public enum DirectionType
{
    Forward,

    Backward
}
