/*
 * Turns the visible slots of an Et200S rack into AutomationML device items, replacing the base
 * converter's per-rack module step. Each slot with a plugged module yields an item. A slot with an
 * empty name is exported as a communication interface named DP at a fixed position. That DP item
 * is attached under the CPU item seen earlier in the same loop rather than returned with the
 * modules.
 */
#region Used namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

#endregion

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices
{
    internal class Et200SExportConverter : ExportConverterBase
    {
        /// <summary>
        /// Fixed position number given to the DP interface item created for a slot without a name.
        /// </summary>
        private const int DpPositionNumber = 5;

        #region CTORs

        public Et200SExportConverter(
            ISolutionGraph solutionGraph,
            IProductService productService,
            IEquipmentIdentifierService equipmentIdentifierService,
            ExportState state)
            : base(solutionGraph, productService, equipmentIdentifierService, state)
        {
        }

        #endregion

        #region ExportConverterBase Overrides

        protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack, bool withConnectionReceiver)
        {
            if (null == rack)
                return Array.Empty<IDeviceItem>();

            var slots = rack.GetSlots(SolutionGraph).Where((Func<Slot, bool>)(s => s.Visible));
            var moduleItems = new List<IDeviceItem>();
            IDeviceItem cpu = null;

            foreach (var slot in slots)
            {
                var module = slot.PluggedModule(SolutionGraph);

                if (null == module)
                    continue;

                // An empty or null slot name marks the DP slot; every named slot is exported as an
                // ordinary module.
                var isDp = string.IsNullOrEmpty(slot.Name);
                var moduleItem = isDp ? CreateCommunicationInterfaceItem(module, DpPositionNumber, "DP") : CreateModuleItem(device, module);

                AddAccessories(device, module, moduleItem);

                if (moduleItem is not null)
                {
                    if (!isDp)
                    {
                        moduleItems.Add(moduleItem);
                    }
                    else
                    {
                        // The CPU reference is only updated after a slot is handled, so the DP
                        // item reaches the CPU item only when a CPU slot came before it in slot
                        // order.
                        AddElementToCpu(cpu, moduleItem);
                    }

                }
                
                if (AutomationMlStructureHelper.IsCpuModule(ProductService, module))
                    cpu = moduleItem;
            }

            return moduleItems;
        }

        #endregion
    }
}
