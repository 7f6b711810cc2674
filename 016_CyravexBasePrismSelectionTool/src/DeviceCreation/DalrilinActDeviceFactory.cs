/*
 * Builds devices whose modules sit in a single rack that grows as needed.
 * AddArticleWithAccessories creates the module, asks GetPlugableSlot for a place, plugs the module
 * there and then attaches accessories. GetPlugableSlot tests existing slots with CanPlugInto. When
 * no slot fits, it appends a new slot to the first rack, and it first creates that rack if the
 * device has none. Accessories with no parent go directly on the device.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
    /// <summary>
    /// Factory for the DALRILIN ACT configurator. It starts with one rack and "Slot1", and adds slots
    /// on demand, so plugging never runs out of space.
    /// </summary>
    internal class DalrilinActDeviceFactory : WithRackDeviceFactory
    {
        protected override string DeviceType
        {
            get
            {
                return "DalrilinActConfigurator";
            }
        }

        public DalrilinActDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
            : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
        {
        }

        protected override void AddRackWithSlotsInternal(Device device)
        {
            var rack = new Rack("Rack");
            var slot = new Slot { Name = "Slot1"};

            device.Add(rack, SolutionGraph, 0);
            rack.Add(slot, 0, SolutionGraph);
        }
        
        protected override bool CanPlugInto(Device device, Slot slot, Module module)
        {
            return slot.IsEmpty() && ProductService.AllowToSelectSlot(slot, module.Mlfb, true, DeviceType, SolutionGraph);
        }

        protected override Slot GetPlugableSlot(Module module, List<Rack> racks)
        {
            if (racks.Count == 0)
            {
                // A device without racks gets a bare rack with no slots here, so the search below
                // finds nothing and the new-slot step creates its first slot.
                var rack = new Rack("Rack");
                Device.Add(rack, SolutionGraph, 0);
                racks = new List<Rack> {rack};
            }

            foreach (var rack in racks)
            {
                var slot = rack.GetSlots(SolutionGraph, false).FirstOrDefault(slot => CanPlugInto(Device, slot, module));
                if (null != slot)
                {
                    return slot;
                }
            }

            // No existing slot accepted the module. The new slot's number is one past the count of
            // all slots in the first rack: a rack holding only an occupied Slot1 gives Slot2, and
            // a freshly created empty rack gives Slot1.
            var fistRack = racks[0];
            var numberOfExistingSlots = fistRack.GetAllSlots(SolutionGraph).Count();
            var newSlot = SolutionFactory.CreateSlot($"Slot{numberOfExistingSlots + 1}");
            fistRack.Add(newSlot, SolutionGraph);
            return newSlot;
        }

        protected override void AddAccessory(Article parent, string mlfb, string deviceType)
        {
            // With no parent, the accessory is created under the device itself and gets network
            // interfaces and ports; other parents use the base handling.
            if (null == parent)
            {
                var accessory = (Article)SolutionGraph.CreateAccessory(Device, mlfb);
                SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessory, SolutionGraph, ProductService);
            }
            else
            {
                base.AddAccessory(parent, mlfb, deviceType);
            }
        }

        public override Article AddArticleWithAccessories(string mlfb, IEnumerable<string> accessoryMlfbs)
        {
            var module = SolutionGraph.CreateModule(Device, mlfb);

            var plugableSlot = GetPlugableSlot(module, Device.GetArticlesAll<Rack>(SolutionGraph).ToList());
            plugableSlot.Plug(module, SolutionGraph);

            AddAccessories(module, accessoryMlfbs);

            return module;
        }

        public override bool CanAddArticle(string articleMlfb)
        {
            // Reports false for every mlfb, whatever the device holds.
            return false;
        }
    }
}
