/*
 * Phase counts for protection devices. OneOrThree covers devices that take either count.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum PhasesSinamicsProtDevices
    {
        None,
        One,
        Two,
        Three,
        OneOrThree
    }
}
