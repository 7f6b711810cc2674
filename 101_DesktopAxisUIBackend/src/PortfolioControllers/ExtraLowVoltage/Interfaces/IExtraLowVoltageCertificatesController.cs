using System;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;

/// <summary>
/// The extra low voltage certificates controller.
/// </summary>
public interface IExtraLowVoltageCertificatesController : IController
{
    /// <summary>
    /// Raised when the certificates in the domain-axis changed.
    /// </summary>
    event EventHandler DataChanged;

    /// <summary>
    /// Gets the product certificates.
    /// </summary>
    ProductCertificates ProductCertificates { get; }

    /// <summary>
    /// Sets the product certificates.
    /// </summary>
    /// <param name="productCertificates">The product certificates.</param>
    void SetProductCertificates(ProductCertificates productCertificates);
}
