/*
 * Configures a basic device factory that differs from BasicDeviceFactory only by returning a fixed
 * device type string. Every constructor argument, including the modify-existing-device flag, is
 * handed unchanged to the base class.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
    internal class RemoteNetworksDeviceFactory : BasicDeviceFactory
    {
        public RemoteNetworksDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, bool modifyExistingDevice)
            : base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
        {
        }

        protected override string DeviceType
        {
            get
            {
                return "RemoteNetworksDevice";
            }
        }
    }
}
