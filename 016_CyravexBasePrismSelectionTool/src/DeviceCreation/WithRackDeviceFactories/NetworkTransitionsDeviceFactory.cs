/*
 * Builds "NetworkTransitions" devices with one rack created through the family Helper. Each
 * article is created through SolutionProductHelper and placed in the first empty slot, or on the
 * device when no slot is free. Its network interfaces and ports are set after placement. Plug
 * decisions go to the catalog filter.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.IndustrialCommunication;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories
{
    // Helper names the device family's helper class, not this program's Helper namespace.
    using Helper = Cyravex.Business.SelectionTool.Specific.IndustrialCommunication.Helper;

    internal class NetworkTransitionsDeviceFactory : WithRackDeviceFactory
    {
        public NetworkTransitionsDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice) :
            base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
        {
        }

        #region Overrides of WithRackDeviceFactory
        protected override string DeviceType => "NetworkTransitions";

        /// <summary>
        /// Calls FactoryHasDevice before any access to Device. First throws if the device has no
        /// unplugged rack.
        /// </summary>
        public override Article AddArticle(string mlfb)
        {
            base.FactoryHasDevice();

            var rack = Device.GetArticlesUnplugged<Rack>(SolutionGraph).First();
            var article = SolutionProductHelper.CreateArticle(mlfb, ProductService, DeviceType);
            article.IsOrder = Device.IsOrder;
            Plug(rack, article);
            return article;
        }

        /// <summary>
        /// Network interfaces and ports are set on both paths, whether the article lands in a slot
        /// or directly on the device.
        /// </summary>
        private void Plug(Rack rack, Article article)
        {
            Slot? slot = rack.GetSlots(SolutionGraph)
                .FirstOrDefault(slot => !slot.HasModule(SolutionGraph));
            if (slot != null)
            {
                slot.Add(article, SolutionGraph);
            }
            else
            {
                Device.Add(article, SolutionGraph);
            }

            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);
        }

        /// <summary>
        /// Placement ignores slotName and always uses the first empty slot of the given rack, just
        /// like the one-argument overload.
        /// </summary>
        public override Article AddArticle(Rack rack, string slotName, string mlfb)
        {
            Article article = SolutionProductHelper.CreateArticle(mlfb, ProductService, DeviceType);
            article.IsOrder = Device.IsOrder;
            Plug(rack, article);
            return article;
        }

        protected override void AddRackWithSlotsInternal(Device device)
        {
            Helper.CreateNewRack(SolutionGraph, Device, 1);
        }

        protected override bool CanPlugInto(Device device, Slot slot, Module module)
        {
            var catalogFilterWrapper = new CatalogFilterWrapper(ProductService, SolutionGraph, device);
            return catalogFilterWrapper.CanPlugInto(slot, module);
        }

        /// <summary>
        /// Device must be assigned before AddRackWithSlots runs, because AddRackWithSlotsInternal
        /// creates the rack on the Device property rather than on its argument.
        /// </summary>
        public override Device CreateDeviceInternal(Project project, string name)
        {
            Device = SolutionFactory.CreateDevice(name, DeviceType);
            ProjectHelper.AddDevice(SolutionGraph, project, Device);
            AddRackWithSlots();
            Device.IsOrder = true;
            return Device;
        }
        #endregion
    }
}
