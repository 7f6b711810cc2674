/*
 * Maps each of five product certificates to a text id, in a full form and a short form with the
 * same keys; both dictionaries are rebuilt on each read.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Commons.CommonUIPrinting.PortfolioSelection;

public static class CountryPreselectionConstants
{
    public static IReadOnlyDictionary<ProductCertificates, string> ProductCertificatesList => new Dictionary<ProductCertificates, string>
    {
        { ProductCertificates.CE, "ID_CertCE" },
        { ProductCertificates.ULR_CSA, "ID_CertULR_CSA" },
        { ProductCertificates.CCC_CEL, "ID_CertCCC_CEL" },
        { ProductCertificates.EAC, "ID_CertEAC" },
        { ProductCertificates.KC, "ID_CertKC" }
    };

    /// <summary>
    /// Each short id is the matching full id with a _Short suffix, and the keys are the same as in
    /// the full map.
    /// </summary>
    public static IReadOnlyDictionary<ProductCertificates, string> ProductCertificatesShortList => new Dictionary<ProductCertificates, string>
    {
        { ProductCertificates.CE, "ID_CertCE_Short"},
        { ProductCertificates.ULR_CSA, "ID_CertULR_CSA_Short"},
        { ProductCertificates.CCC_CEL, "ID_CertCCC_CEL_Short"},
        { ProductCertificates.EAC, "ID_CertEAC_Short" },
        { ProductCertificates.KC, "ID_CertKC_Short" }
    };
}
