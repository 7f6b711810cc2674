/*
 * Builds the per-module cells of the detailed ET 200 address space table.
 * CalculateDetailedAddressSpace makes each input or output cell: the catalogue property if it is
 * set, else the space of the first signal kind whose groups contain the module, else zero bits.
 * The input and output wrappers supply the catalogue key, the type check and the ordered kinds.
 * CalculateDetailedAddressSpaceForEt200 walks the ordered racks and emits one row per qualifying
 * module.
 */
using System.Data;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation
{
    /// <summary>
    /// The per-module address space cells of the detailed address space tables: the catalogue value where there is one,
    /// else the channel count times the bits per channel; a module of an input (output) group whose count is missing is
    /// marked incomplete.
    /// </summary>
    public static partial class DetailedCalculationHelper
    {
        private static CalculationResult CalculateDetailedAddressSpaceInput(Module module, System.Collections.Generic.IEnumerable<string> moduleGroups, IProductService productService)
            => CalculateDetailedAddressSpace(module, productService, "AdressSpaceInput", CheckIfModuleIsOfTypeInput(module.Mlfb, productService),
                ("DigitalInputCount", m => CalculationHelper.CalculateAddressSpaceDigitalInput(m, productService), new[] { "DigitalInput", "DigitalInputOutput" }),
                ("AnalogInputCount", m => CalculationHelper.CalculateAddressSpaceAnalogInput(m, productService), new[] { "AnalogInput" }));

        /// <summary>Analog inputs counted at the standard resolution (the catalogue's AnalogResolution) instead of the input-specific one.</summary>
        private static CalculationResult CalculateDetailedAddressSpaceInputWithStandardResolution(Module module, System.Collections.Generic.IEnumerable<string> moduleGroups, IProductService productService)
            => CalculateDetailedAddressSpace(module, productService, "AdressSpaceInput", CheckIfModuleIsOfTypeInput(module.Mlfb, productService),
                ("DigitalInputCount", m => CalculationHelper.CalculateAddressSpaceDigitalInput(m, productService), new[] { "DigitalInput", "DigitalInputOutput" }),
                ("AnalogInputCount", m => productService.GetArticlePropertyValue(m.Mlfb, "AnalogResolution") * productService.GetArticlePropertyValue(m.Mlfb, "AnalogInputCount"), new[] { "AnalogInput" }));

        private static CalculationResult CalculateDetailedAddressSpaceOutput(Module module, System.Collections.Generic.IEnumerable<string> moduleGroups, IProductService productService)
            => CalculateDetailedAddressSpace(module, productService, "AdressSpaceOutput", CheckIfModuleIsOfTypeOutput(module.Mlfb, productService),
                ("DigitalOutputCount", m => CalculationHelper.CalculateAddressSpaceDigitalOutput(m, productService), new[] { "DigitalOutput", "DigitalInputOutput" }),
                ("AnalogOutputCount", m => CalculationHelper.CalculateAddressSpaceAnalogOutput(m, productService), new[] { "AnalogOutput" }));

        private static CalculationResult CalculateDetailedAddressSpace(Module module, IProductService productService, string catalogueKey, bool isOfType,
            params (string CountKey, System.Func<Module, ValueWithUnit> Space, string[] Groups)[] kinds)
        {
            // A catalogue value ends the calculation and is reported with the default status of
            // CalculationResult.
            var catalogueValue = productService.GetArticlePropertyValue(module.Mlfb, catalogueKey);
            if (!catalogueValue.IsNull)
            {
                return new CalculationResult(catalogueValue);
            }

            // Kinds are tried in the order given, and only the first kind whose groups include the
            // module is used. For example, a module in both DigitalInput and AnalogInput gets only
            // the digital space.
            foreach (var kind in kinds.Where(k => k.Groups.Any(group => productService.IsMemberOfArticleGroup(module.Mlfb, group))))
            {
                // Example: a DigitalInputOutput module with no catalogue value but with a
                // DigitalInputCount gets the digital space, complete. Without that count the space
                // is still computed, but it is incomplete when the module is of the requested
                // type. A module not of that type is always complete.
                var complete = !productService.GetArticlePropertyValue(module.Mlfb, kind.CountKey).IsNull;
                return new CalculationResult(kind.Space(module), complete || !isOfType ? CalculationStatus.Complete : CalculationStatus.Incomplete);
            }

            // When no kind matches, the result is 0 bit. It is incomplete only when the module is
            // of the requested input or output type.
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Bit), isOfType ? CalculationStatus.Incomplete : CalculationStatus.Complete);
        }

        /// <summary>
        /// The detailed address space of an ET 200 station: one row per signal module or CPU with its input and output
        /// address space (technology modules by the station's product type).
        /// </summary>
        public static DataTable CalculateDetailedAddressSpaceForEt200(Device device, ISolutionGraph solutionGraph, IProductService productService)
        {
            var racks = GetOrderedRacks(device, solutionGraph);
            var tableHeaders = new[]
            {
                Mlfb, "MDC.CO.Slot", "Limits.AdressSpaceIn.Current", "Limits.AdressSpaceIn.Max",
                "Limits.AdressSpaceOut.Current", "Limits.AdressSpaceOut.Max"
            };
            var table = GetEmptyDataTableWithColumns(tableHeaders.Length, tableHeaders);

            foreach (var rack in racks)
            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                var moduleGroups = productService.GetArticleGroupNames(module.Mlfb).ToList();
                // Modules that share no group with SignalInputOutputWithCpuModules get no row at
                // all.
                if (!moduleGroups.Intersect(SignalInputOutputWithCpuModules).Any())
                {
                    continue;
                }

                var slotName = module.GetSlotIncoming(solutionGraph).Name;
                // With more than one rack, the rack name is appended so equal slot names stay
                // apart: slot "4" on rack "Rack1" becomes "4(Rack1)". A rack without a name adds
                // nothing.
                if (racks.Count > 1)
                {
                    slotName += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                }

                // Both Max columns get this one null string result in every row.
                var empty = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                // Cells follow the header order: order number, slot, input current, input max,
                // output current, output max.
                table.Rows.Add(new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String)),
                    new CalculationResult(ValueWithUnit.Create(slotName, Unit.String)),
                    CalculateDetailedAddressSpaceInputForEt200(device, module, moduleGroups, productService), empty,
                    CalculateDetailedAddressSpaceOutputForEt200(device, module, moduleGroups, productService), empty);
            }

            return table;
        }
    }
}
