/*
 * Cable kinds combining conductor and insulation material, with None as the default 0.
 */
namespace Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

public enum IecCableType
{
    None,
    CopperWithPvc,
    CopperWithEpr,
    CopperWithXlep,
    AluWithPvc,
    AluWithEpr,
    AluWithXlep
}
