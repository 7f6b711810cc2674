namespace Cyravex.Business
{
    #pragma warning disable 1591
    public enum EditionsFilterMode
    {
        /// <summary>
        /// Zero is the default, so an unset field means None.
        /// </summary>
        None = 0,
        Use = 1
    }
}
