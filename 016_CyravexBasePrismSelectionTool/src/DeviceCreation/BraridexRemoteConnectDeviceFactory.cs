/*
 * Configures a basic device factory whose only customization is a fixed device type string.
 * Construction hands every service and the modify-existing-device flag straight to
 * BasicDeviceFactory, so all article handling is inherited unchanged.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
    internal class BraridexRemoteConnectDeviceFactory : BasicDeviceFactory
    {
        public BraridexRemoteConnectDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, bool modifyExistingDevice)
            : base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
        {
        }

        protected override string DeviceType
        {
            get
            {
                return "BraridexRemoteConnect";
            }
        }
    }
}
