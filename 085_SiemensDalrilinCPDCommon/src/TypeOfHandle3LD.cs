/*
 * Handle styles, rotary or knob, each black or red-yellow, plus None.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum TypeOfHandle3LD
    {
        None,
        RotaryBlack,
        RotaryRedYellow,
        KnobBlack,
        KnobRedYellow
    }
}
