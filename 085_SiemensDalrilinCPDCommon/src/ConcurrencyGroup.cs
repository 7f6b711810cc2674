namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// None means no concurrency group; Default is the one shared group.
    /// </summary>
    public enum ConcurrencyGroup
    {
        None,
        Default
    }
}
