/*
 * Phase options named by input kind and phase counts, plus None.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum PhasesSitop
    {
        None,
        AC_DC_1,
        AC_DC_1_2,
        AC_1_2,
        AC_1_2_3,
        AC_1,
        AC_DC_3,
        AC_3
    }
}
