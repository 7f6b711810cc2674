namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Has no None value, so the default is L1.
    /// </summary>
    public enum Phase
    {
        L1,
        L2,
        L3,

        // Phase choices of a power-socket or drive load (089).
        Automatic,
        Single,
        Three
    }
}
