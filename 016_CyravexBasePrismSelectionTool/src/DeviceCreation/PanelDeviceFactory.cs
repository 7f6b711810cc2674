/*
 * Builds devices that hold their articles directly rather than in racks, since
 * AddRackWithSlotsInternal adds nothing. AddArticle places each article on the device, copies the
 * device's order flag to it, and sets its network interfaces, ports and default accessories.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
    internal class PanelDeviceFactory : WithRackDeviceFactory
    {
        public PanelDeviceFactory(ITstServiceWrapper serviceWrapper, ISolutionGraph solutionGraph, string deviceType, bool modifyExistingDevice)
            : base(serviceWrapper, solutionGraph, modifyExistingDevice)
        {
            DeviceType = deviceType;
        }

        protected override string DeviceType { get; }

        public override Article AddArticle(string mlfb)
        {
            FactoryHasDevice();

            var anyArticles = Device.GetArticlesAll<Article>(SolutionGraph).Any();
            // Only the first article added to an empty device sets the device properties; later
            // articles leave them as they are.
            if (!anyArticles)
            {
                DevicePropertiesHelper.SetDeviceProperties(mlfb, this);
            }
            var article = SolutionProductHelper.CreateArticle(mlfb, ProductService, DeviceType);
            article.IsOrder = Device.IsOrder;
            Device.Add(article, SolutionGraph);
            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);
            AddDefaultAccessories(article);
            return article;
        }

        public override bool CanAddArticle(string articleMlfb)
        {
            // Accepted only while the factory has no device yet, in addition to whatever the base
            // check requires.
            return base.CanAddArticle(articleMlfb) && null == Device;
        }

        protected override void AddRackWithSlotsInternal(Device device)
        {
        }

        public override Device CreateDeviceInternal(Project project, string name)
        {
            var device = SolutionFactory.CreateDevice(name, DeviceType);
            ProjectHelper.AddDevice(SolutionGraph, project, new[] { device });
            // Devices made here are always marked for order, and AddArticle copies this flag onto
            // each article.
            device.IsOrder = true;
            return device;
        }
    }
}
