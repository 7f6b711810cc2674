// InformationConstants: catalog facts that the product information export reads (written from InformationHelper).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper
{
    internal static class InformationConstants
    {
        internal static class Ipc
        {
            /// <summary>
            /// The ids of the family catalog's groupings that hold IPC device types only (the IPC device groupings whose
            /// information export is the IPC overview).
            /// </summary>
            public static IEnumerable<string> IpcDeviceGroupings
            {
                get
                {
                    var productService = ServiceLocator.Current.TryGetInstance<IProductService>();
                    var catalog = productService?.GetCatalog("Family");
                    if (catalog == null)
                    {
                        return Enumerable.Empty<string>();
                    }

                    return catalog.GetAllItems(item => item.IsGrouping)
                        .Where(grouping =>
                        {
                            var deviceTypes = catalog.GetSubCatalog(grouping.Id)?.GetAllItems(item => item.IsDeviceType).ToList()
                                              ?? new List<ICatalogItem>();
                            return deviceTypes.Any() && deviceTypes.All(deviceType => productService.IsIpcDeviceType(deviceType.Id));
                        })
                        .Select(grouping => grouping.Id)
                        .ToList();
                }
            }
        }
    }
}
