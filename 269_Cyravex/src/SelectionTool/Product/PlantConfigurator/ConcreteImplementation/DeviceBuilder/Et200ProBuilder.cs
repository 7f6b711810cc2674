/*
 * Builds an ET 200PRO style device on one central rack of 18 slots. On top of the catalog filter,
 * it caps frequency converters at five and motor-starter-like modules at eight. It requires a
 * fixed module to the left of a fail-safe frequency converter and checks input and output address
 * space against separate limits. Default accessories for each plugged module come from the device
 * modifier.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Pro;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    internal class Et200ProBuilder : BuilderBase
    {
        private readonly Rack _rack1;

        public Et200ProBuilder(ServiceWrapper serviceWrapper, ISolutionGraph solutionGraph, DeviceInfo deviceInfo, Project parent) : base(serviceWrapper, solutionGraph, deviceInfo, parent)
        {
            AddFailsafeProperty();
            _rack1 = CreateRack(false, "Central", 0);
        }

        protected override int RackOrderQuantity => 0;

        /// <summary>
        /// Inputs and outputs are checked against their own maxima, so In 10 with an input Max of 8
        /// fails even when outputs are well below their limit.
        /// </summary>
        protected override bool AddressSpaceExceeded()
        {
            var maxAddressSpaceIn = CalculateIntValue("Limits.AdressSpaceIn.Max");
            var maxAddressSpaceOut = CalculateIntValue("Limits.AdressSpaceOut.Max");
            var addressSpaceIn = CalculateIntValue("Limits.AdressSpaceIn.Current");
            var addressSpaceOut = CalculateIntValue("Limits.AdressSpaceOut.Current");

            return addressSpaceIn > maxAddressSpaceIn || addressSpaceOut > maxAddressSpaceOut;
        }

        protected override bool CanPlugWithAdditionalPlugRestrictions(Slot slot, Module module)
        {
            // The caps count modules already in Modules with >=, so the sixth frequency converter
            // and the ninth motor-starter-like module are rejected.
            if (IsFrequencyConverter(module.Mlfb) && Modules.Count(m => IsFrequencyConverter(m.Mlfb)) >= 5)
            {
                return false;
            }

            if (IsMotorstarter(module.Mlfb) && Modules.Count(m => IsMotorstarter(m.Mlfb)) >= 8)
            {
                return false;
            }

            // The catalog filter decides only when neither cap applies.
            return CatalogFilter.CanPlugInto(slot, module);
        }

        protected override void CreateSlots(Rack rack)
        {
            var slots = Et200ProHelper.CreateSlotNames(18);
            SolutionGraph.CreateSlots(rack, slots);
        }

        /// <summary>
        /// Null means no extra module is needed. Only a module that is both a frequency converter
        /// and fail-safe requires 6ES7148-4FS00-0AB0, and only while none of that article is in
        /// Modules, so it is requested once per device.
        /// </summary>
        protected override string GetNecessaryLeftModule(string currentModuleMlfb)
        {
            if (!IsFrequencyConverter(currentModuleMlfb) ||
                !IsFailSafe(currentModuleMlfb))
            {
                return null;
            }

            if (Modules.Any(module => module.Mlfb == "6ES7148-4FS00-0AB0"))
            {
                return null;
            }

            return "6ES7148-4FS00-0AB0";
        }

        protected override Slot GetPluggableSlot(Module module)
        {
            // Returns the first slot in rack order that accepts the module, or null.
            return _rack1.GetSlots(SolutionGraph).FirstOrDefault(slot =>
                CanPlugInto(slot, module));
        }

        private bool IsFailSafe(string mlfb)
        {
            // Reads the IsFailsafe article property and converts it with AsBool.
            return ServiceWrapper.ProductService.GetArticlePropertyValue(mlfb, "IsFailsafe").AsBool();
        }

        private bool IsFrequencyConverter(string mlfb)
        {
            var isFrequencyConverter = ServiceWrapper.ProductService
                .IsMemberOfArticleGroup(mlfb, "FrequencyConverter");

            return isFrequencyConverter;
        }

        private bool IsMotorstarter(string mlfb)
        {
            // Membership in any of these four article groups counts toward the cap of eight in
            // CanPlugWithAdditionalPlugRestrictions.
            var isMotorStarter = ServiceWrapper.ProductService.IsMemberOfArticleGroup(mlfb, "MotorStarter") ||
                                 ServiceWrapper.ProductService.IsMemberOfArticleGroup(mlfb, "RepairSwitch") ||
                                 ServiceWrapper.ProductService.IsMemberOfArticleGroup(mlfb, "RepairSwitchSaftyLocal") ||
                                 ServiceWrapper.ProductService.IsMemberOfArticleGroup(mlfb, "DisconnectionModule");
            return isMotorStarter;
        }

        protected override bool LoadPowerExceeded()
        {
            // Load power is never reported as exceeded for this device.
            return false;
        }

        protected override void OnModulePlugged(Module module)
        {
            // Accessories come from the device modifier for this graph and device, not from the
            // cable-length lookup the ET 200AL builder uses.
            ServiceWrapper.DeviceFactoryService.GetDeviceModifier(SolutionGraph, Device).AddDefaultAccessories(module);
        }
    }
}
