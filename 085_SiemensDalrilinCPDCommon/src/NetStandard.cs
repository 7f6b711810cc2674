namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// None marks an unset choice.
    /// </summary>
    public enum NetStandard
    {
        None,
        IEC,
        NFPA79,
        UL508,

        // UL net whose cabinet standard is not UL (089 main-switch filter).
        CSA
    }
}
