/*
 * Read-only text details of a feeder, reached through IFeeder2.AdditionalInfo, and every member is
 * a string.
 */
namespace Cyravex.Plugin.Product.LoadFeeder2
{
    public interface IAdditionalFeederInfo
    {
        string CertificateNumber { get; }

        string SiosLink { get; }

        string CommentDe { get; }

        string SequenceNumber { get; }

        string Footnote { get; }

        string PickupOf3Va { get; }
    }
}
