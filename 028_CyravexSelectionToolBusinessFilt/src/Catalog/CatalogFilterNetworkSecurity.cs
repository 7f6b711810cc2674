namespace Cyravex.SelectionTool.Business.Filters.Catalog;

/// <summary>
/// Catalog filter for network security devices (SCALANCE S/SC/M): they are built on a central
/// rack like the switches, so the common SCALANCE filtering applies; their accessories folder goes
/// through NetworkSecurityAccessoryCatalogFilter.
/// </summary>
internal class CatalogFilterNetworkSecurity : CatalogFilterScalanceBase
{
}
