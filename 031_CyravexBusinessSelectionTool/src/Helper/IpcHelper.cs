/*
 * Answers whether a device type id belongs to the Ipc device family. The family's ids are fetched
 * once per product service and reused from a static cache for later calls.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Helper
{
    public static class IpcHelper
    {
        #region Properties

        /// <summary>
        /// Keyed by service instance, so each service gets its own id set; entries are never
        /// removed, so later changes to a service's data are not seen.
        /// </summary>
        private static Dictionary<IProductService, HashSet<string>> Cache { get; } = new Dictionary<IProductService, HashSet<string>>();

        #endregion

        #region Methods

        public static bool IsIpc(IProductService productService, string deviceTypeId)
        {
            if (!Cache.TryGetValue(productService, out var ipcDeviceTypes))
            {
                ipcDeviceTypes = productService.GetDeviceTypeIds(new DeviceFamily("Ipc")).ToHashSet();
                Cache[productService] = ipcDeviceTypes;
            }

            return ipcDeviceTypes.Contains(deviceTypeId);
        }

        #endregion
    }
}
