/*
 * Narrows the catalogue list offered for a slot: a software-package article appears only if it
 * also belongs to a package type allowed for the device's type, while folders and other articles
 * pass through. The allowed types are fetched once per call from IIpcSoftwarePackageService, and
 * membership is checked with the product service passed in.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IPC;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

/// <summary>
/// Offers an IPC only the software packages assigned to its device type; folders and articles
/// that are no software packages pass unchanged.
/// </summary>
internal class CatalogFilterIpcSoftwarePackages : ICatalogFilter
{
    private const string SoftwarePackagesDeviceType = "IpcSoftwarePackages";
    private readonly IIpcSoftwarePackageService _ipcSoftwarePackageService;

    public CatalogFilterIpcSoftwarePackages(IIpcSoftwarePackageService ipcSoftwarePackageService)
    {
        _ipcSoftwarePackageService = ipcSoftwarePackageService;
    }

    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem? parentCatalogItem,
                                                   IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        // Materialised so the service is asked once per call, not once per catalogue item while
        // Where runs.
        var allowedTypes = _ipcSoftwarePackageService.AllowedSoftwarePackageTypes(device.DeviceTypeId).ToList();
        // An empty allowed list removes every software-package article and nothing else.
        return catalogList.Where(item => !item.IsArticle
                                         || !productService.IsMemberOfDeviceType(item.Mlfb, SoftwarePackagesDeviceType)
                                         || allowedTypes.Any(type => productService.IsMemberOfDeviceType(item.Mlfb, type)))
                          .ToList();
    }
}
