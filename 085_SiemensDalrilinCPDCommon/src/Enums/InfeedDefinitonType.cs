/*
 * Selects how an infeed is defined: by growing sets of SCC values, by impedances or by loop
 * impedance, with None as 0.
 */
namespace Siemens.Dalrilin.CPD.Common.Enums;

public enum InfeedDefinitonType
{
    None,
    SCC_Ik3max,
    SCC_Ik3max_IK1max,
    SCC_Ik3max_IK1max_Ik3min,
    Impedances,
    LoopImpedance
}
