using Cyravex.Base.ValueObjects;

namespace Cyravex.Plugin
{
    /// <summary>
    ///   Represents information about an maker (e.g. Siemens) of an <see cref="IReadOnlyArticle" />
    /// </summary>
    [PublicAPI]
    public class MakerInfo
    {
        /// <summary>
        /// The url may be null, as in the Siemens entry below.
        /// </summary>
        public MakerInfo(string name, string url)
        {
            Name = name;
            Url = url;
        }

        public string Name { get; }

        public string Url { get; }

        /// <summary>
        /// Shared instance whose name comes from ManufacturerInfo and which has no url.
        /// </summary>
        public static readonly MakerInfo Siemens = new MakerInfo(ManufacturerInfo.SiemensAg.Name, null);
    }
}
