/*
 * Declares lookups that return sustainability link strings for eco-tech and environmental
 * declaration pages. They work either from a catalog item or from an mlfb string. One more lookup
 * builds a link for a device type from its identifier.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public interface ISustainabilityUrlProvider
{
    string GetSustainabilityUrlEcoTech(ICatalogItem catalogItem);

    string GetSustainabilityUrlEnvironmentalDeclaration(ICatalogItem catalogItem);

    string GetArticleSustainabilityEcoTechUrlById(string mlfb);

    string GetArticleSustainabilityUrlEnvironmentalDeclarationById(string mlfb);

    string GetDeviceTypeSustainabilityUrlById(string deviceTypeId);
}
