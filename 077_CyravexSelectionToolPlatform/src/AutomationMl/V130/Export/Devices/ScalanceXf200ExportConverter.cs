/*
 * Chooses a converter for each device from its switch article's Mlfb. One specific value goes to
 * the modular rack converter; any other value, including a missing switch article, goes to the
 * standard converter. CreateDevice and GetDeviceItems each build a fresh converter that shares
 * this converter's graph, services and export state, and hand the call to it.
 */
using Cyravex.Aml.Apc.V130.Interface;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices
{
    internal class ScalanceXf200ExportConverter : ScalanceExportConverterBase
    {
        public ScalanceXf200ExportConverter(ISolutionGraph solutionGraph, IProductService productService,
            IEquipmentIdentifierService equipmentIdentifierService, ExportState state) : base(solutionGraph,
            productService, equipmentIdentifierService, state)
        {
        }

        private IExportConverter ActualConverter(Device device)
        {
            var switchArticle = GetSwitchArticle(device);
            // The null-conditional makes a device without a switch article fall through to the
            // standard converter.
            if (switchArticle?.Mlfb == "6GK5204-2AA00-2GF2")
            {
                return new ScalanceModularRackExportConverter(SolutionGraph, ProductService, 
                    EquipmentIdentifierService, State);
            }

            return new ScalanceExportConverter(SolutionGraph, ProductService, EquipmentIdentifierService, State);
        }

        public override IDevice CreateDevice(Device device)
        {
            var converter = ActualConverter(device);

            return converter.CreateDevice(device);
        }

        public override IEnumerable<IDeviceItem> GetDeviceItems(Device device)
        {
            var converter = ActualConverter(device);

            return converter.GetDeviceItems(device);
        }
    }
}
