/*
 * Exports S7-1200 G2 devices the same way as the S7-1200 converter, except for signal boards,
 * which get position numbers counting up from 9 in the order they are created.
 */
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices
{
    /// <summary>
    /// Defines the converter for exporting data of SIMATIC S7-1200 G2 devices to AutomationML.
    /// </summary>
    sealed class S71200G2ExportConverter : S71200ExportConverter
    {
        /// <summary>
        /// Counts the signal boards this converter instance has created. It is private and only
        /// ever incremented, so numbering continues across every device exported with the same
        /// instance.
        /// </summary>
        private int _numberOfModulesInCpuModule;
        private const int FirstSignalBoardPositionNumber = 9;
        
        public S71200G2ExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state) : base(solutionGraph, productService, equipmentIdentifierService, state)
        { }

        protected override IDeviceItem CreateSignalBoardModuleItem(Device device, Module signalBoard)
        {
            var signalBoardModuleItem = CreateModuleItem(device, signalBoard);
            // For example, the first signal board gets position 9 + 0 = 9 and the second gets 9 +
            // 1 = 10.
            signalBoardModuleItem.PositionNumber = FirstSignalBoardPositionNumber + _numberOfModulesInCpuModule;
            _numberOfModulesInCpuModule++;
            return signalBoardModuleItem;
        }
        
    }
}
