namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// None means no concurrency group; Default is the one shared group.
    /// </summary>
    public enum ConcurrencyGroup
    {
        None,
        Default,

        // Names that the single-line diagram (092) uses; added after the existing ones.
        HighestConcurrency
    }
}
