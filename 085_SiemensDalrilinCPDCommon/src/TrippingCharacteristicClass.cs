/*
 * A to D are 1 to 4. F1 jumps to 10, and F2 is 11.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum TrippingCharacteristicClass
    {
        None,
        A,
        B,
        C,
        D,

        F1 = 10,
        F2
    }
}
