/*
 * Sizes One to Five for 3LD devices, with None as value 0.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum Size3LD
    {
        None,
        One,
        Two,
        Three,
        Four,
        Five
    }
}
