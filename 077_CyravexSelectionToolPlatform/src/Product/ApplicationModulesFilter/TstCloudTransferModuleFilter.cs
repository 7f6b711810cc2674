/*
 * Shows TstCloudTransferModule only in the WPF application, and only for devices whose type lists
 * it in the ApplicationModule database property; such devices then get that module alone.
 * Article-number queries never get it.
 */
using System.Linq;
using Cyravex.Business.App;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;

namespace Cyravex.SelectionTool.Platform.Product.ApplicationModulesFilter
{
    internal class TstCloudTransferModuleFilter : IApplicationModuleFilter
    {
        private readonly IApplicationDatabaseService _databaseService;
        private readonly IApplicationMode _applicationMode;

        public TstCloudTransferModuleFilter(IApplicationDatabaseService databaseService, IApplicationMode applicationMode)
        {
            _databaseService = databaseService;
            _applicationMode = applicationMode;
        }

        public bool IsAllowed(string module, string forMlfb)
        {
            // The TstCloudTransferModule only applies to Devices.
            return module != "TstCloudTransferModule";
        }

        public bool IsAllowed(string module, Device forDevice)
        {
            // Because of &&, the database is read only in WPF mode. Example: in WPF with the
            // module listed, TstCloudTransferModule gives true and ArticleSelector gives false;
            // outside WPF or when unlisted, the results are reversed.
            if (_applicationMode.IsWpfApplication && _databaseService
                    .GetApplicationPropertyValue(forDevice.DeviceTypeId, "ApplicationModule")
                    .Contains("TstCloudTransferModule"))
            {
                return module == "TstCloudTransferModule";
            }

            return module != "TstCloudTransferModule";
        }
    }
}
