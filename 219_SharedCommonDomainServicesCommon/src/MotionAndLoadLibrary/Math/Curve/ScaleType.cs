/*
 * Two scaling choices, stretch or compress; Stretch is the default.
 */
namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Curve;

public enum ScaleType
{
    Stretch,

    Compress
};
