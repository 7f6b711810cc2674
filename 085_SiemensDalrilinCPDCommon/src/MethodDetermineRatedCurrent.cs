/*
 * Whether the rated current is set manually or automatically, with None first.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum MethodDetermineRatedCurrent
    {
        None,
        Manual,
        Auto
    }
}
