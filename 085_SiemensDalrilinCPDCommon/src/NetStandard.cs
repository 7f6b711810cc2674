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
        UL508
    }
}
