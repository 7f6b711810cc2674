/*
 * Picks the accessory catalog filter for a device by matching its DeviceTypeId against fixed
 * strings. It hands each concrete filter the services and graph that filter reads later. A new
 * filter is built on every call, and the factory holds no state of its own. Ids that match no case
 * fall back to a filter that returns the items unchanged.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter
{
    public class AccessoryCatalogFilterFactory
    {
        public static IAccessoryCatalogFilter GetCatalogFilter(IProductService productService, ISolutionGraph solutionGraph, Device device)
        {
            // Reading DeviceTypeId throws if device is null, while a null id lands in default. The
            // constructors take their arguments in different orders, so check each signature when
            // changing a case.
            switch (device.DeviceTypeId)
            {
                case "ET200_ECOPN":
                    {
                        return new Et200EcoPnAccessoryCatalogFilter(device, solutionGraph);
                    }

                case "SimaticRtlsTransponder":
                case "SimaticRtlsGateway":
                    {
                        return new SimaticRtlsAccessoryCatalogFilter(device, productService, solutionGraph);
                    }

                case "CompactRtu":
                    {
                        return new CatalogFilterRtu(solutionGraph, device, productService);
                    }
                case "NetworkSecurity":
                    {
                        return new NetworkSecurityAccessoryCatalogFilter(device, productService, solutionGraph);
                    }
                case "RemoteNetworksDevice":
                    {
                        return new Non100MbitsDeviceAccessoryCatalogFilter(productService, solutionGraph, device);
                    }
                default:
                    {
                        return new DefaultAccessoryCatalogFilter();
                    }
            }
        }
    }
}
