/*
 * Holds the extra data of a CPD feeder. It has a parameterless constructor for empty instances and
 * a copying constructor that takes six string values from an IAdditionalFeederInfo.
 */
using Cyravex.Plugin.Product.LoadFeeder2;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class AdditionalFeederInfoModel : ICpdAdditionalFeederInfo
    {
        public AdditionalFeederInfoModel()
        {
        }

        public AdditionalFeederInfoModel(IAdditionalFeederInfo additionalInfo)
        {
            // A null source leaves every property at its default: the strings stay null and both
            // volumes stay 0.
            if (additionalInfo is null) return;
            CertificateNumber = additionalInfo.CertificateNumber;
            SiosLink = additionalInfo.SiosLink;
            CommentDe = additionalInfo.CommentDe;
            SequenceNumber = additionalInfo.SequenceNumber;
            Footnote = additionalInfo.Footnote;
            PickupOf3Va = additionalInfo.PickupOf3Va;
        }

        public string CertificateNumber { get; set; }

        public string SiosLink { get; set; }

        public string CommentDe { get; set; }

        public string SequenceNumber { get; set; }

        public string Footnote { get; set; }

        public string PickupOf3Va { get; set; }

        /// <summary>
        /// The constructor copies neither enclosure volume, so both stay 0 until they are set.
        /// </summary>
        public double MinEnclosureVolumeMeter { get; set; }

        public double MinEnclosureVolumeFeet { get; set; }
    }
}
