/*
 * Values match the counts: _1 to _9 are 1 to 9, then _12, _16 and _20 are set explicitly.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum NumbersOfLoadedCircuitsInCableDuct
    {
        None,

        _1,

        _2,

        _3,

        _4,

        _5,

        _6,

        _7,

        _8,

        _9,

        _12 = 12,

        _16 = 16,

        _20 = 20
    }
}
