namespace Cyravex.Base.ValueObjects
{
    /// <summary>
    /// How a server project is shared: the link, whether it is a collaborative share, its password and
    /// the days until it expires (null: no expiry).
    /// </summary>
    public class ServerSharingInfo
    {
        public string SharedId { get; set; }

        public string ProjectName { get; set; }

        public string ShareUrl { get; set; }

        public bool CollaborativeWorking { get; set; }

        public bool HasPassword { get; set; }

        public string Password { get; set; }

        public double? ExpireDate { get; set; }
    }
}
