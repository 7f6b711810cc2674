/*
 * Builds an ET 200AL style device on a central rack and an extension rack, picks a slot for each
 * module and wires plugged modules to an interface module. When a module is plugged,
 * OnModulePlugged adds cable accessories of the configured length. Unless the device type is
 * Et200Sp, it then either records the module as the interface module or connects it to the
 * interface module recorded earlier. With device type Et200Sp, only the extension rack takes
 * modules and no connections are created.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    internal class Et200AlBuilder : BuilderBase
    {
        /// <summary>
        /// Matched exactly against each cable accessory's Length property when accessories are
        /// chosen.
        /// </summary>
        private readonly string _cableLength;

        /// <summary>
        /// Central rack; the constructor that takes an existing Device leaves it null.
        /// </summary>
        private readonly Rack _rack1;
        private readonly Rack _rack2;

        /// <summary>
        /// Set when a module of article group Interfacemodule is plugged. CreateConnection uses it
        /// as the interface end, so the interface module must be plugged before the modules that
        /// are connected to it.
        /// </summary>
        private Module _interfaceModule;

        /// <summary>
        /// Article groups a cable accessory must belong to; membership in any one of them is
        /// enough.
        /// </summary>
        private readonly string[] _accessoryArticleGroups =
        {
            "PowerCableM8",
            "EtConnectionM8"
        };

        public Et200AlBuilder(ServiceWrapper serviceWrapper, ISolutionGraph solutionGraph, DeviceInfo deviceInfo, string cableLength, Project parent) : base(serviceWrapper, solutionGraph, deviceInfo, parent)
        {
            _cableLength = cableLength;
            _rack1 = CreateRack(false, "Central", 0);
            _rack2 = CreateRack(false, "Extension", 1);
        }

        /// <summary>
        /// Creates only the extension rack, so _rack1 stays null for builders made this way.
        /// </summary>
        public Et200AlBuilder(ServiceWrapper serviceWrapper, ISolutionGraph solutionGraph, DeviceInfo deviceInfo, string cableLength, Device device) : base(serviceWrapper, solutionGraph, deviceInfo, device)
        {
            _cableLength = cableLength;
            _rack2 = CreateRack(false, "Extension", 1);
        }

        protected override int RackOrderQuantity => 0;

        /// <summary>
        /// Inputs and outputs share one limit: with Max 64, In 40 and Out 30, the sum 70 exceeds 64
        /// and the check returns true.
        /// </summary>
        protected override bool AddressSpaceExceeded()
        {
            var maxAddressSpace = CalculateIntValue("Limits.AdressSpaceIn.Max");
            var addressSpaceIn = CalculateIntValue("Limits.AdressSpaceIn.Current");
            var addressSpaceOut = CalculateIntValue("Limits.AdressSpaceOut.Current");

            return addressSpaceIn + addressSpaceOut > maxAddressSpace;
        }

        private void CreateConnection(Module module, string interfaceModulePortName)
        {
            var connection = SolutionFactory.CreateEt200AlConnection(interfaceModulePortName, "0");
            // AutoGenerate is turned off before the connection is added between the interface
            // module and the plugged module.
            connection.SetBooleanProperty("AutoGenerate", false);
            ConnectionHelper.Add(SolutionGraph, connection, _interfaceModule, module);
        }

        /// <summary>
        /// The central rack gets a leading slot "0" followed by 16 slots named "?", 17 in all; the
        /// extension rack gets only the 16 "?" slots.
        /// </summary>
        protected override void CreateSlots(Rack rack)
        {
            if (rack.RackType == "Central")
            {
                SolutionGraph.CreateSlots(rack, new[] { "0" });
            }

            SolutionGraph.CreateSlots(rack, Enumerable.Repeat("?", 16));
        }

        protected override string GetRackMlfb()
        {
            // For device type Et200Sp, a fixed rack article number replaces the one the base class
            // would return.
            if (DeviceInfo.DeviceType == Constants.DeviceTypeInstances.Et200Sp)
            {
                return "TALNEDOR_0000014-ET-200-AL";
            }

            return base.GetRackMlfb();
        }

        /// <summary>
        /// Passes the service a selector that picks the first cable in one of the accessory groups
        /// whose Length equals cableLength, or null if none matches.
        /// </summary>
        private System.Collections.Generic.IEnumerable<string> GetAccessories(string moduleMlfb, string cableLength)
        {
            return ServiceWrapper.GetAvailableAccessories(moduleMlfb, cables =>
                cables.FirstOrDefault(cable => HasMatchingArticleGroup(cable.Mlfb) && HasMatchingLength(cable.Mlfb, cableLength)));
        }

        protected override Slot GetPluggableSlot(Module module)
        {
            // Et200Sp devices place modules only on the extension rack. Other types fill the
            // central rack first and fall back to the extension rack, returning null if neither
            // has a fitting slot.
            if (DeviceInfo.DeviceType == Constants.DeviceTypeInstances.Et200Sp)
            {
                return GetPlugableSlot(_rack2, module);
            }

            return (GetPlugableSlot(_rack1, module) ??
                    GetPlugableSlot(_rack2, module));
        }

        private Slot GetPlugableSlot(Rack rack, Module module)
        {
            // Slots are tried in the order GetSlots returns them, and the first one CanPlugInto
            // accepts wins.
            return rack.GetSlots(SolutionGraph).FirstOrDefault(slot =>
                CanPlugInto(slot, module));
        }

        private bool HasMatchingArticleGroup(string mlfb)
        {
            return ServiceWrapper.IsMemberOfAnyArticleGroup(mlfb, _accessoryArticleGroups);
        }

        private bool HasMatchingLength(string mlfb, string cableLength)
        {
            // A cable without a Length property never matches; lengths are compared as exact
            // strings.
            return ServiceWrapper.HasProperty(mlfb, "Length") && ServiceWrapper.GetStringPropertyValue(mlfb, "Length") == cableLength;
        }

        /// <summary>
        /// This builder switches off the length and load power checks: both overrides always report
        /// no violation.
        /// </summary>
        protected override bool IsDeviceTooLong()
        {
            return false;
        }

        private bool IsModuleInSlot(Module module, Rack rack, int slotPosition)
        {
            // Compares the module plugged at that position with the given one using ==.
            return rack.GetSlot(slotPosition, SolutionGraph).PluggedModule(SolutionGraph) == module;
        }

        protected override bool LoadPowerExceeded()
        {
            return false;
        }

        protected override void OnModulePlugged(Module module)
        {
            // Accessories are added for every plugged module, including interface modules and
            // modules of Et200Sp devices.
            foreach (var accessory in GetAccessories(module.Mlfb, _cableLength))
            {
                AddAccessory(accessory);
            }

            if (DeviceInfo.DeviceType == Constants.DeviceTypeInstances.Et200Sp)
            {
                return;
            }

            // An interface module is only remembered. A module at central-rack slot 1 connects to
            // interface port "1" and one at extension-rack slot 0 to port "0". Modules in other
            // slots get no connection.
            if (ServiceWrapper.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
            {
                _interfaceModule = module;
            }
            else if (IsModuleInSlot(module, _rack1, 1))
            {
                CreateConnection(module, "1");
            }
            else if (IsModuleInSlot(module, _rack2, 0))
            {
                CreateConnection(module, "0");
            }
        }
    }
}
