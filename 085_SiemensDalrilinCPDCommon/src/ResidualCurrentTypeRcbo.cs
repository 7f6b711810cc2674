/*
 * Residual current types for RCBOs. None, value 0, is the default.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum ResidualCurrentTypeRcbo
    {
        None,
        A,
        AC,
        B,
        Bplus,
        F,
    }
}
