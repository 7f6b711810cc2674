/*
 * Outcomes of a technical compare; Ok is the first member, so it is the zero default.
 */
namespace Cyravex.TstCloud.Business.Web.Models
{
    public enum WebTechnicalCompareStatus
    {
        Ok,
        NotChecked,
        NoExternalId,
        NoExternalPackage,
        NoCertificate,
        CertificateNotActive,
        NoConnectionToEcad,
        NotCompatible
    }
}
