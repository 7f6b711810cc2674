namespace Cyravex.Base.Web
{
    public enum HttpClientName
    {
        /// <summary>
        /// Members have implicit values from zero, so reordering changes their numbers.
        /// </summary>
        TstCloud, SiemensMall, Other, TstUpdateDownload,

        /// <summary>
        /// The plain client that 077's HttpService sends its requests with.
        /// </summary>
        Default
    }
}
