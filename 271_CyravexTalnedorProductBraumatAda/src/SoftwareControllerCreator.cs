/*
 * Adds a software controller to a project group. It resolves the device factory and product
 * services, looks up the localized device name for the current culture, and creates the device in
 * the project found under the target's id. It then adds the given article number and returns the
 * group's own entry for the new device.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using System.Globalization;
using System.Linq;

namespace Cyravex.Talnedor.Product.Braumat.Adapter
{
    public class SoftwareControllerCreator
    {
        private readonly ICultureProvider _cultureProvider;
        private readonly IResolver _resolver;

        public SoftwareControllerCreator(IResolver resolver, ICultureProvider cultureProvider)
        {
            _resolver = resolver;
            _cultureProvider = cultureProvider;
        }

        public IDevice Create(IGraph graph, IGroup target, string mlfb)
        {
            // The graph passed in must be an IReadOnlyGraphImplementation, or this cast throws
            // InvalidCastException.
            var gph = ((IReadOnlyGraphImplementation)graph).Graph;
            var deviceFactoryService = _resolver.Resolve<IDeviceFactoryService>();
            var plcProductService = _resolver.Resolve<IProductService>();
            CultureInfo culture = _cultureProvider.GetCurrentCulture();
            string name = plcProductService.GetText("S7_1500_Software_Controller", culture);
            var project = gph.GetIdentifiable<Business.SelectionTool.Model.Project>(target.Id);
            var factory = deviceFactoryService.GetFactory("S7_1500_Software_Controller", gph);
            var device = factory.CreateDevice(project, name);
            factory.AddArticle(mlfb);
            // The device is looked up again through the target group; First throws
            // InvalidOperationException if the group holds no device with the new id.
            return target.GetDevices().First(d => d.Id == device.Id);
        }
    }
}
