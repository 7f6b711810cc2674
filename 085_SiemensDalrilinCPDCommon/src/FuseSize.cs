/*
 * Fuse sizes from NH000 up to NH4a.
 */
namespace Siemens.Dalrilin.CPD.Common;


public enum FuseSize
{
    None,
    NH000,
    NH00,
    NH0,
    NH1,
    NH2,
    NH3,
    NH4,
    /// <summary>
    /// The explicit 9 leaves 8 unused, since NH4 is 7.
    /// </summary>
    NH4a = 9,
}
