/*
 * Whether protection is fused, fuseless or both, with None first.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum PowerCurrentPairProtection
    {
        None,
        Fuseless,
        Fused,
        FusedAndFuseless
    }
}
