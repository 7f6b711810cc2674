namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// None marks an unset choice.
    /// </summary>
    public enum NConductorProtection3VA
    {
        None,
        HundredPercent, // 100% (Inom) single-pole neutral conductor trips
        Adjustable, // Adjustable single-pole neutral conductor trips
        FiftyPercent // 50% single-pole neutral conductor trips
    }
}
