/*
 * Names which motion quantities, alone or in pairs, define a movement; Undefined is the zero
 * default.
 */
namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core;

internal enum DefinitionParameterCombination
{
    Undefined,
    Time,
    TimeDistance,
    TimeSpeed,
    TimeAcceleration,
    TimeJerk,
    DistanceAcceleration,
    DistanceSpeed,
    DistanceJerk,
    SpeedAcceleration,
    SpeedJerk,
    AccelerationJerk
}
