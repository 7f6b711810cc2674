/*
 * Declares a controller contract that exposes product certificates as one ProductCertificates
 * value, with a matching setter and a DataChanged event.
 */
using Desktop.Common.UI.Backend.Controller;

using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;

public interface ICertificatesController : IController
{
	event EventHandler     DataChanged;
	ProductCertificates    ProductCertificates { get; }
	void                   SetProductCertificates(ProductCertificates productCertificates);
}
