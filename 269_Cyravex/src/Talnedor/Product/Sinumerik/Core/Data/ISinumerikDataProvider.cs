/*
 * Supplies catalog data for a controller family: lists of controller, Ppu, software and CNC
 * software numbers, limits that depend on the selected Ppu, connected axis counts, software
 * groupings and control panel filters. Because it inherits the search text lookup, one object
 * answers both data and search queries.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Collections.Generic;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Rules;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Data
{
    internal interface ISinumerikDataProvider : ISinumerikSearchTextProvider
    {
        IEnumerable<string> CncSoftware();
        /// <summary>
        /// Counts the axes of the given types on a device by reading through the accessor provider
        /// passed in, not through a stored one.
        /// </summary>
        int ConnectedAxesCount(Device device, IEnumerable<AxisType> axisTypes, IMotionControlAccessorProvider motionControlAccessorProvider);
        IEnumerable<string> Controllers();
        IEnumerable<string> Ppus();
        /// <summary>
        /// Both limits depend on the selected Ppu passed in; MaxSoftware also takes the mlfb whose
        /// limit it returns.
        /// </summary>
        int MaximumPanelCount(string selectedPpu);
        int MaxSoftware(string selectedPpu, string mlfb);
        IEnumerable<string> Software();
        List<SoftwareGrouping> GetSoftwareGroupings(string selectedMotionController);
        List<Model.MachineControlPanelFilter> GetAvailableControlPanels(string selectedMotionControllerMlfb);
    }
}
